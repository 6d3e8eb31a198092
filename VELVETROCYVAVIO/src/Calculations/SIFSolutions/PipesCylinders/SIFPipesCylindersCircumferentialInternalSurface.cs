/*
 * Computes membrane and bending correction factors for a circumferential internal surface flaw in
 * a pipe or cylinder; BS 7910 is the only standard handled. Calculate clears Results and gathers
 * errors from CheckValues and CheckStresses. It stops if any entry exists; otherwise it runs the
 * inherited KI for depth a and raises ResultsReady. Mm interpolates the deepest and surface
 * factors from the M.10 table and stores them. Mb reads them back, so it must follow Mm on the
 * same Results.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    // Corresponds to BS7910:2019 CLAUSE M.10
    public class SIFPipesCylindersCircumferentialInternalSurface : BaseSIFSolution, ICalculation
    {
        public SIFPipesCylindersCircumferentialInternalSurface(IVMFlaw vflaw) : this()
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;
        }
        /// <summary>
        /// Chains through the one-argument constructor, so the fatigue names and the flaw are set
        /// before stresses are attached.
        /// </summary>
        public SIFPipesCylindersCircumferentialInternalSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
        {
            this.PrimaryStress = _ps;
            this.SecondaryStress = _ss;
        }

        #region Fields
        private readonly SIFTableBS7910_M10 _table = new SIFTableBS7910_M10();
        #endregion

        public SIFPipesCylindersCircumferentialInternalSurface()
        {
            this.SIFLocationStringsForFatigue = new string[] { "YσP(Deepest)", "YσP(Surface)" };
        }

        #region ICalculation Implementation
        public void Calculate()
        {
            this.Results.Clear();
            this.Results.AddErrors(CheckValues());
            this.CheckStresses(this.Results.Errors);
            // Any entry, warnings included, ends the run before KI and ResultsReady.
            if (this.Results.Errors.Count > 0)
                return;
            if ((this.StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
                this.KI(this.ViewModel.a);

            this.OnResultsReady();
        }

        /// <summary>
        /// The case's geometry is taken and CommonSetup runs before the checks, so CheckValues sees
        /// the case's values.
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

            switch (this.StandardToUseForCalculation)
            {
                // NotSet runs the BS 7910 limits as well as adding its own error, so geometry
                // problems are listed with it; any other standard throws.
                case CalculationStandard.NotSet:
                    BS7910Check(list);
                    list.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
                    break;
                case CalculationStandard.BS7910_2008:
                    BS7910Check(list);
                    break;
                default:
                    throw new NotImplementedException($"Default branch entered but not supported : {this.StandardToUseForCalculation}");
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
        /// Keeps a height no lower than 0.1c, the smallest a/c that BS7910Check accepts; for c = 20
        /// a value of 1.5 becomes 2.0.
        /// </summary>
        public override double GetLowerBoundHeight(double currentVal)
        {
            return Math.Max(currentVal, this.ViewModel.Flaw.c * 0.1); // for M10
        }

        private void BS7910Check(ErrorList errList)
        {
            decimal a = (decimal)this.ViewModel.a;
            decimal c = (decimal)this.ViewModel.Flaw.c;
            decimal B = (decimal)this.ViewModel.Flaw.B;
            // Ri = R − B/2 gives the inner radius from the mid-wall R.
            decimal Ri = (decimal)this.ViewModel.R - B / 2;
            if (a > 0.8M * B)
            {
                var msg = $"a/B ≤ 0.8  (a/B = {this.ViewModel.a / this.ViewModel.Flaw.B})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
            }
            // a/c must lie in [0.1, 1]; a = 1 and c = 20 give 0.05, which flags both a and c.
            if (a > c || a < 0.1M * c)
            {
                var msg = $"0.1 ≤ a/c ≤ 1 (a/c = {this.ViewModel.a / this.ViewModel.Flaw.c})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("c", msg, 0, ErrorLevel.Error));
            }
            // The else-if chain tests B/ri only after B and ri are known to be positive, so the
            // decimal division in the message is defined. Example: R = 110 and B = 20 give ri =
            // 100 and B/ri = 0.2, which passes because the upper test is strict.
            if (B <= 0M)
            {
                var msg = $"B ≤ 0";
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
            }
            else if (Ri <= 0M)
            {
                var msg = $"Ri ≤ 0";
                errList.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));
            }
            else if (B > 0.2M * Ri || B < 0.1M * Ri)
            {
                var msg = $"0.1 ≤ B/ri ≤ 0.2 (B/Ri = {B / Ri})";
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));
            }

            this.CheckStresses(errList);

            if (this.MkSolution != null)
                errList.AddRange(this.MkSolution.CheckValues());
        }
        #endregion

        #region KI
        /// <summary>
        /// The B/Ri key is computed inline in decimal as B/(R − B/2), alongside a/c and a/B. All
        /// four interpolated factors are stored so Mb can read its value back.
        /// </summary>
        protected override double Mm()
        {
            Dictionary<string, double> dict = new Dictionary<string, double>();
            decimal a = (decimal)this.ViewModel.a;
            decimal c = (decimal)this.ViewModel.Flaw.c;
            decimal B = (decimal)this.ViewModel.Flaw.B;
            decimal Ri = (decimal)this.ViewModel.Flaw.R;
            dict.Add("B/Ri", (double)(B / (Ri - B / 2)));
            dict.Add("a/c", (double)(a / c));
            dict.Add("a/B", (double)(a / B));

            Dictionary<string, double> tableData = (Dictionary<string, double>)this._table.InterpolateData(dict);
            this.Results.AddResult("Mm(Deepest)", tableData["Mm(Deepest)"]);
            this.Results.AddResult("Mb(Deepest)", tableData["Mb(Deepest)"]);
            this.Results.AddResult("Mm(Surface)", tableData["Mm(Surface)"]);
            this.Results.AddResult("Mb(Surface)", tableData["Mb(Surface)"]);

            double Mm_o = this.Results.dResults["Mm(Deepest)"];
            double Mm_s = this.Results.dResults["Mm(Surface)"];

            // Only surface selects the surface factor; every other location uses the deepest
            // point, and the choice is recorded as K Location.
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
        /// Reads the factor that Mm stored, so it must follow Mm on the current Results.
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
        /// Uses the same Q17 weight function as the axial surface case, passing the view model and
        /// results.
        /// </summary>
        public override double WeightFunction(double[] polynomial)
        {
            return WeightFunctions.WeightFunctions.WeightFunctionQ17(polynomial, this.ViewModel, this.Results);
        }
        #endregion
    }
}
