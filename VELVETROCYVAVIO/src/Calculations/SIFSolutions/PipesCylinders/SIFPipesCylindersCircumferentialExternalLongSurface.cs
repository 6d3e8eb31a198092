/*
 * Computes the stress intensity solution for a circumferential long surface crack on the outside
 * of a pipe or cylinder under BS 7910:2008, using a closed-form factor instead of a table.
 * Calculate clears Results and collects errors from CheckValues and CheckStresses. Only with none
 * does it call KI with the flaw depth and raise ResultsReady. Mm evaluates the factor from R, B
 * and a and records it as both Mm and Mb. Mb reads it back, so Mm must run first.
 */
using System;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.PipesCylinders
{
    /// <summary>
    ///     Circumferential external long surface crack in a pipe or cylinder
    /// </summary>
    public class SIFPipesCylindersCircumferentialExternalLongSurface : BaseSIFSolution, ICalculation
    {
        private ILog _log = LogManager.GetLogger("SIFPipesCylindersCircumferentialExternalLongSurface");

        public SIFPipesCylindersCircumferentialExternalLongSurface(IVMFlaw vflaw) : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFPipesCylindersCircumferentialExternalLongSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss) : this(vflaw)
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFPipesCylindersCircumferentialExternalLongSurface()
        {
            SIFLocationStringsForFatigue = new[] {"YσP"};
        }

        #region ICalculation Members

        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            if (Results.Errors.Count != 0) return;
            // True only for exactly BS7910_2008 here, because CheckValues throws for any other
            // nonzero value and a zero value leaves an error that returns above.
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

        /// <summary>
        /// Only the a/B ≤ 0.8 limit is bounded here; no B/ri range is checked, and the division
        /// runs in double.
        /// </summary>
        private void BS7910Check(ErrorList errList)
        {


            if (ViewModel.a/ViewModel.Flaw.B > 0.8)
            {
                var msg = $@"0 ≤ a/B ≤ 0.8  (a/B = {ViewModel.a / ViewModel.Flaw.B})";
                errList.AddUniqueError(new ErrorMessage("a", msg, 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("B", msg, 0, ErrorLevel.Error));
            }

            CheckStresses(errList);
            if (MkSolution != null)
                errList.AddRange(MkSolution.CheckValues());
        }

        protected override double Mm()
        {
            // λ is (R - B/2)/(R + B/2) and μ is a/B. The product a1 = (1 - λ)·μ feeds both the
            // leading ratio and the power -0.5 correction. Example: R = 100, B = 20 and a = 5 give
            // λ ≈ 0.818, μ = 0.25 and a1 ≈ 0.0455. The leading ratio is then ≈ 1.368 and the
            // correction ≈ 0.877, so M ≈ 1.20.
            var λ = (ViewModel.Flaw.R - ViewModel.Flaw.B/2)/(ViewModel.Flaw.R + ViewModel.Flaw.B/2);
            var μ = ViewModel.a/ViewModel.Flaw.B;
            var a1 = (1 - λ)*μ;
            var M = (1 - Math.Pow(λ, 2))/(Math.Pow((1 - a1), 2) - Math.Pow(λ, 2));
            M *= Math.Pow(0.8 + (a1/(1 - a1))*(4 + 1.08*λ/((1 - λ)*(1 - μ))), -0.5);

            // λ and μ are stored alongside the factor, and the same value is stored as both Mm and
            // Mb, so membrane and bending share one factor.
            Results.AddResult("λ", λ);
            Results.AddResult("μ", μ);
            Results.AddResult("Mm", M);
            Results.AddResult("Mb", M);

            return M;
        }

        /// <summary>
        /// Returns the value Mm stored under Mb, which is identical to Mm.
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
