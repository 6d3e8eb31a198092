/*
 * Works out the membrane magnification factor Mm for a semi-elliptical surface flaw in a round
 * bar. It uses four fitted polynomials in a/c and a/D, each divided by the same phi. It records
 * the membrane and bending factors at the deepest and surface points, then returns the membrane
 * factor for the flaw's location.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.TabularData;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Bar
{
    /// <summary>
    /// Keeps the base checks, phi and Mb, but Mm uses separately fitted polynomials for each
    /// factor.
    /// </summary>
    [Serializable]
    public class SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489_1 : SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489
    {
        ILog _log = LogManager.GetLogger("SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489_1");
        #region Constructors

        /// <summary>
        /// Runs the base parameterless constructor implicitly, which sets the fatigue location
        /// strings.
        /// </summary>
        public SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489_1(IVMFlaw vflaw)
        {
            this.ViewModel = vflaw;
            this.Flaw = vflaw.Flaw;
        }

        public SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489_1(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : base(vflaw, _ps, _ss)
        {

        }

        /// <summary>
        /// Leaves ViewModel and Flaw unassigned, but Mm reads both, so they must be set before it
        /// runs.
        /// </summary>
        public SIFRajuNewmanRoundBarSemiEllipticalSurfaceFractureMechanics17FEAExtended_32489_1()
        {
        }
        #endregion

        protected override double Mm()
        {

            // ViewModel.a is the flaw height after any partial safety factor, while c and R come
            // unfactored from the flaw data; converting a NaN or infinite double to decimal throws
            // OverflowException.
            decimal a = (decimal)ViewModel.a;
            decimal c = (decimal)ViewModel.Flaw.c;
            decimal R = (decimal)ViewModel.Flaw.R;
            
            double aoc = (double)(a / c);
            // 2R is the bar diameter, so R = 85.5 and a = 10 give a/D = 10/171 ≈ 0.058; a zero c
            // or R makes the decimal division throw DivideByZeroException rather than give
            // infinity.
            double aoD = (double)(a / (2.0M * R));
            // One phi value divides all four factors. It comes from the cache when one is present.
            double phiValue =  phi();
            // Each factor is a quadratic in a/D whose coefficients depend on a/c; at a/c = 1 this
            // one reduces to (7.102 (a/D)^2 + 0.205 a/D + 1.032) / phi.
            Results.AddResult("Mm(Deepest)", (((60.875 * Math.Pow(aoc, 2.0)) - (120.77 * aoc) + 66.997) * Math.Pow(aoD, 2.0) + ((-0.4375 * Math.Pow(aoc, 2.0)) + (0.4125 * aoc) + 0.23) * aoD + (-0.0635 * aoc) + 1.0955) / phiValue);
            // At a/c = 1 the cubic term drops out, leaving 10.8 as the coefficient of (a/D)^2.
            Results.AddResult("Mm(Surface)", (((45.0 * Math.Pow((aoc - 1.0), 3.0)) + 10.8) * Math.Pow(aoD, 2.0) + ((-7.5212 * Math.Pow(aoc, 2.0)) + (15.667 * aoc) - 8.5556) * aoD + 0.495 * aoc + 0.6988) / phiValue);
            // The bending factors are stored for display only; Mm never returns them.
            Results.AddResult("Mb(Deepest)", (((-48.0 * Math.Pow((aoc - 1.0), 3.0)) + 2.19) * Math.Pow(aoD, 2.0) + ((-3.5925) * Math.Pow(aoc, 2.0) + (6.03 * aoc) - 3.9437) * aoD + (0.0725 * Math.Pow(aoc, 2.0) - 0.195 * aoc + 1.1523)) / phiValue);
            Results.AddResult("Mb(Surface)", (((99.399 * Math.Pow(aoc, 2.0)) - (162.08 * aoc) + 70.436) * Math.Pow(aoD, 2.0) + ((-34.157 * Math.Pow(aoc, 2.0)) + (60.876 * aoc) - 27.394) * aoD + (0.5685 * aoc + 0.625)) / phiValue);


            double depth = Results.dResults["Mm(Deepest)"];
            double surface = Results.dResults["Mm(Surface)"];

            // Any location other than surface returns the deepest-point factor.
            if (this.Flaw.FlawLocation == FlawLocation.surface)
            {
                Results.AddResult("K Location", "Surface");
                return surface;
            }
            else
            {
                Results.AddResult("K Location", "Deepest");
                return depth;
            }
        }
    }
}
