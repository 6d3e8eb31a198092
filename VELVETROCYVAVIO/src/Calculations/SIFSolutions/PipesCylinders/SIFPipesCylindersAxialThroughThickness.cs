/*
 * Computes stress intensity for an axial through-thickness flaw in a pipe or cylinder under either
 * BS 7910 or API 579. Calculate clears Results and gathers checks, stopping only on entries at
 * Error level. It then runs the inherited KI for BS 7910 or APIKI for API 579, and raises
 * ResultsReady. The BS 7910 path uses the shell parameter λ from Lambda to interpolate M1 to M4
 * from the M.4 table in Mm, which Mb later reads back. The API path computes its own λ, evaluates
 * rational G functions from six coefficient tables, and writes KI and Y values for each side
 * directly into Results.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Calculations.Stresses;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    // Corresponds to BS7910:2019 CLAUSE M.4
    public class SIFPipesCylindersAxialThroughThickness : BaseSIFSolution, ICalculation
    {
        public SIFPipesCylindersAxialThroughThickness(IVMFlaw vflaw) : this()
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;
        }
        /// <summary>
        /// Chains through the single-argument constructor, so the location arrays and the flaw are
        /// set before stresses are attached.
        /// </summary>
        public SIFPipesCylindersAxialThroughThickness(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
        {
            this.PrimaryStress = _ps;
            this.SecondaryStress = _ss;
        }

        #region Fields
        /// <summary>
        /// The M.4 table is keyed by R/B and λ. Each of the six API tables is keyed by B/Ri and
        /// returns coefficients A0 to A6 for one G function: the C6 tables feed the inside results
        /// and the C7 tables the outside results.
        /// </summary>
        private readonly ITabularDataLookup _table = new SIFTableBS7910_M4();
        private readonly ITabularDataLookup _C6G0 = new SIFTableAPI579_C6_G0();
        private readonly ITabularDataLookup _C6G1 = new SIFTableAPI579_C6_G1();
        private readonly ITabularDataLookup _C6GP = new SIFTableAPI579_C6_GP();
        private readonly ITabularDataLookup _C7G0 = new SIFTableAPI579_C7_G0();
        private readonly ITabularDataLookup _C7G1 = new SIFTableAPI579_C7_G1();
        private readonly ITabularDataLookup _C7GP = new SIFTableAPI579_C7_GP();

        private Common.Logging.ILog _log = Common.Logging.LogManager.GetLogger("SIFPipesCylindersAxialThroughThickness");
        #endregion

        public SIFPipesCylindersAxialThroughThickness()
        {
            this.SIFLocationStringsForFatigue = new string[] { "YσP(Inside)" };
            // Index 0 is inside and index 1 is outside; SwitchSIFLocation reads this array by
            // index.
            this.SIFLocations = new FlawLocation[] { FlawLocation.inside, FlawLocation.outside };
        }

        /// <summary>
        /// Selects the location by index and swaps the fatigue result name to match. An index past
        /// the two entries throws from the array, and the other listed locations throw
        /// NotImplementedException.
        /// </summary>
        public override void SwitchSIFLocation(int location)
        {
            this.SIFLocation = this.SIFLocations[location];
            switch (this.SIFLocation)
            {
                case FlawLocation.inside:
                    this.SIFLocationStringsForFatigue = new string[] { "YσP(Inside)" };
                    break;
                case FlawLocation.outside:
                    this.SIFLocationStringsForFatigue = new string[] { "YσP(Outside)" };
                    break;
                case FlawLocation.max:
                case FlawLocation.surface:
                case FlawLocation.deepest:
                case FlawLocation.other:
                    throw new NotImplementedException("Wrong location tried");
                default:
                    break;
            }
        }

        #region ICalculation Implementation
        public void Calculate()
        {
            this.Results.Clear();
            this.Results.AddErrors(CheckValues());
            this.CheckStresses(this.Results.Errors);
            // Only Error-level entries end the run, so warnings such as the λ extrapolation notice
            // let KI go ahead; the first Error stops it before any KI or ResultsReady.
            if (this.Results.Errors.Count > 0)
            {
                foreach(ErrorMessage e in this.Results.Errors)
                {
                    if (e.ErrorLevel == ErrorLevel.Error)
                        return;
                }                
            }

            // BS 7910 is matched by flag bits, API 579 by equality.
            if ((this.StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
                this.KI(this.ViewModel.a);
            else if (this.StandardToUseForCalculation == CalculationStandard.API579)
                this.APIKI(this.ViewModel.a);

            this.OnResultsReady();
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

            // The view model's own parameter checks come first; the standard-specific checks
            // append to the same list.
            list.AddRange(this.ViewModel.CheckParameters());

            // API 579 runs only stress and Mk checks. NotSet runs the BS 7910 limits and adds an
            // Error, which Calculate then stops on.
            switch (this.StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    this.BS7910Check(list);
                    break;
                case CalculationStandard.API579:
                    this.API579Check(list);
                    break;
                case CalculationStandard.NotSet:
                    this.BS7910Check(list);
                    list.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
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

        #region KI

        /// <summary>
        /// Rejects λ above 12.211 and flags a, R, B and v, since all four feed λ. Between 11.816
        /// and 12.211 it only warns, and only when λ is past the limit for the R/B band. Example: R
        /// = 110 and B = 10 give R/B = 11, so a warning needs λ &gt; 12.072.
        /// </summary>
        private void BS7910Check(ErrorList errList)
        {
            // Lambda also records ƛ in Results while the check runs.
            double lambda = this.Lambda();

            if (lambda > 12.211)
            {
                errList.AddUniqueError(new ErrorMessage("a", "ƛ ≤ 12.211", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", "ƛ ≤ 12.211", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("B", "ƛ ≤ 12.211", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("v", "ƛ ≤ 12.211", 0, ErrorLevel.Error));
            }
            else if (lambda > 11.816)
            {
                double Rb = this.ViewModel.R / this.ViewModel.Flaw.B;
                bool issueWarning = false;
                // The bands use strict bounds, so an R/B of exactly 10, 20 or 50, or of 100 and
                // above, never warns. The last band's limit equals the outer test, so any R/B
                // between 50 and 100 warns here.
                if (Rb < 10 && lambda > 11.991)
                    issueWarning = true;
                else if (Rb > 10 && Rb < 20 && lambda > 12.072)
                    issueWarning = true;
                else if (Rb > 20 && Rb < 50 && lambda > 12.194)
                    issueWarning = true;
                else if (Rb > 50 && Rb < 100 && lambda > 11.816)
                    issueWarning = true;

                if (issueWarning)
                {
                    errList.AddUniqueError(new ErrorMessage("a", "Table M.1 has been extrapolated upto ƛ ≤ 12.211 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                    errList.AddUniqueError(new ErrorMessage("R", "Table M.1 has been extrapolated upto ƛ ≤ 12.211 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                    errList.AddUniqueError(new ErrorMessage("B", "Table M.1 has been extrapolated upto ƛ ≤ 12.211 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                    errList.AddUniqueError(new ErrorMessage("v", "Table M.1 has been extrapolated upto ƛ ≤ 12.211 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                }
            }

            this.CheckStresses(errList);

            if (this.MkSolution != null)
                errList.AddRange(this.MkSolution.CheckValues());
        }

        /// <summary>
        /// No geometry limits are applied for API 579; only stresses and any Mk solution are
        /// checked.
        /// </summary>
        private void API579Check(ErrorList errList)
        {
            this.CheckStresses(errList);

            if (this.MkSolution != null)
                errList.AddRange(this.MkSolution.CheckValues());
        }

        private double Lambda()
        {
            // Poisson's ratio falls back to 0.3 when no material is set or the ratio is zero.
            double v = this.BaseMaterial == null || this.BaseMaterial.PoissonsRatio == 0 ? 0.3 : this.BaseMaterial.PoissonsRatio;

            // λ = (12(1 − v²))^¼ · a/√(R·B). With v = 0.3 the factor is (10.92)^¼ ≈ 1.818. Then a
            // = 20, R = 110 and B = 10 give 1.818 · 20/33.17 ≈ 1.10.
            double lambda = Math.Pow(12 * (1 - Math.Pow(v, 2)), 0.25);

            lambda *= (this.ViewModel.a / Math.Sqrt(this.ViewModel.R * this.ViewModel.Flaw.B));
            this.Results.AddResult("ƛ", lambda);

            return lambda;
        }

        /// <summary>
        /// The table keys are R/B, using Flaw.R directly rather than R − B/2, and λ, recomputed
        /// through Lambda.
        /// </summary>
        protected override double Mm()
        {
            double lambda = this.Lambda();

            Dictionary<string, double> dict = new Dictionary<string, double>();
            decimal B = (decimal)this.Flaw.B;
            decimal Ri = (decimal)this.Flaw.R;
            dict.Add("R/B", (double)(Ri / B));
            dict.Add("lambda", lambda);
            Dictionary<string, double> tableData = (Dictionary<string, double>)this._table.InterpolateData(dict);
            this.Results.AddResult("M1", tableData["M1"]);
            this.Results.AddResult("M2", tableData["M2"]);
            this.Results.AddResult("M3", tableData["M3"]);
            this.Results.AddResult("M4", tableData["M4"]);
            // Inside and outside factors come from the table pairs: Mm = M1 ∓ M2 and Mb = M3 ∓ M4,
            // minus for inside and plus for outside. With M1 = 1.5 and M2 = 0.2, Mm(Inside) = 1.3
            // and Mm(Outside) = 1.7.
            this.Results.AddResult("Mm(Inside)", tableData["M1"] - tableData["M2"]);
            this.Results.AddResult("Mm(Outside)", tableData["M1"] + tableData["M2"]);
            this.Results.AddResult("Mb(Inside)", tableData["M3"] - tableData["M4"]);
            this.Results.AddResult("Mb(Outside)", tableData["M3"] + tableData["M4"]);

            double Mm_i = this.Results.dResults["Mm(Inside)"];
            double Mm_o = this.Results.dResults["Mm(Outside)"];
            // Only inside picks the inside factor; every other location, max included, uses the
            // outside factor and is recorded as Outside.
            if (this.Flaw.FlawLocation == FlawLocation.inside)
            {
                this.Results.AddResult("K Location", "Inside");
                return Mm_i;
            }
            else
            {
                this.Results.AddResult("K Location", "Outside");
                return Mm_o;
            }
        }

        /// <summary>
        /// Reads back the bending factor stored by Mm, so Mm must have run on the current Results
        /// first.
        /// </summary>
        protected override double Mb()
        {
            if (this.Flaw.FlawLocation == FlawLocation.inside)
            {
                return this.Results.dResults["Mb(Inside)"];
            }
            else
            {
                return this.Results.dResults["Mb(Outside)"];
            }
        }
        #endregion

        #region API KI
        /// <summary>
        /// Chooses the API solution from the view model's SIF selection; any other selection adds
        /// no KI results.
        /// </summary>
        private void APIKI(double a)
        {
            if (this.ViewModel.SIF == SIFSolution.API579_C_5_1_1_C156)
                this.API_KI_156();
            else if (this.ViewModel.SIF == SIFSolution.API579_C_5_1_1_C158)
                this.API_KI_158();
        }

        /// <summary>
        /// Interpolates A0 to A6 at B/Ri, with Ri = R − B/2, and evaluates G = (A0 + A1λ + A2λ² +
        /// A3λ³)/(1 + A4λ + A5λ² + A6λ³). The result is stored as G plus the name, so "0(Inside)"
        /// becomes G0(Inside). With λ = 0 the result is A0.
        /// </summary>
        private double G(ITabularDataLookup table, double lambda, string name)
        {
            IDictionary<string, double> dict = new Dictionary<string, double>();
            double B = this.ViewModel.Flaw.B;
            double Ri = this.ViewModel.R - B / 2;
            dict.Add("B/Ri", B / Ri);

            IDictionary<string, double> tableData = table.InterpolateData(dict);
            double[] A = new double[7];
            for (int i = 0; i < 7; i++)
                A[i] = tableData[$"A{i}"];

            double numerator = 0;
            for (int i = 0; i < 4; i++)
            {
                numerator += A[i] * Math.Pow(lambda, i);
            }

            double denominator = 1;
            for (int i = 1; i < 4; i++)
            {
                denominator += A[i + 3] * Math.Pow(lambda, i);
            }

            this.Results.AddResult($"G{name}", numerator / denominator);
            return numerator / denominator;
        }

        /// <summary>
        /// Example: G0 = 1, G1 = 0.3, membrane 100, crack-face pressure 10 and bending 20 give Y =
        /// 110 + 20 · 0.4 = 118.
        /// </summary>
        private double API_YS_156(double g0, double g1, double sm, double pc, double sb)
        {
            // C5.4.3.4
            // Y = (Pm + Pc)G0 + Pb(G0 - (2 * G1))
            return (sm + pc) * g0 + sb * (g0 - (2 * g1));
        }

        private void API_KI_156()
        {
            // All six G functions are evaluated and recorded, but only G0 and G1 enter KI in this
            // solution.
            double lambda = this.APILambda();

            double g6i0 = this.G(this._C6G0, lambda, "0(Inside)");
            double g6i1 = this.G(this._C6G1, lambda, "1(Inside)");
            this.G(this._C6GP, lambda, "P(Inside)");
            double g7o0 = this.G(this._C7G0, lambda, "0(Outside)");
            double g7o1 = this.G(this._C7G1, lambda, "1(Outside)");
            this.G(this._C7GP, lambda, "P(Outside)");

            // The crack-face pressure is added in the primary terms only.
            double yspi = this.API_YS_156(g6i0, g6i1, this.Pm(), this.PrimaryStress.CrackFacePressure(), this.Pb());
            // Secondary membrane and bending are evaluated at the flaw angle Theta.
            double yssi = this.API_YS_156(g6i0, g6i1, this.Qm(this.Flaw.Theta), 0, this.Qb(this.Flaw.Theta));
            double yspo = this.API_YS_156(g7o0, g7o1, this.Pm(), this.PrimaryStress.CrackFacePressure(), this.Pb());
            double ysso = this.API_YS_156(g7o0, g7o1, this.Qm(this.Flaw.Theta), 0, this.Qb(this.Flaw.Theta));

            // KI = (YσP + YσS)√(πa); both sides are stored whichever location is selected.
            double KIi = (yspi + yssi) * Math.Sqrt(Math.PI * this.ViewModel.a);
            double KIo = (yspo + ysso) * Math.Sqrt(Math.PI * this.ViewModel.a);
            this.Results.AddResult("KI(Inside)", KIi);
            this.Results.AddResult("KI(Outside)", KIo);
            this.Results.AddResult("YσP(Inside)", yspi);
            this.Results.AddResult("YσS(Inside)", yssi);
            this.Results.AddResult("YσP(Outside)", yspo);
            this.Results.AddResult("YσS(Outside)", ysso);

            // The location decides which side is copied to the plain KI, YσP and YσS entries.
            if (this.Flaw.FlawLocation == FlawLocation.inside)
            {
                this.Results.AddResult("KI", KIi);
                this.Results.AddResult("YσP", yspi);
                this.Results.AddResult("YσS", yssi);
            }
            else if (this.Flaw.FlawLocation == FlawLocation.outside)
            {
                this.Results.AddResult("KI", KIo);
                this.Results.AddResult("YσP", yspo);
                this.Results.AddResult("YσS", ysso);
            }
            else if (this.Flaw.FlawLocation == FlawLocation.max)
            {
                // Max takes the larger KI, and on a tie the outside Y values are reported. A
                // location other than inside, outside or max writes no plain KI entry.
                this.Results.AddResult("KI", Math.Max(KIi, KIo));
                if (KIi > KIo)
                {
                    this.Results.AddResult("YσP", yspi);
                    this.Results.AddResult("YσS", yssi);
                }
                else
                {
                    this.Results.AddResult("YσP", yspo);
                    this.Results.AddResult("YσS", ysso);
                }
            }
        }

        private double APILambda()
        {
            double lambda = 0;
            double Ri = this.ViewModel.Flaw.R - this.ViewModel.Flaw.B / 2;

            // The 1.818 factor equals the BS 7910 factor for v = 0.3, but this λ uses the inner
            // radius Ri = R − B/2 and does not read the material. With a = 20, R = 110 and B = 10:
            // Ri = 105 and λ = 1.818 · 20/32.40 ≈ 1.12.
            lambda = 1.818 * this.ViewModel.a / Math.Sqrt(Ri * this.ViewModel.Flaw.B);
            this.Results.AddResult("API579 λ", lambda);

            return lambda;
        }

        private void API_KI_158()
        {
            double lambda = this.APILambda();

            // Only the pressure G functions feed KI here; the G0 and G1 calls just record their
            // values.
            this.G(this._C6G0, lambda, "0(Inside)");
            this.G(this._C6G1, lambda, "1(Inside)");
            double g6ip = this.G(this._C6GP, lambda, "P(Inside)");
            this.G(this._C7G0, lambda, "0(Outside)");
            this.G(this._C7G1, lambda, "1(Outside)");
            double g7op = this.G(this._C7GP, lambda, "P(Outside)");

            double B = this.ViewModel.Flaw.B;
            // R is the mid-wall radius. With R = 110 and B = 10, r_m / B = 11.
            double r_m = this.ViewModel.Flaw.R;
            // Y is pressure times r_m/B times GP, with no secondary part, so YσS is recorded as
            // zero. With a pressure of 2, r_m/B = 11 and GP = 1.2, Y = 26.4.
            double yspi = this.PrimaryStress.Pressure() * (r_m / B) * g6ip;
            double yspo = this.PrimaryStress.Pressure() * (r_m / B) * g7op;

            double KIi = yspi * Math.Sqrt(Math.PI * this.ViewModel.a);
            double KIo = yspo * Math.Sqrt(Math.PI * this.ViewModel.a);
            this.Results.AddResult("KI(Inside)", KIi);
            this.Results.AddResult("KI(Outside)", KIo);
            this.Results.AddResult("YσP(Inside)", yspi);
            this.Results.AddResult("YσS(Inside)", 0);
            this.Results.AddResult("YσP(Outside)", yspo);
            this.Results.AddResult("YσS(Outside)", 0);

            if (this.Flaw.FlawLocation == FlawLocation.inside)
            {
                this.Results.AddResult("KI", KIi);
                this.Results.AddResult("YσP", yspi);
                this.Results.AddResult("YσS", 0);
            }
            else if (this.Flaw.FlawLocation == FlawLocation.outside)
            {
                this.Results.AddResult("KI", KIo);
                this.Results.AddResult("YσP", yspo);
                this.Results.AddResult("YσS", 0);
            }
            else if (this.Flaw.FlawLocation == FlawLocation.max)
            {
                // This is the same selection as the C.156 case: max takes the larger KI, ties
                // report the outside side, and other locations add no plain KI.
                this.Results.AddResult("KI", Math.Max(KIi, KIo));
                if (KIi > KIo)
                {
                    this.Results.AddResult("YσP", yspi);
                    this.Results.AddResult("YσS", 0);
                }
                else
                {
                    this.Results.AddResult("YσP", yspo);
                    this.Results.AddResult("YσS", 0);
                }
            }
        }
        #endregion
    }
}
