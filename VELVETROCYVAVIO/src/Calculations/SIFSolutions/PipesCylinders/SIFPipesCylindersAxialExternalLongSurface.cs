/*
 * Computes the stress intensity solution for an axial long surface crack on the outside of a
 * closed-ended pipe or cylinder under BS 7910:2008. Calculate clears Results and gathers errors
 * from CheckValues and CheckStresses. Only when there are none does it call KI with the flaw depth
 * and raise ResultsReady. Mm interpolates the M8 table by B/ri and a/B. It stores the Outside
 * factors in Results, and also the Inside factors for any flaw not on the outside. Mb reads back
 * the matching stored entry, so Mm must run first after Results is cleared.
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
    ///     Axial external long surface crack in a pipe or cylinder (closed ends)
    /// </summary>
    public class SIFPipesCylindersAxialExternalLongSurface : BaseSIFSolution, ICalculation
    {
        /// <summary>
        /// Read only by Mm, which looks it up with the keys "B/Ri" and "a/B".
        /// </summary>
        private readonly SIFTableBS7910_M8 _table = new SIFTableBS7910_M8();
        private readonly ILog _log = LogManager.GetLogger("SIFPipesCylindersAxialExternalLongSurface");

        /// <summary>
        /// Chains to the parameterless constructor first, so the fatigue location names are set
        /// before the view model and its Flaw are attached.
        /// </summary>
        public SIFPipesCylindersAxialExternalLongSurface(IVMFlaw vflaw) : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFPipesCylindersAxialExternalLongSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFPipesCylindersAxialExternalLongSurface()
        {
            SIFLocationStringsForFatigue = new[] {"YσP(Outside)"};
        }

        #region ICalculation Members

        /// <summary>
        /// Results is cleared first so no value or error from an earlier run survives. Any error
        /// stops the method before KI runs and before ResultsReady is raised, including the error
        /// added when no standard is set, so listeners are only notified of a full calculation.
        /// </summary>
        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            if (Results.Errors.Count != 0) return;
            // A bit test, but reaching it implies exactly BS7910_2008: CheckValues throws for any
            // other nonzero value, and zero leaves an error that returned above.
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
        /// Collects the view model's own parameter errors, then the standard-specific limits. A
        /// zero standard still runs the BS 7910 checks, so every geometry problem is reported along
        /// with the missing-standard error; any other value throws NotImplementedException.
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
            var R = (decimal) ViewModel.R;
            var ri = R - B/2;

            // Compared as a > 0.8·B, so the test itself does no division; both a and B carry the
            // same message so the error attaches to each parameter.
            if (a > 0.8M*B)
            {
                var msg = $@"0 ≤ a/B ≤ 0.8  (a/B = {ViewModel.a / ViewModel.Flaw.B})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
            }

            // The order matters: B ≤ 0 and ri ≤ 0 are ruled out before B/ri is evaluated in the
            // range message, so that decimal division never meets a zero divisor. Example: R =
            // 100, B = 20 gives ri = 90 and B/ri ≈ 0.222, inside 0.001 to 0.33.
            if (B <= 0)
                errList.AddUniqueError(new ErrorMessage("B", "B ≤ 0", 0, ErrorLevel.Error));
            else if (ri <= 0)
                errList.AddUniqueError(new ErrorMessage("R", "ri ≤ 0", 0, ErrorLevel.Error));
            else if (B > 0.33M*ri || B < 0.001M*ri)
            {
                var msg = $@"0.001 ≤ B/ri ≤ 0.33 (B/Ri = {B / ri})";
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", msg, 0, ErrorLevel.Error));
            }

            CheckStresses(errList);
            if (MkSolution != null)
                errList.AddRange(MkSolution.CheckValues());
        }

        /// <summary>
        /// The ratios are taken in decimal, so a zero B or ri would throw here rather than give
        /// infinity; on the Calculate path KI runs only after BS7910Check has rejected those
        /// inputs.
        /// </summary>
        protected override double Mm()
        {
            var a = (decimal) ViewModel.a;
            var B = (decimal) ViewModel.Flaw.B;
            var ri = (decimal) ViewModel.R - B/2;

            var indices = new Dictionary<string, double>
            {
                {"B/Ri", (double) (B/ri)},
                {"a/B", (double) (a/B)}
            };
            var vResults = (Dictionary<string, double>) _table.InterpolateData(indices);
            Results.AddResult("Mm(Outside)", vResults["Mm(Outside)"]);
            Results.AddResult("Mb(Outside)", vResults["Mb(Outside)"]);

            var outsideMm = Results.dResults["Mm(Outside)"];

            // Inside factors are stored for every location except outside but returned only for
            // inside; any other location falls through to the Outside value. Example: an inside
            // flaw stores both sets, records K Location Inside and returns Mm(Inside).
            if (Flaw.FlawLocation != FlawLocation.outside)
            {
                Results.AddResult("Mm(Inside)", vResults["Mm(Inside)"]);
                Results.AddResult("Mb(Inside)", vResults["Mb(Inside)"]);
                var insideMm = Results.dResults["Mm(Inside)"];
                if (Flaw.FlawLocation == FlawLocation.inside)
                {
                    Results.AddResult("K Location", "Inside");
                    return insideMm;
                }
            }
            Results.AddResult("K Location", "Outside");
            return outsideMm;
        }

        /// <summary>
        /// Chooses Inside only for an inside flaw, the same rule Mm uses, so Mm and Mb come from
        /// the same point; on freshly cleared Results with no Mm call the key is absent.
        /// </summary>
        protected override double Mb()
        {
            if (Flaw.FlawLocation == FlawLocation.inside)
                return Results.dResults["Mb(Inside)"];
            return Results.dResults["Mb(Outside)"];
        }

        /// <summary>
        /// Delegates to the shared Q19 weight-function integration, which also stores YσSW in
        /// Results.
        /// </summary>
        public override double WeightFunction(double[] polynomial)
        {
            return WeightFunctions.WeightFunctions.WeightFunctionQ19(polynomial, ViewModel, Results);
        }
    }
}
