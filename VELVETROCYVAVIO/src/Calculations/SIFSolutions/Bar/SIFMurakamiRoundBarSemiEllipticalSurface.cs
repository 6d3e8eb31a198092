/*
 * Computes the membrane and bending factors for a semi-elliptical surface flaw in a round bar by
 * interpolating a table on a/c and a/R, after checking the BS7910 ranges. Calculate clears Results
 * and collects errors from CheckValues and CheckStresses. It stops if there are any errors;
 * otherwise it runs the inherited KI on depth a and raises ResultsReady. Mm writes all four table
 * factors into Results and returns the one for the flaw location. Mb only reads back what Mm
 * stored, so Mm must run first on the same Results.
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
    public class SIFMurakamiRoundBarSemiEllipticalSurface :  BaseSIFSolution, ICalculation
    {
        #region Constructors
        
        public SIFMurakamiRoundBarSemiEllipticalSurface(IVMFlaw vflaw)
            : this()
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;
        }

        public SIFMurakamiRoundBarSemiEllipticalSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : this(vflaw)
        {
            this.PrimaryStress = _ps;
            this.SecondaryStress = _ss;
        }
        #endregion

        #region Private Members 

        private readonly SIFTableBS7910_M10_M11_MurakamiRoundBarTable _table = new SIFTableBS7910_M10_M11_MurakamiRoundBarTable();
        ILog _log = LogManager.GetLogger("SIFMurakamiRoundBarSemiEllipticalSurface");

        #endregion
        

        #region Constructor
        public SIFMurakamiRoundBarSemiEllipticalSurface()
        {
           // Two fatigue result labels, one for each crack-front point, paired deepest/surface
           // like the Mm and Mb results.
           SIFLocationStringsForFatigue = new string[] { "YσP(Deepest)", "YσP(Surface)" };

        }
        #endregion
        #region ICalculation Members

        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);
            // Any error from the parameter, standard or stress checks stops the run before KI and
            // ResultsReady, so listeners are not notified when a run fails.
            if (Results.Errors.Count > 0) return;

            // CheckValues throws for any standard other than BS7910_2008 or NotSet, and NotSet
            // always adds an error, so a run that reaches this line has BS7910_2008 set.
            if( (this.StandardToUseForCalculation & CalculationStandard.BS7910_2008 )==CalculationStandard.BS7910_2008)
                KI(ViewModel.a);
            OnResultsReady();
            
        }

        /// <summary>
        /// Loads the case geometry into Flaw and runs the shared setup before validating, so the
        /// checks use this case's values.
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
            switch(StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    BS7910Check(list);
                    break;
                // An unset standard still runs the BS7910 range checks, then adds one more error
                // that alone is enough to stop Calculate.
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
        /// Raises a proposed flaw height to at least 0.2·c, the lower a/c limit in BS7910Check;
        /// with c = 10 and currentVal = 1 it returns 2.
        /// </summary>
        public override double GetLowerBoundHeight(double currentVal)
        {
            return Math.Max(currentVal, ViewModel.Flaw.c * 0.2);
        }

        #endregion


        /// <summary>
        /// Limits are tested as products, e.g. a &lt; 0.1·R, so no division by a zero R or c occurs
        /// here. Each failure is posted against both parameters of the ratio.
        /// </summary>
        void BS7910Check(ErrorList errList)
        {
            // Casting to decimal throws for NaN, infinity or out-of-range doubles. Example: R = 10
            // and a = 0.5 gives a < 1, so the a/R error reports 0.05.
            decimal a = (decimal)ViewModel.a;
            decimal c = (decimal)ViewModel.Flaw.c;
            decimal R = (decimal)ViewModel.Flaw.R;
            if(a > R || a < 0.1M * R)
            {
                string message = string.Format("0.1 ≤ a/R ≤ 1  (a/R = {0})", ViewModel.a / ViewModel.Flaw.R);
                errList.AddUniqueError(new ErrorMessage("a", message, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", message, 0, ErrorLevel.Error));
            }
            if(a > c || a < 0.2M * c)
            {
                string message = string.Format("0.2 ≤ a/c ≤ 1 (a/c = {0})", ViewModel.a / ViewModel.Flaw.c);
                errList.AddUniqueError(new ErrorMessage("a", message, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("c", message, 0, ErrorLevel.Error));
            }
            CheckStresses(errList);
            // The magnification solution is optional; its errors are added only when one is
            // attached.
            if (MkSolution != null)
                errList.AddRange(this.MkSolution.CheckValues());
        }

        protected override double Mm()
        {
            decimal a = (decimal)ViewModel.a;
            decimal c = (decimal)ViewModel.Flaw.c;
            decimal R = (decimal)ViewModel.Flaw.R;
            Dictionary<string, double> values = new Dictionary<string, double>();
            // Both ratios are computed in decimal, then passed to the table as doubles; a = 2, c =
            // 5, R = 10 gives the keys 0.4 and 0.2.
            values.Add("a/c", (double)(a / c));
            values.Add("a/R", (double)(a / R));

            var pointList = _table.InterpolateData(values);
            Results.AddResult("Mm(Deepest)", pointList["Mm(Deepest)"]);
            Results.AddResult("Mb(Deepest)", pointList["Mb(Deepest)"]);
            Results.AddResult("Mm(Surface)", pointList["Mm(Surface)"]);
            Results.AddResult("Mb(Surface)", pointList["Mb(Surface)"]);

            double depth = Results.dResults["Mm(Deepest)"];
            double surface = Results.dResults["Mm(Surface)"];

            // Only a surface location selects the surface values; every other FlawLocation uses
            // the deepest point, and the choice is recorded as K Location.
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

            // Uses the same location rule as Mm, so the membrane and bending factors always come
            // from the same point.
            if (this.Flaw.FlawLocation == FlawLocation.surface)
                return Results.dResults["Mb(Surface)"];
            else
                return Results.dResults["Mb(Deepest)"];
        }
    }
}
