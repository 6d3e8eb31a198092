using System;
using VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.ViewModel.TensileProperties;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution
{
    /// <summary>
    /// Base of the limit-load (reference stress) solutions: Calculate checks the inputs and runs
    /// the derived CalculateResults, which writes its "Lr ..." values into Results.
    /// </summary>
    public abstract class BaseLimitLoadSolution : ICalculation
    {
        protected BaseLimitLoadSolution(MaterialProperties baseMaterial, MaterialProperties weldMaterial)
        {
            TensileViewModel = new VMTensileProperties(baseMaterial, weldMaterial, null, null);
        }

        /// <summary>
        /// Turns on the extra R6 and report solutions that only VELVETRO itself reports.
        /// </summary>
        public static bool VELVETROOnly { get; set; }

        public FlawData Flaw { get; set; }
        public IVMFlaw ViewModel { get; set; }
        public VMTensileProperties TensileViewModel { get; internal set; }
        public IPrimaryStress PrimaryStresses { get; set; }

        /// <summary>
        /// Mismatch limit load of the weld, writing into Results; null when mismatch is not used.
        /// </summary>
        public IMismatch Mismatch { get; internal set; }
        public Result Results { get; } = new Result();

        internal abstract void CalculateResults();

        public virtual void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            if (Results.HasErrors)
                return;
            CalculateResults();
            OnResultsReady();
        }

        public virtual ErrorList CheckValues()
        {
            var errors = new ErrorList();
            if (ViewModel == null || Flaw == null)
                errors.Add(new ErrorMessage("Flaw", "Flaw geometry not set", 0, ErrorLevel.Error));
            if (PrimaryStresses == null)
                errors.Add(new ErrorMessage("Primary Stresses", "Primary Stresses not set", 0, ErrorLevel.Error));
            if (TensileViewModel.BaseMaterial == null || TensileViewModel.BaseMaterial.YieldStrength <= 0)
                errors.Add(new ErrorMessage("YieldStrength", "Yield strength must be > 0", 0, ErrorLevel.Error));
            return errors;
        }

        public virtual ErrorList CheckValues(AssessmentCase currentCase)
        {
            Flaw = currentCase.GeometryData;
            if (ViewModel != null)
                ViewModel.Flaw = Flaw;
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
