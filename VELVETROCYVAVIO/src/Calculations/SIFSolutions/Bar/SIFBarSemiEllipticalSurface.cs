/*
 * Computes Mm and Mb for a semi-elliptical flaw on the surface of a bar by interpolating a
 * tabulated solution keyed on a/c and a/R. Validation uses decimal arithmetic and limits a/R to
 * (0, 0.5] and a/c to [0.5, 1]. Calculate runs only when no errors remain; it calls the base KI
 * with the depth and then raises ResultsReady. Mm stores both interpolated factors in Results, and
 * Mb only reads back the stored bending value, so Mm has to run first.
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
    /// Solution for Semi-Elliptical Flaw on the Surface of a Bar
    /// </summary>
    public class SIFBarSemiEllipticalSurface : BaseSIFSolution, ICalculation
    {
        /// <summary>
        /// The table lookup behind Mm is created once per instance and reused on every call.
        /// </summary>
        private readonly SIFTableBS7910_Superceded_M11 _table = new SIFTableBS7910_Superceded_M11();
        ILog _log = LogManager.GetLogger("SIFBarSemiEllipticalSurface");

        public SIFBarSemiEllipticalSurface(IVMFlaw vflaw)
        : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFBarSemiEllipticalSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
        : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFBarSemiEllipticalSurface()
        {
            // Two fatigue location labels, both with the same text.
            SIFLocationStringsForFatigue = new[] { "YσP", "YσP" };
        }

        /// <summary>
        /// Performs the calculation.
        /// </summary>
        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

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

            switch (StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    BS7910Check(errors);
                    break;
                case CalculationStandard.NotSet:
                    BS7910Check(errors);
                    errors.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1,
                                                ErrorLevel.Error));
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

        #region GetLowerBoundaryHeight
        /// <summary>
        /// Never returns less than c/2, matching the a/c ≥ 0.5 lower limit that BS7910Check
        /// enforces.
        /// </summary>
        public override double GetLowerBoundHeight(double currentVal)
        {
            return Math.Max(currentVal, ViewModel.Flaw.c * 0.5);
        }
        #endregion

        #region SolutionSpecificFunctions
        /// <summary>
        ///     Checks the input parameters for the curent calculation mode.
        ///  This validation is solution specific but calculation type agnostic.
        ///     i.e. any solution using the BS7910 standard should use this method
        ///     to validate inputs.
        /// </summary>
        /// <param name="errlist"></param>
        private void BS7910Check(ErrorList errlist)
        {
            // Comparisons are done in decimal. Casting a double that is NaN, infinite or beyond
            // the decimal range throws OverflowException, so such input throws here instead of
            // becoming an error entry.
            var a = (decimal)ViewModel.a;
            var c = (decimal)ViewModel.Flaw.c;
            var R = (decimal)ViewModel.Flaw.R;

            if (a > 0.5M * R)
            {
                var msg = string.Format("a/R ≤ 0.5  (a/R = {0})", ViewModel.a / ViewModel.Flaw.R);
                errlist.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errlist.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));

            }
            if (a == 0M || R == 0.0M)
            {
                // The message divides the doubles, so with R = 0 it shows infinity or NaN instead
                // of throwing.
                var msg = string.Format("a/R > 0  (a/R = {0})", ViewModel.a / ViewModel.Flaw.R);
                errlist.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errlist.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));

            }
            // Together these checks leave c > 0, a > 0 and R ≥ 2a when no error is raised. For
            // example, a = 4, c = 5 and R = 10 give a/c = 0.8 and a/R = 0.4 and pass, while a = 2
            // with c = 5 gives a/c = 0.4 and fails.
            if (a > c || a < 0.5M * c)
            {
                var msg = string.Format("0.5 ≤ a/c ≤ 1 (a/c = {0})", ViewModel.a / ViewModel.Flaw.c);
                errlist.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errlist.AddUniqueError(new ErrorMessage("c", msg, 0, ErrorLevel.Error));
            }
            CheckStresses(errlist);
            if (MkSolution != null)
            {
                errlist.AddRange(MkSolution.CheckValues());
            }
        }

        protected override double Mm()
        {
            var args = new Dictionary<string, double>();
            var a = (decimal)ViewModel.a;
            var c = (decimal)ViewModel.Flaw.c;
            var R = (decimal)ViewModel.R;

            // With a = 4, c = 5 and R = 10, the lookup is made at a/c = 0.8 and a/R = 0.4.
            args.Add("a/c", (double)(a / c));
            args.Add("a/R", (double)(a / R));

            var result = _table.InterpolateData(args);

            // Mb is recorded here too, since the same lookup yields both factors; Mb() depends on
            // this entry.
            Results.AddResult("Mm", result["Mm"]);
            Results.AddResult("Mb", result["Mb"]);

            return result["Mm"];
        }

        protected override double Mb()
        {
            // Reads the value Mm stored. If Mm has not run since Results was last cleared, the key
            // will not be there.
            return Results.dResults["Mb"];
        }
        #endregion
    }
}
