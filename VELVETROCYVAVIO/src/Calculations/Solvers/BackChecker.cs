/*
 * Checks how a finished known-flaw fracture assessment reacts to a 0.1% nudge of each sensitivity
 * parameter, working on a deep copy of the case, re-solving it and measuring the direction the
 * assessment point moves on the Lr–Kr plane. Calculate clears old results and writes any
 * criticality result into the copy. For each eligible enum value it then tweaks the value, solves
 * with one reused KnownFlawSolver, records a BackcheckResult on the live case through
 * AddBackResult, and restores the value. AddBackResult compares FractureResults[0] of the live
 * case and the copy through CalculateVectorAngle. Angles strictly between 10 and 80 degrees become
 * warnings in the case's error lists.
 */
using System;
using System.Linq.Expressions;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;

using Common.Logging;

using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class BackChecker : BaseSolver, ICalculation
    {
        /// <summary>
        /// Nudge factor: a value of 50 becomes 50.05, while a toughness of 50 is divided to about
        /// 49.95.
        /// </summary>
        private const double BACKCHECK_INTERVAL = 1.001;
        /// <summary>
        /// Smallest Kr fall and Lr spread for which CalculateVectorAngle reports a non-zero angle.
        /// </summary>
        private const double BACKCHECK_TOLERANCE = 0.0000000001;

        static readonly ILog log = LogManager.GetLogger("BackChecker");

        public BackChecker(AssessmentCase currentCase) :
            base(currentCase)
        {
        }

        public override void Calculate()
        {


            // All tweaks go to this copy, so the inputs and results of CurrentCase stay as they
            // were; only its BackcheckResults and error lists are written.
            AssessmentCase backCheckCase = BasicDataModel.DeepClone(this.CurrentCase);
            try
            {
                // Both lists are emptied so results from an earlier run do not mix with this one;
                // new results are only ever added to CurrentCase.
                backCheckCase.BackcheckResults.Clear();
                this.CurrentCase.BackcheckResults.Clear();

                //In the context of backchecking criticality is supposed to be small...
                if ((this.CurrentCase.CriticalitySolverSettings != null) &&
                    (this.CurrentCase.CriticalitySolverSettings.Parameter != SensitiveCriticalParameter.NotSet))
                {
                    // The critical value from the earlier criticality solve is written into the
                    // copy's input for that parameter. Criticality solving is then switched off so
                    // the known-flaw solver evaluates that single point. GlobalResults must hold
                    // at least one entry here.
                    var vmCase = CYVAVIO.ViewModel.SensitivityCriticality.VMSensitiveCritical.CreateViewModelForParameter(backCheckCase);
                    vmCase.CriticalityParameters[this.CurrentCase.CriticalitySolverSettings.Parameter].SetValue(backCheckCase, backCheckCase.GlobalResults[0].CriticalValue);
                    backCheckCase.CriticalitySolverSettings.Parameter = SensitiveCriticalParameter.NotSet;
                }

                KnownFlawSolver sol = new KnownFlawSolver(backCheckCase);                
                // Walks every enum value in declaration order. The solver and the copied case are
                // shared by all iterations, so each parameter is restored before the next one
                // runs.
                foreach (SensitiveCriticalParameter parameter in Enum.GetValues(typeof(SensitiveCriticalParameter)).Cast<SensitiveCriticalParameter>())
                {
                    //Show a bit more information if at debug level
                    if (log.IsDebugEnabled)
                        log.Debug(string.Format("Backchecking {0}", parameter));

                    switch (parameter)
                    {
                        // NotSet and Blocks are never tweaked.
                        case SensitiveCriticalParameter.NotSet:
                            break;
                        case SensitiveCriticalParameter.Blocks:
                            break;
                        default:
                            backCheckCase.SensitivitySolverSettings.Parameter = parameter;

                            ViewModel.IViewModel vm = CYVAVIO.ViewModel.SensitivityCriticality.VMSensitiveCritical.CreateViewModelForParameter(backCheckCase);

                            // Parameters the view model does not expose, or that
                            // IncludeInBackCheck rejects, are skipped and leave no result.
                            if (vm.SensitivityParameters.ContainsKey(parameter) && CYVAVIO.ViewModel.SensitivityCriticality.VMSensitiveCritical.IncludeInBackCheck(parameter))
                            {
                                var oldValue = 0.0;
                                try
                                {
                                    //Tweak the value...
                                    oldValue = vm.SensitivityParameters[parameter].GetValue(backCheckCase);

                                    //For toughness, it's reversed...
                                    if (parameter == SensitiveCriticalParameter.Toughness)
                                    {
                                        vm.SensitivityParameters[parameter].SetValue(backCheckCase, oldValue / BACKCHECK_INTERVAL);
                                    }
                                    else
                                    {
                                        vm.SensitivityParameters[parameter].SetValue(backCheckCase, oldValue * BACKCHECK_INTERVAL);
                                    }

                                    //Backcheck it!
                                    try
                                    {
                                        // Reassigned on each pass so the reused solver works on
                                        // the copy.
                                        sol.CurrentCase = backCheckCase;
                                        sol.Calculate();
                                        AddBackResult(parameter, backCheckCase);
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Error(ex);
                                        // The exception reaches the outer catch, which logs it and
                                        // does not rethrow. A failing parameter therefore leaves
                                        // no result, but the loop carries on with the next one.
                                        throw;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    log.Error(ex);
                                }
                                finally
                                {
                                    //Restore the old value...
                                    vm.SensitivityParameters[parameter].SetValue(backCheckCase, oldValue);
                                }
                            }
                            break;                        
                    }
                }
            }
            finally
            {
                //Mark the results for UI processing...
                this.CurrentCase.BackcheckResults.ForEach(backcheckResult =>
                {
                    // This finally block also runs when an exception leaves the try, so warnings
                    // collected up to that point are still posted. Errors[0] is indexed without a
                    // check, while GlobalResults is checked for entries first.
                    if (backcheckResult.Warning)
                    {
                        this.CurrentCase.Errors[0].AddUniqueError(new ErrorMessage("Backcheck", string.Format("Parameter {0} angle {1}", backcheckResult.BackcheckParameter, backcheckResult.Angle), 0, ErrorLevel.Warning));
                        if (this.CurrentCase.GlobalResults.Count > 0)
                        {
                            this.CurrentCase.GlobalResults[0].Errors.AddUniqueError(new ErrorMessage("Backcheck", string.Format("Parameter {0} angle {1}", backcheckResult.BackcheckParameter, backcheckResult.Angle), 0, ErrorLevel.Warning));
                        }
                    }
                });
            }
        }

        private void AddBackResult(SensitiveCriticalParameter parameter, AssessmentCase backCheckCase)
        {
            // Both cases must already hold at least one fracture result. The live case's point is
            // the baseline and the copy's point is the tweaked one.
            double angle = CalculateVectorAngle(this.CurrentCase.FractureResults[0].Lr, this.CurrentCase.FractureResults[0].Kr,
                backCheckCase.FractureResults[0].Lr, backCheckCase.FractureResults[0].Kr);
            // The bounds are strict: exactly 10 or 80 degrees, and the 0 returned for a rising Kr,
            // are not flagged.
            var warning = angle > 10 && angle < 80;

            this.CurrentCase.BackcheckResults.Add(new BackcheckResult(parameter,
                    backCheckCase.FractureResults[0].Lr, backCheckCase.FractureResults[0].Kr,
                    angle, warning));

            if (warning && log.IsDebugEnabled)
                log.Debug(string.Format("Found potential backcheck issue with {0}  angle = {1}degrees", parameter, angle));
        }

        /// <summary>
        /// Orders the two points by Lr, so the angle is measured left to right. Only a Kr fall with
        /// increasing Lr gives a non-zero angle, the size of that fall's slope. A rise, or a change
        /// at or below 1e-10, gives 0.
        /// </summary>
        private static double CalculateVectorAngle(double lrb, double krb, double lrs, double krs)
        {
            double angle;

            var minLr = Math.Min(lrs, lrb);
            var maxLr = Math.Max(lrs, lrb);
            double k1, k2;
            // When both Lr values are equal this branch is taken, the Lr spread is 0 and the angle
            // is 0.
            if (lrs == minLr)
            {
                k2 = krs;
                k1 = krb;
            }
            else
            {
                k1 = krs;
                k2 = krb;
            }

            if (((k2 - k1) > BACKCHECK_TOLERANCE) && ((maxLr - minLr) > BACKCHECK_TOLERANCE))
            {
                // Example: baseline (Lr 0.5, Kr 0.6) and tweaked (0.6, 0.5) give a Kr fall of 0.1
                // over an Lr rise of 0.1. Atan2 returns 45 degrees, which AddBackResult flags.
                // Both arguments are positive here, so the result lies between 0 and 90.
                angle = Math.Atan2((k2 - k1), (maxLr - minLr)) * 180 / Math.PI;
            }
            else
            {
                angle = 0.0;
            }
            return angle;
        }
    }
}
