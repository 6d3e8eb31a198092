/*
 * Computes Mm and Mb for a long flaw on the surface of a bar from c = (R - a)/R, the fraction of R
 * left after subtracting a, after checking that the depth is less than the radius. Calculate
 * clears Results and collects parameter and stress errors. If any exist it stops without an event;
 * otherwise it calls the base KI with the depth and raises ResultsReady. Both factor methods store
 * their values in Results.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Bar
{
    /// <summary>
    /// Solution for Flaw on the Surface of a Bar
    /// </summary>
    public class SIFBarLongSurface : BaseSIFSolution, ICalculation
    {
        readonly ILog _log = LogManager.GetLogger("SIFBarLongSurface");

        public SIFBarLongSurface(IVMFlaw vflaw)
        : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFBarLongSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
        : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        /// <summary>
        /// The parameterless constructor only sets the fatigue label and leaves ViewModel and Flaw
        /// for other code to assign.
        /// </summary>
        public SIFBarLongSurface()
        {
            SIFLocationStringsForFatigue = new[] { "YσP" };
        }

        /// <summary>
        /// Performs the calculation.
        /// </summary>
        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            // Returning here skips both KI and the ResultsReady event.
            if (Results.Errors.Count > 0)
            {
                return;
            }

            if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
            {
                KI(ViewModel.a); // final Primary SIF
            }

            OnResultsReady();
        }

        #region Validation
        public ErrorList CheckValues(AssessmentCase acase)
        {
            Flaw = acase.GeometryData;
            CommonSetup(acase, ViewModel);
            return CheckValues();
        }

        public ErrorList CheckValues()
        {
            var errors = new ErrorList();

            errors.AddRange(ViewModel.CheckParameters());

            // This switch compares the exact enum value, whereas Calculate tests the BS7910_2008
            // flag bit. A value carrying extra flags beside BS7910_2008 therefore reaches the
            // default branch and throws.
            switch (StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    BS7910Check(errors);
                    break;
                case CalculationStandard.NotSet:
                    BS7910Check(errors);
                    errors.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
                    break;
                default:
                    throw new NotSupportedException(string.Format("Default branch entered but not supported : {0}", StandardToUseForCalculation));
            }

            return errors;
        }
        #endregion Validation

        #region Events
        public event EventHandler ResultsReady;

        private void OnResultsReady()
        {
            if (ResultsReady != null)
            {
                ResultsReady(this, EventArgs.Empty);
            }
        }
        #endregion Events

        #region SolutionSpecificFunctions
        private void BS7910Check(ErrorList errList)
        {
            // Keeps c = (R - a)/R above zero. At a = R, c is 0 and Math.Pow(0, -1.5) is infinity.
            if (ViewModel.a >= ViewModel.R)
            {
                errList.AddUniqueError(new ErrorMessage("a", "a < r", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", "a < r", 0, ErrorLevel.Error));
            }
            CheckStresses(errList);
            if (MkSolution != null)
            {
                errList.AddRange(MkSolution.CheckValues());
            }
        }

        protected override double Mm()
        {
            var a = this.ViewModel.a;
            var R = ViewModel.Flaw.R;
            var c = (R - a) / R;
            // For a = 5 and R = 20: c = 0.75, c^-1.5 ≈ 1.540 and the bracket ≈ 1.664, so Mm ≈ 0.5
            // × 1.540 × 1.664 ≈ 1.281. Mm grows without bound as c falls toward zero.
            var Mm = 0.5 * (Math.Pow(c, -1.5)) * (1 + 0.5 * c + 0.375 * Math.Pow(c, 2) - 0.363 * Math.Pow(c, 3) + 0.731 * Math.Pow(c, 4));
            Results.AddResult("Mm", Mm);
            return Mm;
        }

        protected override double Mb()
        {
            var a = ViewModel.a;
            var R = ViewModel.Flaw.R;
            var c = (R - a) / R;
            // Same c as Mm. For a = 5 and R = 20: c^-2.5 ≈ 2.053 and the bracket ≈ 1.932, so Mb ≈
            // 0.375 × 2.053 × 1.932 ≈ 1.487.
            var Mb = 0.375 * (Math.Pow(c, -2.5)) * (1 + 0.5 * c + 0.375 * Math.Pow(c, 2) + 0.313 * Math.Pow(c, 3) + 0.273 * Math.Pow(c, 4) + 0.537 * Math.Pow(c, 5));
            Results.AddResult("Mb", Mb);
            return Mb;
        }
        #endregion
    }
}
