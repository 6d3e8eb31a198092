/*
 * Computes the stress intensity solution for a circumferential long surface crack on the inside of
 * a pipe or cylinder under BS 7910:2008. Calculate clears Results and collects errors from
 * CheckValues and CheckStresses. Only with none does it call KI with the flaw depth and raise
 * ResultsReady. BS7910Check bounds a/B and B/ri in decimal arithmetic. Mm interpolates the M11
 * table by those same ratios and stores one Mm and Mb pair, which Mb reads back, so Mm must run
 * first. WeightFunction hands off to the shared Q19 integration.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    /// <summary>
    ///     Circumferential internal long surface crack in a pipe or cylinder
    /// </summary>
    public class SIFPipesCylindersCircumferentialInternalLongSurface : BaseSIFSolution, ICalculation
    {
        private readonly SIFTableBS7910_M11 _table = new SIFTableBS7910_M11();
        private ILog _log = LogManager.GetLogger("SIFPipesCylindersAxialInternalLongSurface");

        public SIFPipesCylindersCircumferentialInternalLongSurface(IVMFlaw vflaw) : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFPipesCylindersCircumferentialInternalLongSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFPipesCylindersCircumferentialInternalLongSurface()
        {
            SIFLocationStringsForFatigue = new[] {"YσP"};
        }

        #region ICalculation Members

        /// <summary>
        /// Results is emptied first so no error or value from an earlier run survives; any error
        /// then returns before KI and before ResultsReady.
        /// </summary>
        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            if (Results.Errors.Count != 0) return;
            // Reached only with exactly BS7910_2008: CheckValues throws for other nonzero values
            // and flags zero as an error.
            if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
                KI(ViewModel.a);

            OnResultsReady();
        }

        public ErrorList CheckValues(AssessmentCase acase)
        {
            Flaw = acase.GeometryData;
            CommonSetup(acase, ViewModel);
            return CheckValues();
        }

        /// <summary>
        /// A zero standard still runs the BS 7910 checks, so geometry problems are reported along
        /// with the missing-standard error.
        /// </summary>
        public ErrorList CheckValues()
        {
            var errList = new ErrorList();

            errList.AddRange(ViewModel.CheckParameters());

            switch (StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    BS7910Check(errList);
                    break;
                case 0:
                    BS7910Check(errList);
                    errList.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified",
                        1, ErrorLevel.Error));
                    break;
                default:
                    throw new NotImplementedException($"Default branch entered but not supported : {StandardToUseForCalculation}");
            }

            return errList;
        }

        public event EventHandler ResultsReady;

        #endregion

        private void OnResultsReady()
        {
            ResultsReady?.Invoke(this, EventArgs.Empty);
        }

        private void BS7910Check(ErrorList errList)
        {
            var a = (decimal) ViewModel.a;
            var B = (decimal) ViewModel.Flaw.B;
            var ri = (decimal) ViewModel.Flaw.R - B/2;

            // Compared as a > 0.8·B, so the test itself has no division.
            if (a > 0.8M*B)
            {
                var msg = $@"0 ≤ a/B ≤ 0.8  (a/B = {ViewModel.a / ViewModel.Flaw.B})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
            }

            // The order matters: B ≤ 0 and ri ≤ 0 are ruled out before B/ri is evaluated in the
            // range message, so that decimal division cannot hit a zero divisor. Example: R = 100,
            // B = 15 gives ri = 92.5 and B/ri ≈ 0.162, accepted. B = 25 gives ri = 87.5 and B/ri ≈
            // 0.286, above 0.2, so both B and R are flagged.
            if (B <= 0)
                errList.AddUniqueError(new ErrorMessage("B", "B ≤ 0", 0, ErrorLevel.Error));
            else if (ri <= 0)
                errList.AddUniqueError(new ErrorMessage("R", "ri ≤ 0", 0, ErrorLevel.Error));
            else if (B > 0.20M*ri || B < 0.10M*ri)
            {
                var msg = $@"0.1 ≤ B/ri ≤ 0.2 (B/ri = {B / ri})";
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));
            }

            CheckStresses(errList);
            if (MkSolution != null)
                errList.AddRange(MkSolution.CheckValues());
        }

        /// <summary>
        /// Looks up table M11 with the same B/ri and a/B ratios that BS7910Check bounded. The
        /// interpolated Mm is stored and returned, and Mb is stored for the Mb call.
        /// </summary>
        protected override double Mm()
        {
            var a = (decimal) ViewModel.a;
            var B = (decimal) ViewModel.Flaw.B;
            var ri = (decimal) ViewModel.Flaw.R - B/2;

            var indices = new Dictionary<string, double>
            {
                {"B/Ri", (double) (B/ri)},
                {"a/B", (double) (a/B)}
            };
            var vResults = (Dictionary<string, double>) _table.InterpolateData(indices);
            Results.AddResult("Mm", vResults["Mm"]);
            Results.AddResult("Mb", vResults["Mb"]);
            return vResults["Mm"];
        }

        protected override double Mb()
        {
            return Results.dResults["Mb"];
        }

        public override double WeightFunction(double[] polynomial)
        {
            return WeightFunctions.WeightFunctions.WeightFunctionQ19(polynomial, ViewModel, Results);
        }
    }
}
