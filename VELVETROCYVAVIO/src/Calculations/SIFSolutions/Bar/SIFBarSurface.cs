/*
 * Computes Mm and Mb for a flaw on the surface of a bar. Each is a shared geometry factor g times
 * correction terms in a/2R and y = πa/(4R), after a check that a/R stays below 1.2. Calculate
 * clears Results and collects errors, stopping without an event if any exist. Otherwise it calls
 * the base KI with the depth and raises ResultsReady. Every factor, including g, is stored in
 * Results.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Bar
{
    /// <summary>
    /// Solution for Flaw on the Surface of a Bar
    /// </summary>
    public class SIFBarSurface : BaseSIFSolution, ICalculation
    {
        readonly ILog _log = LogManager.GetLogger("SIFBarSurface");

        public SIFBarSurface(IVMFlaw vflaw)
        : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFBarSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
        : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFBarSurface()
        {
            SIFLocationStringsForFatigue = new[] { "YσP" };
        }

        /// <summary>
        /// Performs the calculation.
        /// </summary>
        public void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            if (Results.Errors.Count > 0)
            {
                return;
            }

            if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
            {
                KI(ViewModel.a); // final Primary SIF
            }

            OnResultsReady();
        }

        #region Validation
        public ErrorList CheckValues(AssessmentCase acase)
        {
            Flaw = acase.GeometryData;
            CommonSetup(acase, ViewModel);
            return CheckValues();
        }

        public ErrorList CheckValues()
        {
            var errors = new ErrorList();

            errors.AddRange(ViewModel.CheckParameters());

            switch (StandardToUseForCalculation)
            {
                case CalculationStandard.BS7910_2008:
                    BS7910Check(errors);
                    break;
                case CalculationStandard.NotSet:
                    BS7910Check(errors);
                    errors.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
                    break;
                default:
                    throw new NotSupportedException(string.Format("Default branch entered but not supported : {0}", StandardToUseForCalculation));
            }

            return errors;
        }
        #endregion Validation

        #region Events
        public event EventHandler ResultsReady;

        private void OnResultsReady()
        {
            if (ResultsReady != null)
            {
                ResultsReady(this, EventArgs.Empty);
            }
        }
        #endregion Events

        #region SolutionSpecificFunctions

        private void BS7910Check(ErrorList errList)
        {
            // The test a/R ≥ 1.2 is the same limit as the a/2r < 0.6 in the message; a = 25 with R
            // = 20 gives 1.25 and fails.
            if (ViewModel.a / ViewModel.Flaw.R >= 1.2)
            {
                errList.AddUniqueError(new ErrorMessage("a", "a/2r < 0.6", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", "a/2r < 0.6", 0, ErrorLevel.Error));   
            }
            CheckStresses(errList);
            if (MkSolution != null)
            {
                errList.AddRange(MkSolution.CheckValues());
            }
        }

        protected override double Mm()
        {
            var a = ViewModel.a;
            var R = ViewModel.Flaw.R;
            // y is (π/2)·a/2R; a = 10 and R = 20 give y = π/8 ≈ 0.393.
            var y = (Math.PI) * ViewModel.a / (4 * ViewModel.Flaw.R);
            var a_R = a / (2 * R);
            var g = this.g();
            // For a = 10 and R = 20: g ≈ 0.651, a/2R = 0.25 and (1 - sin y)^3 ≈ 0.235, so Mm ≈
            // 0.651 × (0.752 + 0.505 + 0.087) ≈ 0.875.
            var Mm = g * (0.752 + 2.02 * (a_R) + 0.37 * Math.Pow((1 - Math.Sin(y)), 3));
            Results.AddResult("Mm", Mm);
            return Mm;

        }

        protected override double Mb()
        {
            var y = (Math.PI) * ViewModel.a / (4 * ViewModel.Flaw.R);
            // g is computed again here, so each Mm and Mb pair records g in Results twice.
            var g = this.g();
            // With the same example, (1 - sin y)^4 ≈ 0.145, so Mb ≈ 0.651 × (0.923 + 0.029) ≈
            // 0.620.
            var Mb = g * (0.923 + 0.199 * Math.Pow((1 - Math.Sin(y)), 4));
            Results.AddResult("Mb", Mb);
            return Mb;
        }

        /// <summary>
        /// geometry factor
        /// </summary>
        private double g()
        {
            var g = 0.0;
            //M14
            var a = ViewModel.a;
            var R = ViewModel.Flaw.R;
            // The a/R < 1.2 check keeps y below about 0.94 rad, so Cos(y) and Tan(y) stay
            // positive. At a = 0, y is 0 and Tan(y)/y is 0/0, which is NaN in double arithmetic.
            var y = (Math.PI*a)/(4.0*R);
            // For a = 10 and R = 20 this gives g ≈ 0.651.
            g = 0.5856901905781748 * Math.Sqrt(Math.Tan(y)/y)/Math.Cos(y);
            Results.AddResult("g", g);
            return g;
        }
        #endregion
    }
}
