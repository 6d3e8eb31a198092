/*
 * Runs a trial-and-adjust search for the starting flaw dimensions a, c and p. Each dimension is
 * held in a BackwardsFatigueSolutionParameters with its trial value, step, step cap and last
 * accepted value. In each round SetCurrentFlawValues writes the trial into a FlawData and
 * SetFinalFlawValues takes in the FatigueResult of that trial. ConvergedOn then compares the
 * result with the target flaw, moves each trial and shrinks or grows its step. When p is used, a +
 * p is held at its value from construction.
 */
using System;
using System.Diagnostics;
using System.Linq;

using Common.Logging;

using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class BackwardsFatigueParameters
    {
        private readonly ILog _logger = LogManager.GetLogger("BackwardsFatigueParameters");

        /// <summary>
        /// Its UsesA, UsesC and UsesP flags decide which dimensions are searched.
        /// </summary>
        private AbstractVMFlaw _vm;

        /// <summary>
        /// Sum a + p of the starting geometry; wherever UsesP holds, p's trial is set to this sum
        /// minus a's trial.
        /// </summary>
        private double _BPrime2;

        public BackwardsFatigueParameters(FlawData geometryData, AbstractVMFlaw vm, double ratio)
        {
            _vm = vm;

            a = new BackwardsFatigueSolutionParameters(geometryData.a);
            c = new BackwardsFatigueSolutionParameters(geometryData.c);
            p = new BackwardsFatigueSolutionParameters(geometryData.p);

            if (vm.UsesP)
            {
                _BPrime2 = geometryData.a + geometryData.p;
                // Example: a 10 and p 5 give a sum of 15; a's trial starts at 1, so p's trial is
                // 14.
                p.Current = _BPrime2 - this.a.Current;
            }

            // With a non-zero ratio and c in use, c's trial, step and cap are a's divided by the
            // ratio. For example, a 10 and ratio 0.5 give c trial 2, step 0.4 and cap 10. A zero
            // ratio keeps c's values from its own input.
            if (ratio != 0.0)
            {
                if (vm.UsesC)
                {
                    c.Current = a.Current / ratio;
                    c.Step = a.Step / ratio;
                    c.Max = a.Max / ratio;
                }
            }
        }

        public BackwardsFatigueSolutionParameters a { get; set; }
        public BackwardsFatigueSolutionParameters c { get; set; }
        public BackwardsFatigueSolutionParameters p { get; set; }

        public double BlocksDone { get; set; }

        public double TargetBlocks { get; set; }

        public void SetCurrentFlawValues(FlawData geometryData, AbstractVMFlaw viewModel)
        {
            if (viewModel.UsesA)
            {
                geometryData.a = this.a.Current;
            }
            if (viewModel.UsesC)
            {
                geometryData.c = this.c.Current;
            }
            if (viewModel.UsesP)
            {
                geometryData.p = _BPrime2 - this.a.Current;
                this.p.Current = _BPrime2 - this.a.Current;
            }
        }

        /// <summary>
        /// Must run before ConvergedOn in each round, because ConvergedOn compares these values and
        /// BlocksDone against the target.
        /// </summary>
        public void SetFinalFlawValues(FatigueResult fr)
        {
            a.FinalCalculated = fr.a;
            c.FinalCalculated = fr.c;
            p.FinalCalculated = fr.p;
            BlocksDone = fr.BlocksDone;
        }

        /// <summary>
        /// An unused dimension gets step 0, so it counts as finished. Otherwise, if the computed
        /// final size is below the target and the full TargetBlocks were run, the trial is recorded
        /// as Good and advanced by Step. If not, the step is quartered and the trial drops back to
        /// Good plus the new step.
        /// </summary>
        private void ModifyParameters(BackwardsFatigueSolutionParameters p, double val, bool included)
        {
            if (!included)
            {
                p.Step = 0f;
                return;
            }

            bool blocksIncrease = false;
            if ((p.FinalCalculated < val) && (this.BlocksDone == this.TargetBlocks))
            {
                blocksIncrease = true;
                p.Good = p.Current;
            }

            // A final size within 0.001 of the target, or a step under 1e-6 on an accepted trial,
            // ends this dimension with step 0. A tiny step on a rejected trial instead restarts at
            // 0.01, which the quartering below cuts to 0.0025; for example, Good 3 then gives
            // trial 3.0025.
            if ((Math.Abs(p.FinalCalculated - val) < 0.001) || (p.Step < 0.000001))
            {
                if (blocksIncrease == false && p.Step < 0.000001)
                {
                    p.Step = 0.01;
                }
                else
                {
                    p.Good = p.Current;
                    p.Step = 0.0;
                    return;
                }
            }

            if (blocksIncrease)
            {
                p.Current = p.Current + p.Step;
                p.Count++;
            }
            else
            {
                p.Count = 0.0;
                p.Step = p.Step / 4;
                p.Current = p.Good + p.Step;
            }

            // After three advances in a row the step grows eightfold, capped at Max: a step of 0.2
            // becomes 1.6, and with Max 5 it stays 1.6.
            if (p.Count > 2)
            {
                p.Count = 0.0;
                p.Step = p.Step * 8;
                if (p.Step > 0)
                {
                    p.Step = Math.Min(p.Max, p.Step);
                }
                else
                {
                    p.Step = Math.Max(p.Max, p.Step);
                }
            }
        }

        /// <summary>
        /// Only a and c are checked; p's step is never changed by the search.
        /// </summary>
        public bool TerminateSolver()
        {
            return ((a.Step == 0) && (c.Step == 0));
        }

        public bool ConvergedOn(FlawData finalFlaw)
        {
            ModifyParameters(this.a, finalFlaw.a, this._vm.UsesA);
            ModifyParameters(this.c, finalFlaw.c, this._vm.UsesC);

            if (this._vm.UsesP)
            {
                // If a's trial reaches the a + p sum, a second adjustment runs against a target
                // 0.01 below that sum before p is recomputed.
                if (this.a.Current >= this._BPrime2)
                {
                    ModifyParameters(this.a, this._BPrime2 - 0.01, this._vm.UsesA);
                }
                this.p.Current = this._BPrime2 - this.a.Current;
            }

            bool ret = a.Step == 0d && c.Step == 0d;

            // Steps of a and c that are both below 1e-6 also count as converged.
            if (!ret && a.Step < 0.000001 && c.Step < 0.000001)
                ret = true;

            return ret;
        }
    }

    [DebuggerDisplay("{Current}..{Max};{Step}")]
    public class BackwardsFatigueSolutionParameters
    {
        /// <summary>
        /// The trial starts at a tenth of the given size, the step at a fifth of that, and the step
        /// cap at half the size: 10 gives trial 1, step 0.2 and cap 5.
        /// </summary>
        public BackwardsFatigueSolutionParameters(double current)
        {
            Current = current / 10.0;
            Step = Current / 5.0;
            Max = current / 2.0;
            Good = 0.0;
            FinalCalculated = 0.0;
            Count = 0.0;
        }

        public double Good { get; set; }

        public double Current { get; set; }

        public double Step { get; set; }

        public double Count { get; set; }

        public double Max { get; set; }

        public double FinalCalculated { get; set; }
    }
}
