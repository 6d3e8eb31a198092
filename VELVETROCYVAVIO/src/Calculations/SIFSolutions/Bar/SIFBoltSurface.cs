/*
 * Computes Mm and Mb for a flaw on the surface of a bolt at two points, the deepest point and the
 * surface point, and returns the one selected by the flaw's location. Mm first fills Results with
 * twelve coefficients, each linear in a/c, then evaluates quadratics in a/2R from them. Mb reads
 * those same stored coefficients, so it relies on Mm having run since Results was cleared.
 * Validation limits a/2R to [0.14, 0.5] and a/c to [0.2, 1]. Calculate calls the base KI with the
 * depth and raises ResultsReady only when no errors remain.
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
    /// Solution for Flaw on the Surface of a Bolt
    /// </summary>
    public class SIFBoltSurface : BaseSIFSolution, ICalculation
    {
        readonly ILog _log = LogManager.GetLogger("SIFBoltSurface");

        public SIFBoltSurface(IVMFlaw vflaw)
        : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFBoltSurface(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
        : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFBoltSurface()
        {
            // Two fatigue labels, one for the deepest point and one for the surface point.
            SIFLocationStringsForFatigue = new[] { "YσP(Deepest)", "YσP(Surface)" };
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
                    errors.Add(new ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1,
                                                ErrorLevel.Error));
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

        #region GetLowerBoundaryHeight
        /// <summary>
        /// Never returns less than 0.2c, matching the a/c ≥ 0.2 lower bound of BS7910Check.
        /// </summary>
        public override double GetLowerBoundHeight(double currentVal)
        {
            return Math.Max(currentVal, ViewModel.Flaw.c * 0.2);
        }
        #endregion

        #region SolutionSpecificFunctions

        private void BS7910Check(ErrorList errList)
        {
            var a_2r = ViewModel.a/(2*ViewModel.Flaw.R);
            var ac = ViewModel.a/ViewModel.Flaw.c;
            // Both ranges are inclusive: a = 12 and R = 20 give a/2R = 0.3 and pass, while a/2R =
            // 0.13 fails.
            if (a_2r < 0.14 || a_2r > 0.5)
            {
                errList.AddUniqueError(new ErrorMessage("a", "0.14 ≤ a/2r ≤ 0.5", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("R", "0.14 ≤ a/2r ≤ 0.5", 0, ErrorLevel.Error));
            }
            // a = 12 and c = 20 give a/c = 0.6, which passes.
            if (ac < 0.20 || ac > 1.00)
            {
                errList.AddUniqueError(new ErrorMessage("a", "0.2 ≤ a/c ≤ 1", 0, ErrorLevel.Error));
                errList.AddUniqueError(new ErrorMessage("c", "0.2 ≤ a/c ≤ 1", 0, ErrorLevel.Error));
            }
            CheckStresses(errList);
            if (MkSolution != null)
            {
                errList.AddRange(MkSolution.CheckValues());
            }
        }

        protected override double Mm()
        {
            var aoc = ViewModel.a/ViewModel.Flaw.c;
            // This call must come before the lookups below, which read the coefficients it stores.
            lambda(aoc);
            var a_2r = ViewModel.a/(2*ViewModel.Flaw.R);
                
            // For a/c = 0.6 and a/2R = 0.3, the deepest-point coefficients are 0.873, -0.575 and
            // 4.447, so Mm(Deepest) ≈ 0.873 - 0.173 + 0.400 ≈ 1.101.
            var Mm_td = Results.dResults["Mm ƛ[0] Deepest"] + Results.dResults["Mm ƛ[1] Deepest"]*a_2r +
                        Results.dResults["Mm ƛ[2] Deepest"]*Math.Pow(a_2r, 2);
            // With the same inputs at the surface point the coefficients are 0.963, -0.510 and
            // 1.608, so Mm(Surface) ≈ 0.963 - 0.153 + 0.145 ≈ 0.955.
            var Mm_tcap = Results.dResults["Mm ƛ[0] Surface"] + Results.dResults["Mm ƛ[1] Surface"]*a_2r +
                          Results.dResults["Mm ƛ[2] Surface"]*Math.Pow(a_2r, 2);
            Results.AddResult("Mm(Surface)", Mm_tcap);
            Results.AddResult("Mm(Deepest)", Mm_td);

            // Only FlawLocation.surface selects the surface value; every other location returns
            // the deepest-point value.
            return (Flaw.FlawLocation == FlawLocation.surface ? Mm_tcap : Mm_td);

        }

        protected override double Mb()
        {
            
            // There is no lambda call here: the Mb coefficients come from Results, as stored by
            // the last Mm call.
            var a_2r = ViewModel.a/(2*ViewModel.Flaw.R);
            // For a/c = 0.6 and a/2R = 0.3: Mb(Deepest) ≈ 0.676 - 0.102 + 0.113 ≈ 0.686 and
            // Mb(Surface) ≈ 0.598 - 0.064 + 0.172 ≈ 0.706.
            var Mb_td = Results.dResults["Mb ƛ[0] Deepest"] + Results.dResults["Mb ƛ[1] Deepest"]*a_2r +
                        Results.dResults["Mb ƛ[2] Deepest"]*Math.Pow(a_2r, 2);
            var Mb_tcap = Results.dResults["Mb ƛ[0] Surface"] + Results.dResults["Mb ƛ[1] Surface"]*a_2r +
                          Results.dResults["Mb ƛ[2] Surface"]*Math.Pow(a_2r, 2);
            Results.AddResult("Mb(Surface)", Mb_tcap);
            Results.AddResult("Mb(Deepest)", Mb_td);

            return (Flaw.FlawLocation == FlawLocation.surface ? Mb_tcap : Mb_td);
        }

        /// <summary>
        /// Stores twelve coefficients under keys that name the factor, the power of a/2R the
        /// coefficient multiplies, and the point. At a/c = 0.6 the first becomes 1.0155 - 0.2375 ×
        /// 0.6 = 0.873.
        /// </summary>
        private void lambda(double aoc)
        {
            Results.AddResult("Mm ƛ[0] Deepest", 1.0155 - 0.23750*aoc);
            Results.AddResult("Mm ƛ[1] Deepest", -0.58400 + 0.015000*aoc);
            Results.AddResult("Mm ƛ[2] Deepest", 6.45575 - 3.34875*aoc);

            Results.AddResult("Mm ƛ[0] Surface", 0.46950 + 0.82250*aoc);
            Results.AddResult("Mm ƛ[1] Surface", 0.37775 - 1.47875*aoc);
            Results.AddResult("Mm ƛ[2] Surface", -0.16025 + 2.94625*aoc);

            Results.AddResult("Mb ƛ[0] Deepest", 0.89375 - 0.36375*aoc);
            Results.AddResult("Mb ƛ[1] Deepest", -0.55925 + 0.36625*aoc);
            Results.AddResult("Mb ƛ[2] Deepest", 2.37900 - 1.88000*aoc);

            Results.AddResult("Mb ƛ[0] Surface", 0.65350 - 0.09250*aoc);
            Results.AddResult("Mb ƛ[1] Surface", -1.14875 + 1.55875*aoc);
            Results.AddResult("Mb ƛ[2] Surface", 3.02800 - 1.85500*aoc);
        }
        #endregion
    }
}
