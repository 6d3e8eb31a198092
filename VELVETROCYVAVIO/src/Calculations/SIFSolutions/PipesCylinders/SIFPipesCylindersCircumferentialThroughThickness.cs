/*
 * Computes stress-intensity inputs for a circumferential through-thickness flaw in a cylinder. The
 * validation step derives the shell parameter ƛ and flags out-of-range or extrapolated cases. Mm
 * interpolates four table coefficients from R/B and ƛ and combines them into membrane and bending
 * factors for the inside or outside surface. Mb then reads the bending factors that Mm stored.
 * Calculate clears Results, runs the checks, stops on any error, computes KI only when the
 * BS7910_2008 flag is set, and raises ResultsReady.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Calculations.Stresses;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    public class SIFPipesCylindersCircumferentialThroughThickness : BaseSIFSolution, ICalculation
    {
        public SIFPipesCylindersCircumferentialThroughThickness(IVMFlaw vflaw)
            : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFPipesCylindersCircumferentialThroughThickness(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        /// <summary>
        /// Interpolation table that Mm queries with the keys "R/B" and "lambda".
        /// </summary>
        readonly SIFTableBS7910_M9 _table = new SIFTableBS7910_M9();

        Common.Logging.ILog _log = Common.Logging.LogManager.GetLogger("SIFPipesCylindersCircumferentialThroughThickness");
        public SIFPipesCylindersCircumferentialThroughThickness()
        {
            SIFLocationStringsForFatigue = new string[] { "YσP(Inside)" };
            // Index 0 selects inside and index 1 selects outside; SwitchSIFLocation indexes this
            // array.
            SIFLocations = new VELVETRO.CYVAVIO.Types.FlawLocation[] { VELVETRO.CYVAVIO.Types.FlawLocation.inside, VELVETRO.CYVAVIO.Types.FlawLocation.outside };
         }

        /// <summary>
        /// Sets the active location and its fatigue label. An index outside the array throws, and
        /// so does any location other than inside or outside.
        /// </summary>
        public override void SwitchSIFLocation(int location)
        {
            SIFLocation = SIFLocations[location];
            switch (SIFLocation)
            {
                case VELVETRO.CYVAVIO.Types.FlawLocation.inside: SIFLocationStringsForFatigue = new string[] { "YσP(Inside)" }; break;
                case VELVETRO.CYVAVIO.Types.FlawLocation.outside: SIFLocationStringsForFatigue = new string[] { "YσP(Outside)" }; break;
                case VELVETRO.CYVAVIO.Types.FlawLocation.max:
                case VELVETRO.CYVAVIO.Types.FlawLocation.surface:
                case VELVETRO.CYVAVIO.Types.FlawLocation.deepest:
                case VELVETRO.CYVAVIO.Types.FlawLocation.other:
                    throw new NotImplementedException("Wrong location tried");
            }

        }

        public void Calculate()
        {
            Results.Clear();

            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            // Warnings do not stop the run. Only an Error-level message returns early, and in that
            // case ResultsReady is not raised.
            if (Results.Errors.Count != 0)
            {
                foreach (var err in Results.Errors)
                {
                    if (err.ErrorLevel == ErrorLevel.Error)
                    {
                        return;
                    }
                }
            }

            // This is a flag test, so combined standards still compute KI. If the flag is absent,
            // nothing is computed, but ResultsReady still fires.
            if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
            {
                KI(ViewModel.a);
            }

            OnResultsReady();
        }

        public VELVETRO.CYVAVIO.Types.ErrorList CheckValues(VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase)
        {
            // The case's geometry and common setup are loaded first, so the checks see that case's
            // data.
            this.Flaw = acase.GeometryData;
            CommonSetup(acase, ViewModel);
            return CheckValues();
        }

        public VELVETRO.CYVAVIO.Types.ErrorList CheckValues()
        {

            VELVETRO.CYVAVIO.Types.ErrorList el = new VELVETRO.CYVAVIO.Types.ErrorList();
            el.AddRange(ViewModel.CheckParameters());

            // The switch matches exact values, so a combination of flags reaches default and
            // throws. NotSet still runs the checks and then adds an error.
            switch (StandardToUseForCalculation)
            {
                case VELVETRO.CYVAVIO.Types.CalculationStandard.NotSet:
                    BS7910Check(el);
                    el.Add(new VELVETRO.CYVAVIO.Types.ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
                    break;
                case VELVETRO.CYVAVIO.Types.CalculationStandard.BS7910_2008: BS7910Check(el); break;
                default: throw new NotImplementedException(string.Format("Default branch entered but not supported : {0}", StandardToUseForCalculation));
            }
            return el;
        }

        public event EventHandler ResultsReady;

        void OnResultsReady()
        {
            if (ResultsReady != null)
            {
                ResultsReady(this, EventArgs.Empty);
            }
        }

        private void BS7910Check(VELVETRO.CYVAVIO.Types.ErrorList errList)
        {

            double Lambda = this.Lambda();

            // Above 15.143 the flaw is rejected, with the message attached to each of a, R, B and
            // v. Between 6.385 and 15.143 only a warning may be raised, depending on the R/B band.
            if (Lambda > 15.143)
            {
                errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("a", "ƛ ≤ 15.143", 0, ErrorLevel.Error));
                errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("R", "ƛ ≤ 15.143", 0, ErrorLevel.Error));
                errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("B", "ƛ ≤ 15.143", 0, ErrorLevel.Error));
                errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("v", "ƛ ≤ 15.143", 0, ErrorLevel.Error));
            }
            else if (Lambda >6.385)
            {
                // For example, R/B = 15 with ƛ = 10 falls in the second band and warns, while R/B
                // = 15 with ƛ = 8 does not. Ratios of exactly 10, 20, 50 or 100, and ratios above
                // 100, match no band and never warn.
                double ribyB = ViewModel.R / ViewModel.Flaw.B;
                bool extrapolated = false;

                // ƛ already exceeds 6.385 here, so any ratio below 10 warns.
                if(ribyB<10 && Lambda>6.385)
                {
                    extrapolated = true;
                }
                else if(ribyB>10 && ribyB<20 && Lambda>9.032)
                {
                    extrapolated = true;
                }
                else if(ribyB>20 && ribyB<50 && Lambda>12.77)
                {
                    extrapolated = true;
                }
                else if(ribyB>50 && ribyB<100 && Lambda>7.139)
                {
                    extrapolated = true;
                }

                if(extrapolated)
                {
                    errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("a", "Table M.6 has been extrapolated upto ƛ ≤ 15.143 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                    errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("R", "Table M.6 has been extrapolated upto ƛ ≤ 15.143 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                    errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("B", "Table M.6 has been extrapolated upto ƛ ≤ 15.143 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                    errList.AddUniqueError(new VELVETRO.CYVAVIO.Types.ErrorMessage("v", "Table M.6 has been extrapolated upto ƛ ≤ 15.143 for some cases of ri/B, please check", 0, ErrorLevel.Warning));
                }
            }
            // Stress checks and the Mk solution's checks run whatever ƛ turned out to be; the Mk
            // checks are skipped when there is no Mk solution.
            CheckStresses(errList);

            if (MkSolution != null)
            {
                errList.AddRange(MkSolution.CheckValues());
            }
        }

        private double Lambda()
        {

            // Poisson's ratio falls back to 0.3 when no base material is set.
            double poisson = BaseMaterial == null ? 0.3d : BaseMaterial.PoissonsRatio;

            // ƛ = (12(1−ν²))^¼ · a/√(R·B). With ν = 0.3 the first factor is ≈1.818, so a = 50, R =
            // 100 and B = 4 give 1.818 × 50/20 ≈ 4.545.
            double lambda = Math.Pow(12 * (1 - Math.Pow(poisson, 2)), 0.25d);
            lambda *= ViewModel.a / Math.Sqrt(ViewModel.R * ViewModel.Flaw.B);
            Results.AddResult("ƛ", lambda);
            return lambda;
        }

        private double Beta()
        {
            // β = √((2R/a)·tan(a/2R)). For example, a/2R = 0.25 gives √(4 × 0.2553) ≈ 1.011. β
            // grows without limit as a/2R nears π/2.
            double beta = Math.Sqrt(2 * Flaw.R / ViewModel.a * Math.Tan(ViewModel.a / (2 * Flaw.R)));
            Results.AddResult("β", beta);
            return beta;
        }

        public override double PmMembrane()
        {
            return Pm() * Beta();
        }

        protected override double Mm()
        {
            double lambda = Lambda();

            var dct = new Dictionary<string, double>();
            // R/B is divided in decimal, so B = 0 throws rather than yielding infinity, and a NaN
            // or out-of-range value throws on conversion.
            decimal B = (decimal)Flaw.B;
            decimal R = (decimal)Flaw.R;

            dct.Add("R/B", (double)(R / B));
            dct.Add("lambda", lambda);

            // The table must return the keys M1 to M4, or the lookups below throw.
            var interpolants = (Dictionary<string, double>)_table.InterpolateData(dct);

            Results.AddResult("M1", interpolants["M1"]);
            Results.AddResult("M2", interpolants["M2"]);
            Results.AddResult("M3", interpolants["M3"]);
            Results.AddResult("M4", interpolants["M4"]);

            // Inside factors are differences and outside factors are sums; for example, M1 = 1.2
            // and M2 = 0.1 give 1.1 inside and 1.3 outside.
            Results.AddResult("Mm(Inside)", interpolants["M1"] - interpolants["M2"]);
            Results.AddResult("Mm(Outside)", interpolants["M1"] + interpolants["M2"]);
            Results.AddResult("Mb(Inside)", interpolants["M3"] - interpolants["M4"]);
            Results.AddResult("Mb(Outside)", interpolants["M3"] + interpolants["M4"]);

            double res = Results.dResults["Mm(Inside)"];
            double res1 = Results.dResults["Mm(Outside)"];

            // The choice depends on the flaw's own location, not SIFLocation. Anything other than
            // inside uses the outside values.
            if (Flaw.FlawLocation == VELVETRO.CYVAVIO.Types.FlawLocation.inside)
            {
                Results.AddResult("K Location", "Inside");
                return res;
            }
            else
            {
                Results.AddResult("K Location", "Outside");
                return res1;
            }
        }

        /// <summary>
        /// Reads the bending factors stored by Mm, so Mm must already have run on the current
        /// Results since its last Clear.
        /// </summary>
        protected override double Mb()
        {
            if (Flaw.FlawLocation == VELVETRO.CYVAVIO.Types.FlawLocation.inside)
            {
                return Results.dResults["Mb(Inside)"];
            }
            else
            {
                return Results.dResults["Mb(Outside)"];
            }
        }
    }
}
