/*
 * Computes the membrane and bending factors for a semi-elliptical surface flaw in a round bar from
 * fitted quadratic expressions in a/2R and a/c, each divided by an elliptic shape factor. The
 * input checks limit it to a bar diameter of about 171, a/c from 0.6 to 1, and a ≥ 0.6. Calculate
 * validates, stops on any error, and otherwise runs the inherited KI on depth a and raises
 * ResultsReady. Mm evaluates all four fits into Results and returns the one for the flaw location;
 * Mb reads its value back from there. phi is cached in Results, which Calculate clears, so it is
 * computed at most once per run.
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
    public class SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489 : BaseSIFSolution, ICalculation
    {
        #region Constructors

        public SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489(IVMFlaw vflaw)
            : this()
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;
        }


        /// <summary>
        /// Results key under which phi caches its value.
        /// </summary>
        const string PHIKEY = "ɸ";
        /// <summary>
        /// Shape factor sqrt(1 + 1.464·r^1.65), where r is a/c or its inverse, whichever is at most
        /// 1. Example: a = 6, c = 10 gives r = 0.6, r^1.65 ≈ 0.4305, and phi ≈ sqrt(1.6302) ≈
        /// 1.2768.
        /// </summary>
        internal double phi()
        {
            // Returns the stored value if a previous call in this run already computed it;
            // Results.Clear in Calculate removes it.
            if (Results.dResults.ContainsKey(PHIKEY))
                return Results.dResults[PHIKEY];
            double phisqrt = 0;
            double alldivc = ViewModel.a / Flaw.c;
            double aoDl1 = (alldivc <= 1) ? alldivc : (1.0 / alldivc);
            phisqrt = Math.Sqrt(1.0 + 1.464 * Math.Pow(aoDl1, 1.65));
            Results.AddResult(PHIKEY, phisqrt);
            return phisqrt;
        }

        public SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : this(vflaw)
        {
            this.PrimaryStress = _ps;
            this.SecondaryStress = _ss;
        }
        #endregion

        #region Private Members

        ILog _log = LogManager.GetLogger("SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489");

        /// <summary>
        /// Six coefficients for each fit, in the order Eqn uses them: constant, a/2R, a/c, their
        /// product, (a/2R)² and (a/c)². mmA and mbA give the deepest-point Mm and Mb, and mmB and
        /// mbB give the surface-point ones.
        /// </summary>
        double[] mmA = { 1.6194203,  3.758508, -1.5335064, -4.6333833, 3.21329457, 1.017 };
        double[] mmB = { 0.28751383, 1.59980754, 1.2225845, -2.2971573, 4.3495915, -0.26625 };
        double[] mbA = { 1.396996984, 1.06470863, -0.89467458, -3.013111917, 2.050858227, 0.547005196 };
        double[] mbB = { 0.191959567, -0.118756661, 1.561923307, -0.436116305, 1.017339061, -0.574118258 };
        #endregion


        #region Constructor
        public SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489()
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
            if (Results.Errors.Count > 0) return;

            if ((this.StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
                KI(ViewModel.a);

            OnResultsReady();

        }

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
            
            // The bar diameter must be within 170–172; R = 85.5 (2R = 171) passes and R = 80
            // fails.
            if ((2.0M * R < 170.0M) || (2.0M * R > 172.0M))
            {
                string message = string.Format("2R = 171  (2R={0}) -limited because the FEA case was specific", 2.0*ViewModel.Flaw.R);
                errList.AddUniqueError(new ErrorMessage("R", message, 0, ErrorLevel.Error));
            }
            // Accepts 0.6·c ≤ a ≤ c, the same lower bound that GetLowerBoundHeight enforces.
            if (a > c || a < 0.6M * c)
            {
                string message = string.Format("0.6 ≤ a/c ≤ 1 (a/c = {0})", ViewModel.a / ViewModel.Flaw.c);
                errList.AddUniqueError(new ErrorMessage("a", message, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("c", message, 0, ErrorLevel.Error));
            }
            // An absolute lower limit on depth, separate from the ratio checks.
            if(a < 0.6M)
            {
                string message = string.Format("0.6 ≤ a (a={0}) - limited because the FEA case was specific", a);
                errList.AddUniqueError(new ErrorMessage("R", message, 0, ErrorLevel.Error));
            }
            CheckStresses(errList);
            

            if (MkSolution != null)
                errList.AddRange(this.MkSolution.CheckValues());
        }

        /// <summary>
        /// Evaluates one fit and divides it by phi. Example: a = 6, c = 10, 2R = 171 gives aoD ≈
        /// 0.03509 and aoc = 0.6; with mmA the numerator is about 1.1037, and dividing by phi ≈
        /// 1.2768 gives Mm(Deepest) ≈ 0.864.
        /// </summary>
        double Eqn( double[] k, double aoD, double aoc)
        {
            return (k[0] + aoD * k[1] + aoc * k[2] + aoD * aoc * k[3] + Math.Pow(aoD, 2.0) * k[4] + Math.Pow(aoc, 2.0) * k[5]) / phi();
        }
        protected override double Mm()
        {

            decimal a = (decimal)ViewModel.a;
            decimal c = (decimal)ViewModel.Flaw.c;
            decimal R = (decimal)ViewModel.Flaw.R;
            
            // Ratios are formed in decimal and then passed to Eqn as doubles; the second one uses
            // the diameter 2R.
            double aoc = (double)(a / c);
            double aoD = (double)(a / (2.0M * R));
            Results.AddResult("Mm(Deepest)", Eqn(mmA, aoD, aoc));
            Results.AddResult("Mb(Deepest)", Eqn(mbA, aoD, aoc));
            Results.AddResult("Mm(Surface)", Eqn(mmB, aoD, aoc));
            Results.AddResult("Mb(Surface)", Eqn(mbB, aoD, aoc));
            double depth = Results.dResults["Mm(Deepest)"];
            double surface = Results.dResults["Mm(Surface)"];

            // Only FlawLocation.surface selects the surface fits; any other location uses the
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

        /// <summary>
        /// Reads the bending factor that Mm stored for the same location, so Mm must run first
        /// after Results is cleared.
        /// </summary>
        protected override double Mb()
        {

            if (this.Flaw.FlawLocation == FlawLocation.surface)
                return Results.dResults["Mb(Surface)"];
            else
                return Results.dResults["Mb(Deepest)"];
        }
    }
}
