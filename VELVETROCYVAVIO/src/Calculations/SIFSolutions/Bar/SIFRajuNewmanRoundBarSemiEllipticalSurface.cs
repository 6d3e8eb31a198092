/*
 * Computes the membrane and bending factors for a semi-elliptical surface flaw in a round bar by
 * interpolating a table on a/c and a/2R, after checking the BS7910 ranges. Calculate clears
 * Results and stops on any error from CheckValues or CheckStresses. Otherwise it runs the
 * inherited KI on depth a and raises ResultsReady. Mm stores all four interpolated factors and
 * returns the membrane one for the flaw location. Mb reads its value back from Results, so it
 * relies on Mm having filled Results in the same run.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.TabularData;
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Bar
{
    [Serializable]
    public class SIFRajuNewmanRoundBarSemiEllipticalSurface : BaseSIFSolution, ICalculation
    {
        #region Constructors

        public SIFRajuNewmanRoundBarSemiEllipticalSurface(IVMFlaw vflaw)
            : this()
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;
        }

        public SIFRajuNewmanRoundBarSemiEllipticalSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : this(vflaw)
        {
            this.PrimaryStress = _ps;
            this.SecondaryStress = _ss;
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Queried with the keys "a/c" and "a/2R"; the entries read back are Mm and Mb at the
        /// deepest and surface points.
        /// </summary>
        private readonly SIFTable3_RajuNewman_FractureMechanics17 _table = new SIFTable3_RajuNewman_FractureMechanics17();
        ILog _log = LogManager.GetLogger("SIFRajuNewmanRoundBarSemiEllipticalSurfac");

        #endregion


        #region Constructor
        public SIFRajuNewmanRoundBarSemiEllipticalSurface()
        {
            SIFLocationStringsForFatigue = new string[] { "YσP(Deepest)", "YσP(Surface)" };
        }
        #endregion
        #region ICalculation Members

        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);
            // A non-empty error list leaves Results holding only errors, and ResultsReady is not
            // raised.
            if (Results.Errors.Count > 0) return;

            if ((this.StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
                KI(ViewModel.a);

            OnResultsReady();
        }

        /// <summary>
        /// Sets Flaw from the case and runs the common setup first, so validation works on the case
        /// geometry.
        /// </summary>
        public ErrorList CheckValues(AssessmentCase acase)
        {
            this.Flaw = acase.GeometryData;
            CommonSetup(acase, this.ViewModel);
            return CheckValues();
        }

        public ErrorList CheckValues()
        {
            ErrorList list = new ErrorList();
            list.AddRange(this.ViewModel.CheckParameters());
            switch (StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    BS7910Check(list);
                    break;
                // NotSet runs the same range checks and then always adds an error, so Calculate
                // cannot go on with an unset standard.
                case CalculationStandard.NotSet:
                    BS7910Check(list);
                    list.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
                    break;
                default:
                    throw new NotSupportedException(string.Format("Default branch entered but not supported : {0}", this.StandardToUseForCalculation));
            }
            return list;
        }

        public event EventHandler ResultsReady;
        private void OnResultsReady()
        {
            if (this.ResultsReady != null)
                this.ResultsReady(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clamps a proposed height to at least 0.6·c, matching the lowest a/c that BS7910Check
        /// accepts; with c = 5 and currentVal = 2 the result is 3.
        /// </summary>
        public override double GetLowerBoundHeight(double currentVal)
        {
            return Math.Max(currentVal, ViewModel.Flaw.c * 0.6);
        }

        #endregion


        void BS7910Check(ErrorList errList)
        {
            decimal a = (decimal)ViewModel.a;
            decimal c = (decimal)ViewModel.Flaw.c;
            decimal R = (decimal)ViewModel.Flaw.R;
            // The R == 0 test comes first, so the || short-circuits before the decimal division
            // that would throw DivideByZeroException. Example: R = 10 gives 2R = 20, so a = 1
            // (0.05) passes and a = 8 (0.4) fails.
            if (R == 0M || (a / (2.0M * R) < 0.05M) || (a / (2.0M * R)) > .35M)
            {
                // The message uses double division, so R = 0 shows a non-finite ratio instead of
                // throwing.
                string message = string.Format("0.05 ≤ a/2R ≤ 0.35  (a/2R = {0})", ViewModel.a / (2.0 * ViewModel.Flaw.R));
                errList.AddUniqueError(new ErrorMessage("a", message, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", message, 0, ErrorLevel.Error));
            }
            // Accepts 0.6·c ≤ a ≤ c; with c = 10, a = 5 fails and a = 7 passes.
            if (a > c || a < 0.6M * c)
            {
                string message = string.Format("0.6 ≤ a/c ≤ 1 (a/c = {0})", ViewModel.a / ViewModel.Flaw.c);
                errList.AddUniqueError(new ErrorMessage("a", message, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("c", message, 0, ErrorLevel.Error));
            }
            CheckStresses(errList);
            if (MkSolution != null)
                errList.AddRange(this.MkSolution.CheckValues());
        }

        protected override double Mm()
        {

            decimal a = (decimal)ViewModel.a;
            decimal c = (decimal)ViewModel.Flaw.c;
            decimal R = (decimal)ViewModel.Flaw.R;
            Dictionary<string, double> values = new Dictionary<string, double>();
            values.Add("a/c", (double)(a / c));
            // Same a/2R ratio as the range check, so the table is used only over the 0.05–0.35
            // range that the check accepts.
            values.Add("a/2R", (double)(a / (2.0M * R)));

            var pointList = _table.InterpolateData(values);
            Results.AddResult("Mm(Deepest)", pointList["Mm(Deepest)"]);
            Results.AddResult("Mb(Deepest)", pointList["Mb(Deepest)"]);
            Results.AddResult("Mm(Surface)", pointList["Mm(Surface)"]);
            Results.AddResult("Mb(Surface)", pointList["Mb(Surface)"]);

            double depth = Results.dResults["Mm(Deepest)"];
            double surface = Results.dResults["Mm(Surface)"];

            // Only FlawLocation.surface selects the surface value; every other location uses the
            // deepest point, and the choice is recorded as K Location.
            if (this.Flaw.FlawLocation == FlawLocation.surface)
            {
                Results.AddResult("K Location", "Surface");
                return surface;
            }
            else
            {
                Results.AddResult("K Location", "Deepest");
                return depth;
            }
        }

        protected override double Mb()
        {

            if (this.Flaw.FlawLocation == FlawLocation.surface)
                return Results.dResults["Mb(Surface)"];
            else
                return Results.dResults["Mb(Deepest)"];
        }
    }
}
