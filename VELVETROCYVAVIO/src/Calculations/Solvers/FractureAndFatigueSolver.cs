/*
 * Turns on the fracture check of FatigueSolver. The inherited Calculate then runs a
 * KnownFlawSolver on a cloned case at each checked increment and stops growth once no FAD result
 * is on or below the line.
 */
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class FractureAndFatigueSolver : FatigueSolver
    {
        private readonly ILog _logger = LogManager.GetLogger("FractureAndFatigueSolver");

        public FractureAndFatigueSolver(AssessmentCase currentCase) : base(currentCase)
        {
            // Gives CheckValues a fracture solver before Calculate runs; SetupFractureCheck
            // replaces it with one on a clone.
            FractureSolver = new KnownFlawSolver(currentCase);
        }

        public override void Calculate()
        {
            base.Calculate();
        }

        protected override bool FractureCheckEnabled { get { return true; } }

        public override ErrorList CheckValues(AssessmentCase currentCase)
        {
            var retVal = new ErrorList();
            retVal.AddRange(base.CheckValues(currentCase));
            SIF.CalculationSolver = CalculationType.Fatigue;
            retVal.AddRange(FractureSolver.CheckValues(currentCase));
            return retVal;
        }
    }
}
