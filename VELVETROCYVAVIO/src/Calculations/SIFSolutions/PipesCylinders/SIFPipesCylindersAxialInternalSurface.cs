/*
 * Computes membrane and bending correction factors for an axial internal surface flaw in a pipe or
 * cylinder, after checking the geometry limits. Calculate clears Results and gathers errors from
 * CheckValues and CheckStresses. It stops if any entry was recorded; otherwise it runs the
 * inherited KI for the flaw depth a and raises ResultsReady. Mm interpolates four factors from the
 * M.5 table and stores them in Results. Mb reads them back, so Mb depends on Mm having run first
 * on the same Results.
 */
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Stresses;
namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    // Corresponds to BS7910:2019 CLAUSE M.5
    public class SIFPipesCylindersAxialInternalSurface : BaseSIFSolution, ICalculation
    {
        /// <summary>
        /// Chains to the parameterless constructor so the fatigue location names are set before the
        /// flaw is bound.
        /// </summary>
        public SIFPipesCylindersAxialInternalSurface(IVMFlaw vflaw) : this()
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;
        }
        public SIFPipesCylindersAxialInternalSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this()
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;

            this.PrimaryStress = _ps;
            this.SecondaryStress = _ss;
        }

        #region Fields
        /// <summary>
        /// One table lookup serves every Mm call on this instance; it is keyed by B/Ri, a/c and
        /// a/B.
        /// </summary>
        private readonly SIFTableBS7910_M5 _table = new SIFTableBS7910_M5();
        private Common.Logging.ILog _log = Common.Logging.LogManager.GetLogger("SIFPipesCylindersAxialInternalSurface");
        #endregion

        public SIFPipesCylindersAxialInternalSurface()
        {
            this.SIFLocationStringsForFatigue = new string[] { "YσP(Deepest)", "YσP(Surface)" };
        }

        #region ICalculation Implementation
        public void Calculate()
        {
            this.Results.Clear();
            this.Results.AddErrors(CheckValues());
            this.CheckStresses(this.Results.Errors);
            // Any entry stops the run, including ones below Error level, so nothing is computed
            // and ResultsReady is not raised.
            if (this.Results.Errors.Count > 0)
                return;
            // This is a bit test on the flag. NotSet never gets here because CheckValues adds an
            // Error for it, and any other standard throws in CheckValues.
            if ((this.StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
                KI(this.ViewModel.a);

            this.OnResultsReady();
        }

        /// <summary>
        /// Order matters: the flaw geometry is taken from the case and CommonSetup runs before the
        /// checks, so CheckValues sees the case's values.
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

            // NotSet runs the BS 7910 limits as well as adding its own error, so geometry problems
            // are listed alongside it.
            switch (StandardToUseForCalculation)
            {
                case CalculationStandard.NotSet:
                    BS7910Check(list);
                    list.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
                    break;
                case CalculationStandard.BS7910_2008:
                    BS7910Check(list);
                    break;
                default:
                    throw new NotImplementedException($"Default branch entered but not supported : {StandardToUseForCalculation}");
            }

            return list;
        }

        public event EventHandler ResultsReady;

        private void OnResultsReady()
        {
            if (this.ResultsReady != null)
                this.ResultsReady(this, EventArgs.Empty);
        }
        #endregion

        #region CheckValues
        /// <summary>
        /// Keeps a flaw height no lower than 0.05c, the smallest a/c that BS7910Check accepts; for
        /// c = 20 a value of 0.6 is raised to 1.0.
        /// </summary>
        public override double GetLowerBoundHeight(double currentVal)
        {
            return Math.Max(currentVal, this.ViewModel.Flaw.c * 0.05);
        }

        private void BS7910Check(ErrorList errList)
        {
            // Limits are compared as decimals; Ri = R − B/2 treats R as the mid-wall radius.
            decimal a = (decimal)this.ViewModel.a;
            decimal c = (decimal)this.ViewModel.Flaw.c;
            decimal B = (decimal)this.ViewModel.Flaw.B;
            decimal Ri = (decimal)this.ViewModel.Flaw.R - B / 2;
            if (a > 0.8M * B)
            {
                var msg = $"a/B ≤ 0.8  (a/B = {this.ViewModel.a / this.ViewModel.Flaw.B})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
            }
            // With c = 0 and a > 0 this test fails; the message divides doubles, so it shows
            // Infinity rather than throwing.
            if (a > c || a < 0.05M * c)
            {
                var msg = $"0.05 ≤ a/c ≤ 1 (a/c = {this.ViewModel.a / this.ViewModel.Flaw.c})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("c", msg, 0, ErrorLevel.Error));
            }
            // The else-if chain tests B/ri only once B and ri are positive, so the decimal
            // division in the message is defined. Example: R = 110 and B = 10 give ri = 105 and
            // B/ri ≈ 0.095, below 0.1, so both B and R are flagged.
            if (B <= 0M)
            {
                errList.AddUniqueError(new ErrorMessage("B", "B ≤ 0", 0, ErrorLevel.Error));
            }
            else if (Ri <= 0M)
                errList.AddUniqueError(new ErrorMessage("R", "ri ≤ 0", 0, ErrorLevel.Error));
            else if (B > 0.25M * Ri || B < 0.1M * Ri)
            {
                var msg = $"0.1 ≤ B/ri ≤ 0.25 (B/ri = {B / Ri})";
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));
            }

            // Stress checks are added here too, and Calculate calls CheckStresses again on its own
            // error list.
            this.CheckStresses(errList);

            if (this.MkSolution != null)
                errList.AddRange(this.MkSolution.CheckValues());
        }
        #endregion

        #region KI
        /// <summary>
        /// Builds the three table keys from decimals, with Ri = R − B/2. It records all four
        /// interpolated factors so Mb can read its value back later.
        /// </summary>
        protected override double Mm()
        {
            decimal a = (decimal)this.ViewModel.a;
            decimal c = (decimal)this.ViewModel.Flaw.c;
            decimal B = (decimal)this.ViewModel.Flaw.B;
            decimal Ri = (decimal)this.ViewModel.Flaw.R - B / 2;

            Dictionary<string, double> dict = new Dictionary<string, double>();
            dict.Add("B/Ri", (double)(B / Ri));
            dict.Add("a/c", (double)(a / c));
            dict.Add("a/B", (double)(a / B));

            Dictionary<string, double> tableData = (Dictionary<string, double>)this._table.InterpolateData(dict);
            this.Results.AddResult("Mm(Deepest)", tableData["Mm(Deepest)"]);
            this.Results.AddResult("Mb(Deepest)", tableData["Mb(Deepest)"]);
            this.Results.AddResult("Mm(Surface)", tableData["Mm(Surface)"]);
            this.Results.AddResult("Mb(Surface)", tableData["Mb(Surface)"]);

            double Mm_o = this.Results.dResults["Mm(Deepest)"];
            double Mm_s = this.Results.dResults["Mm(Surface)"];

            // Only a surface location selects the surface factor; every other location, deepest
            // included, uses the deepest point, and the choice is recorded as K Location.
            if (this.Flaw.FlawLocation == FlawLocation.surface)
            {
                this.Results.AddResult("K Location", "Surface");

                return Mm_s;
            }
            else
            {
                this.Results.AddResult("K Location", "Deepest");

                return Mm_o;
            }
        }

        /// <summary>
        /// Reads the bending factor stored by Mm; before Mm has run on the current Results there is
        /// no entry to read.
        /// </summary>
        protected override double Mb()
        {
            if (this.Flaw.FlawLocation == FlawLocation.surface)
            {
                return this.Results.dResults["Mb(Surface)"];
            }
            else
            {
                return this.Results.dResults["Mb(Deepest)"];
            }
        }

        /// <summary>
        /// Passes the view model and results to the shared Q17 weight function and returns its
        /// value.
        /// </summary>
        public override double WeightFunction(double[] polynomial)
        {
            return WeightFunctions.WeightFunctions.WeightFunctionQ17(polynomial, this.ViewModel, this.Results);
        }
        #endregion
    }
}
