using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Mk
{
    /// <summary>
    /// Base of the weld-toe Mk solutions. Each one lists ICalculation itself, so calls through a
    /// BaseMk reach its own Calculate and CheckValues(AssessmentCase) through the interface.
    /// </summary>
    public abstract class BaseMk : ICalculation
    {
        public Result Results { get; } = new Result();

        public void Calculate()
        {
            ((ICalculation)this).Calculate();
        }

        void ICalculation.Calculate()
        {
            throw new NotImplementedException(GetType().FullName + " has no Calculate");
        }

        public virtual ErrorList CheckValues()
        {
            return new ErrorList();
        }

        ErrorList ICalculation.CheckValues(AssessmentCase currentCase)
        {
            return CheckValues();
        }

        public Result GetResults()
        {
            return Results;
        }

        public event EventHandler ResultsReady;

        protected void OnResultsReady()
        {
            ResultsReady?.Invoke(this, EventArgs.Empty);
        }
    }
}
