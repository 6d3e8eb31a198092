/*
 * Computes the stress intensity solution for an axial long surface crack on the inside of a
 * closed-ended pipe or cylinder under BS 7910:2008. Calculate clears Results and collects errors
 * from CheckValues and CheckStresses. Only with no errors does it call KI with the flaw depth and
 * raise ResultsReady. Mm interpolates the M6 table by B/ri and a/B and stores a single Mm and Mb
 * pair. Mb reads the stored value, so Mm has to run first. WeightFunction delegates to the shared
 * Q19 integration.
 */
using System.Collections.Generic;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    /// <summary>
    ///     Axial internal long surface crack in a pipe or cylinder (closed ends)
    /// </summary>
    public class SIFPipesCylindersAxialInternalLongSurface : BaseSIFSolution, ICalculation
    {
        private readonly SIFTableBS7910_M6 _table = new SIFTableBS7910_M6();
        private readonly ILog _log = LogManager.GetLogger("SIFPipesCylindersAxialInternalLongSurface");

        public SIFPipesCylindersAxialInternalLongSurface(IVMFlaw vflaw) : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFPipesCylindersAxialInternalLongSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFPipesCylindersAxialInternalLongSurface()
        {
            SIFLocationStringsForFatigue = new[] {"YσP"};
        }

        #region ICalculation Members

        /// <summary>
        /// Any error, including the one added when no standard is set, returns before KI and before
        /// ResultsReady, so a listener hears only of complete results.
        /// </summary>
        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            if (Results.Errors.Count != 0) return;
            // Reached only with exactly BS7910_2008, since CheckValues throws for other nonzero
            // values and flags zero as an error.
            if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
                KI(ViewModel.a);

            OnResultsReady();
        }

        public ErrorList CheckValues(DataModel.AssessmentCases.AssessmentCase acase)
        {
            Flaw = acase.GeometryData;
            CommonSetup(acase, ViewModel);
            return CheckValues();
        }

        /// <summary>
        /// A zero standard still runs the geometry checks, so every input problem is reported
        /// together with the missing-standard error.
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
                    throw new System.NotImplementedException($"Default branch entered but not supported : {StandardToUseForCalculation}");
            }

            return errList;
        }

        public event System.EventHandler ResultsReady;

        #endregion

        private void OnResultsReady()
        {
            ResultsReady?.Invoke(this, System.EventArgs.Empty);
        }

        private void BS7910Check(ErrorList errList)
        {


            if (ViewModel.a > 0.8*ViewModel.Flaw.B)
            {
                var msg = $@"0 ≤ a/B ≤ 0.8  (a/B = {ViewModel.a / ViewModel.Flaw.B})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
            }

            // rX is B/ri with ri = R - B/2. Example: R = 100, B = 20 gives ri = 90 and rX ≈ 0.222,
            // accepted; B = 30 gives ri = 85 and rX ≈ 0.353, so both B and R are flagged.
            var rX = ViewModel.Flaw.B/(ViewModel.R - ViewModel.Flaw.B/2);
            if (rX > 0.25 || rX < 0.10)
            {
                var msg = $@"0.1 ≤ B/ri ≤ 0.25 (B/Ri = {rX})";
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));
            }

            CheckStresses(errList);
            if (MkSolution != null)
                errList.AddRange(MkSolution.CheckValues());
        }

        /// <summary>
        /// Looks up table M6 with the same B/ri and a/B ratios that BS7910Check bounded. The
        /// interpolated Mm is both stored and returned, and Mb is stored for the later Mb call.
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

        /// <summary>
        /// Returns the Mb that Mm stored; if Results was cleared with no Mm call since, the key is
        /// absent.
        /// </summary>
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
