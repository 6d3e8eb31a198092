/*
 * Chooses the solver for a case in two stages. First the probabilistic flag is checked; when it is
 * set, only the fatigue-sensitivity setting decides between the two probabilistic solvers, and
 * CalculationSolver is ignored. Otherwise the calculation type picks the solver, and pure fracture
 * cases are further split by which of the sensitivity and criticality settings are enabled.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    /// <summary>
    /// Maps an assessment case to the solver that runs it; throws when no solver matches the
    /// calculation type.
    /// </summary>
    public class SolverFactory
    {
        /// <summary>
        /// Never returns null: every path either assigns a solver or throws NotSupportedException.
        /// </summary>
        public static BaseSolver Solver(AssessmentCase CurrentCase)
        {
            BaseSolver solver = null;
            if (CurrentCase.Probabilistic == true)
            {
                if (CurrentCase.ProbabilisticSettings.UseFatigueSensitivity)
                {
                    solver = new ProbabilisticSensitivitySolver(CurrentCase);
                }
                else
                {
                    solver = new ProbabilisticSolver(CurrentCase);
                }
            }
            else
            {
                switch (CurrentCase.CalculationSolver)
                {
                    // Matches only the exact combined flag value; any other flag combination falls
                    // through to the default.
                    case CalculationType.Fracture | CalculationType.Fatigue:
                        solver = new FractureAndFatigueSolver(CurrentCase);
                        break;
                    case CalculationType.Fracture:
                        // Both settings enabled runs the combined sweep, one enabled runs that
                        // sweep alone, and neither runs a single known-flaw assessment; for
                        // example, sensitivity set with criticality NotSet gives
                        // SensitivitySolver.
                        if (Enabled(CurrentCase.SensitivitySolverSettings) && Enabled(CurrentCase.CriticalitySolverSettings))
                        {
                            solver = new SensitiveCriticalSolver(CurrentCase);
                        }
                        else if (Enabled(CurrentCase.SensitivitySolverSettings))
                        {
                            solver = new SensitivitySolver(CurrentCase);
                        }
                        else if (Enabled(CurrentCase.CriticalitySolverSettings))
                        {
                            solver = new CriticalitySolver(CurrentCase);
                        }
                        else
                        {
                            solver = new KnownFlawSolver(CurrentCase);
                        }
                        break;

                    case CalculationType.Fatigue:
												solver = new FatigueSolver(CurrentCase);
                        break;
                    case CalculationType.FatigueBackwards:
                        solver = new BackwardsFatigueSolver(CurrentCase);
                        break;
                    case CalculationType.MultiAxialFracture:
                        solver = new MultiAxialFractureSolver(CurrentCase);
                        break;
                    default:
                        throw new NotSupportedException($"The case's calculation type ({CurrentCase.CalculationSolver}) has no solver.");
                }
            }
            return solver;
        }

        /// <summary>
        /// A setting counts as enabled only when it exists and its Parameter is not NotSet, so a
        /// null setting is treated like NotSet and does not throw.
        /// </summary>
        private static bool Enabled(SensitivityCriticalityParameter p)
        {
            return p != null && p.Parameter != SensitiveCriticalParameter.NotSet;
        }
    }
}
