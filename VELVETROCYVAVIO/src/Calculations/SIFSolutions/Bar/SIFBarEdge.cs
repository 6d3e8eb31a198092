/*
 * Computes the membrane and bending factors Mm and Mb for a flaw on the edge of a bar as
 * fourth-order polynomials in a/2R, after checking that this ratio is in range. Calculate clears
 * Results, collects parameter and stress errors, and stops without raising ResultsReady if there
 * are any. Otherwise it passes the flaw depth to the base KI and then raises the event. Each
 * factor method also records its value in Results.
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
    /// Solution for Flaw on the Edge of a Bar
    /// </summary>
    public class SIFBarEdge : BaseSIFSolution, ICalculation
    {
        readonly ILog _log = LogManager.GetLogger("SIFBarEdge");

        /// <summary>
        /// Chaining to this() first sets the fatigue location label; then the flaw view model and
        /// its Flaw are bound.
        /// </summary>
        public SIFBarEdge(IVMFlaw vflaw)
        : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFBarEdge(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
        : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFBarEdge()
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
            // Stress errors go straight into Results.Errors, in addition to those BS7910Check
            // already gathered inside CheckValues.
            CheckStresses(Results.Errors);

            // Any error at all stops the run, so ResultsReady fires only after an error-free run.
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

            // A standard whose flags include BS7910_2008 is mapped to that case before matching.
            // Any other value is matched as it stands, and anything except NotSet throws.
            switch ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008 ? CalculationStandard.BS7910_2008 : StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    BS7910Check(errors);
                    break;
                // NotSet still runs the input checks, so those errors are reported alongside the
                // missing-standard error.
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
            var a_r = ViewModel.a / (2 * ViewModel.Flaw.R);
            // The ratio is depth over diameter: a = 10 and R = 20 give 0.25, which passes. Both
            // bounds are exclusive, so exactly 0.0625 or 0.625 fails.
            if (a_r <= 0.0625 || a_r >= 0.625)
            {
                errList.AddUniqueError(new ErrorMessage("a", "0.0625 < a/2r < 0.625", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", "0.0625 < a/2r < 0.625", 0, ErrorLevel.Error));   
            }
            CheckStresses(errList);
            if (MkSolution != null)
            {
                errList.AddRange(MkSolution.CheckValues());
            }
        }

        protected override double Mm()
        {
            var a_r = ViewModel.a/(2*ViewModel.Flaw.R);
            // At a/2R = 0.25: 0.926 - 0.443 + 1.651 - 1.226 + 0.343 ≈ 1.252.
            var Mm = 0.926 - 1.771 * a_r + 26.421 * Math.Pow(a_r, 2) - 78.481 * Math.Pow(a_r, 3) + 87.911 * Math.Pow(a_r, 4);
            Results.AddResult("Mm", Mm);
            return Mm;
        }

        protected override double Mb()
        {
            var a_r = ViewModel.a / (2 * ViewModel.Flaw.R);
            // Same form as Mm with its own coefficients; at a/2R = 0.25 this gives about 0.786.
            var Mb = 1.040 - 3.640 * a_r + 16.860 * Math.Pow(a_r, 2) - 32.590 * Math.Pow(a_r, 3) + 28.410 * Math.Pow(a_r, 4);
            Results.AddResult("Mb", Mb);
            return Mb;
        }

        private double g()
        {
            var g = 0.0;
            //M16
            var a = ViewModel.a;
            var R = ViewModel.Flaw.R;
            // y equals (π/2)·a/2R, so the validated range keeps it below about 0.98 rad, away from
            // π/2 where Cos(y) reaches zero.
            var y = (Math.PI * a) / (4.0 * R);
            // For a = 10 and R = 20: y ≈ 0.393, Tan(y)/y ≈ 1.055 and Cos(y) ≈ 0.924, giving g ≈
            // 0.651.
            g = 0.5856901905781748 * Math.Sqrt(Math.Tan(y) / y) / Math.Cos(y);
            Results.AddResult("g",g);
            return g;
        }
        #endregion
    }
}
