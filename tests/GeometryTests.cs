/*
 * Builds assessment cases in code, runs them through the program's factories and calculators, and
 * compares the results with closed-form values worked out by hand. The misalignment tests drive
 * MisalignmentCalculator directly on a container. The Mk tests build a weld-toe flat plate case
 * and calculate Mk from its view model. The fracture tests go through Case and Calculated, which
 * check the inputs and then run the limit load, SIF and FAD in turn. Each test reads values from
 * Results.dResults by their string keys.
 */
using System;
using VELVETRO.CYVAVIO.Calculations.FADs;
using VELVETRO.CYVAVIO.Calculations.LimitLoadSolution;
using VELVETRO.CYVAVIO.Calculations.Mk;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.FactoryBuilder.FAD;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.FactoryBuilder.Mk;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using Xunit;

namespace CYVAVIO.Tests
{
    public class GeometryTests
    {
        [Fact]
        public void VesselMisalignmentSumsSeamWeldAndOvality()
        {
            var container = new MisalignmentContainer { MisalignmentGeometry = MisalignmentGeometryType.Vessels };
            container.TurnMisalignmentCaseOn(MisalignmentType.Vessel_SeamWelds);
            MisalignmentData seam = container.Misalignment[MisalignmentType.Vessel_SeamWelds];
            // With B1 = B2 the thickness-ratio term is 1 / (1 + 1) = 1/2, so the seam factor is 6
            // / 9.1 / 2 ≈ 0.330.
            seam.e = 1; seam.B1 = 10; seam.B2 = 10; seam.PoissionsRatio = 0.3;
            container.TurnMisalignmentCaseOn(MisalignmentType.Vessel_Ovality);
            MisalignmentData oval = container.Misalignment[MisalignmentType.Vessel_Ovality];
            // Ovality gives 1.5 × (1002 − 998) / 10 = 0.6.
            oval.DMax = 1002; oval.DMin = 998; oval.B = 10; oval.E = 200000; oval.PoissionsRatio = 0.3;
            // A flat-plate case left on does not count for a vessel.
            container.TurnMisalignmentCaseOn(MisalignmentType.FlatPlate_SameThickness);

            new MisalignmentCalculator(container).Calculate();

            // Seam: 6e / (B1 (1 - nu^2)) x 1 / (1 + (B2/B1)^0.6); ovality: 1.5 (Dmax - Dmin) cos 0 / B.
            Assert.Equal(6.0 / (10 * 0.91) / 2, seam.Result, 12);
            Assert.Equal(0.6, oval.Result, 12);
            // The overall factor is the sum of the two vessel cases, ≈ 0.930, with the flat-plate
            // case left out.
            Assert.Equal(6.0 / (10 * 0.91) / 2 + 0.6, container.OverallMisalignmentFactor, 12);
        }

        [Fact]
        public void AngularMisalignmentWithoutMembraneStressTakesTanhOverLambdaAsOne()
        {
            var container = new MisalignmentContainer { MisalignmentGeometry = MisalignmentGeometryType.FlatPlates };
            container.TurnMisalignmentCaseOn(MisalignmentType.FlatPlate_Angular);
            MisalignmentData angular = container.Misalignment[MisalignmentType.FlatPlate_Angular];
            // With y = 1 and B = 10, 6y/B = 0.6, which is the whole factor once
            // tanh(lambda)/lambda is 1.
            angular.y = 1; angular.B = 10; angular.Two_l = 200; angular.E = 200000; angular.PinnedEnds = true;

            new MisalignmentCalculator(container).Calculate();

            // Km = 6y/B x tanh(lambda)/lambda, which tends to 1 as Pm and so lambda go to 0.
            Assert.Equal(0.6, angular.Result, 12);
        }

        /// <summary>
        /// Gives a/B = 2/20 = 0.1, a/c = 0.2, L/B = 30/20 = 1.5 and B/tw = 4, so sqrt(B/tw) = 2;
        /// the expected values below are built from these ratios.
        /// </summary>
        private static AssessmentCase WeldToeCase(MkType mk)
        {
            var acase = new AssessmentCase();
            acase.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Surface);
            acase.GeometryData.a = 2;
            acase.GeometryData.c = 10;
            acase.GeometryData.B = 20;
            acase.GeometryData.W = 500;
            acase.GeometryData.Theta = 90;
            acase.GeometryData.L = 30;
            acase.GeometryData.tw = 5;
            acase.GeometryData.MkSolution = mk;
            return acase;
        }

        private static BaseMk CalculatedMk(AssessmentCase acase)
        {
            // The view model comes from the geometry factory, and the Mk factory picks the
            // solution class from it.
            IVMFlaw vm = (IVMFlaw)GeometryFactory.ViewModelFactory(acase);
            BaseMk mk = MkFactory.FactoryBuilder(vm);
            // Calculate must run before any result is read; the no-errors assertion ensures the
            // dResults lookups find real entries.
            mk.Calculate();
            Assert.False(mk.Results.HasErrors);
            return mk;
        }

        [Fact]
        public void TwoDimensionalMkFollowsItsPowerLaws()
        {
            // Fillet weld, deepest point z = a = 2, z/B = 0.1: Mkm = 0.83 sqrt(B/tw) (z/B)^-0.2,
            // Mkb = 0.68 sqrt(B/tw) (z/B)^-0.19.
            BaseMk mk = CalculatedMk(WeldToeCase(MkType.MK2DLoadBearingFilletWeld));
            Assert.IsType<Mk2DFilletWeld>(mk);
            // The factor 2 is sqrt(B/tw) = sqrt(20/5).
            Assert.Equal(0.83 * 2 * Math.Pow(0.1, -0.2), mk.Results.dResults["Mkm(90)"], 9);
            Assert.Equal(0.68 * 2 * Math.Pow(0.1, -0.19), mk.Results.dResults["Mkb(90)"], 9);

            // Full penetration, L/B = 1.5: z/B = 0.1 is above 0.05 (1.5)^0.55, so w = -0.15 (1.5)^0.46;
            // bending with L/B > 1 and z/B >= 0.03 gives 0.68 (z/B)^-0.19.
            mk = CalculatedMk(WeldToeCase(MkType.MK2DFullPenetrationNonLoadBearing));
            Assert.Equal(0.83 * Math.Pow(0.1, -0.15 * Math.Pow(1.5, 0.46)), mk.Results.dResults["Mkm(90)"], 9);
            Assert.Equal(0.68 * Math.Pow(0.1, -0.19), mk.Results.dResults["Mkb(90)"], 9);

            // A deep flaw takes Mk = 1 (the fitted value falls below 1).
            AssessmentCase deep = WeldToeCase(MkType.MK2DFullPenetrationNonLoadBearing);
            // a = 15 gives a/B = 0.75 and c = 30 keeps a/c at 0.5.
            deep.GeometryData.a = 15;
            deep.GeometryData.c = 30;
            Assert.Equal(1, CalculatedMk(deep).Results.dResults["Mkm(90)"]);
        }

        [Fact]
        public void ThreeDimensionalMkAtTheDeepestPointIsTheSumOfItsThreeTerms()
        {
            BaseMk mk = CalculatedMk(WeldToeCase(MkType.MK3D));

            // These are a/B = 2/20, a/c = 2/10 and L/B = 30/20, taken from WeldToeCase.
            double aB = 0.1, aC = 0.2, lB = 1.5;
            double g1 = -1.0343 * aC * aC - 0.15657 * aC + 1.3409;
            double g2 = 1.3218 * Math.Pow(aC, -0.61153);
            double g3 = -0.87238 * aC + 1.2788;
            double g4 = -0.4619 * Math.Pow(aC, 3) + 0.6709 * aC * aC - 0.37571 * aC + 4.6511;
            double f1 = 0.43358 * Math.Pow(aB, g1 + Math.Pow(g2 * aB, g3)) + 0.93163 * Math.Exp(Math.Pow(aB, -0.050966)) + g4;
            double f2 = -0.21521 * Math.Pow(1 - aB, 176.4199) + 2.8141 * Math.Pow(aB, -0.1074 * aB);
            double g5 = -0.015647 * Math.Pow(lB, 3) + 0.090889 * lB * lB - 0.17180 * lB - 0.24587;
            double g6 = -0.20136 * lB * lB + 0.93311 * lB - 0.41496;
            double g7 = 0.20188 * lB * lB - 0.97857 * lB + 0.068225;
            double g8 = -0.027338 * lB * lB + 0.12551 * lB - 11.218;
            double f3 = 0.33994 * Math.Pow(aB, g5) + 1.9493 * Math.Pow(aB, 0.23003) + g6 * aB * aB + g7 * aB + g8;

            // The expected sum is held at a floor of 1, the same floor the deep flaw case shows.
            Assert.Equal(Math.Max(1, f1 + f2 + f3), mk.Results.dResults["Mkm(90)"], 9);
            Assert.True(mk.Results.dResults["Mkb(90)"] >= 1);

            // Outside its fitted range (L/B > 2.75) the 3D solution gives no factor.
            AssessmentCase longWeld = WeldToeCase(MkType.MK3D);
            // L = 60 gives L/B = 3, above the 2.75 limit.
            longWeld.GeometryData.L = 60;
            // Built without CalculatedMk because that helper asserts there are no errors.
            BaseMk outside = MkFactory.FactoryBuilder((IVMFlaw)GeometryFactory.ViewModelFactory(longWeld));
            outside.Calculate();
            Assert.True(outside.Results.HasErrors);
            Assert.False(outside.Results.dResults.ContainsKey("Mkm(90)"));
        }

        /// <summary>
        /// A case of the given geometry under Pm = 100 MPa (Pb = 0), yield 300 MPa, UTS 500 MPa,
        /// no secondary stress.
        /// </summary>
        private static AssessmentCase Case(GeometryType section, FlawType flaw)
        {
            // The FAD type set here is replaced in Calculated by the one the limit load selects.
            var acase = new AssessmentCase { CalculationSolver = CalculationType.Fracture, FADType = FADType.R6_Option_1 };
            acase.Geometry = new FlawMixin(section, flaw);
            acase.BaseMaterial = new MaterialProperties { YieldStrength = 300, UTS = 500, YoungsModulus = 200000, PoissonsRatio = 0.3, ContinuousYielding = true };
            acase.PrimaryStresses.PrimaryStressType = PrimaryStressType.linear;
            acase.PrimaryStresses.Pm = 100;
            acase.SecondaryStresses.SecondaryStressType = SecondaryStressType.Known;
            return acase;
        }

        /// <summary>
        /// What BaseSolver.SetupFractureProperties builds, checked and calculated as the solver
        /// does after its licence check: the SIF, the limit load (returned) and the FAD.
        /// </summary>
        private static BaseLimitLoadSolution Calculated(AssessmentCase acase, out BaseSIFSolution sif, out BaseFAD fad)
        {
            var ps = new PrimaryStress(acase);
            sif = SIFFactory.SIFSolution(acase);
            // The limit-load factory takes the primary stress built from the case, while the SIF
            // factory reads the case alone.
            BaseLimitLoadSolution ll = LimitLoadFactory.LimitLoadSolution(acase, ps);
            // The FAD type follows the limit load's tensile view model, so the FAD can only be
            // created after the limit load.
            acase.FADType = ll.TensileViewModel.TypeOfFad;
            fad = FADFactory.Create(acase);

            // Only error-level entries fail the test; warnings from CheckValues pass.
            string e1 = Errors(sif.CheckValues(acase));
            Assert.True(e1 == "", e1);
            string e2 = Errors(ll.CheckValues(acase));
            Assert.True(e2 == "", e2);
            ll.Calculate();
            sif.Calculate();
            fad.Calculate();
            Assert.False(sif.Results.HasErrors);
            Assert.False(fad.Results.HasErrors);
            Assert.NotEmpty(fad.Kr);
            return ll;
        }

        private static string Errors(ErrorList errors)
        {
            // Joins each error as "Parameter: text" separated by "; ", giving an empty string when
            // there are none; the callers use that string both as the condition and as the failure
            // message.
            return string.Join("; ", errors.FindAll(e => e.ErrorLevel == ErrorLevel.Error).ConvertAll(e => e.Parameter + ": " + e.ErrorStr));
        }

        private static double Lr(BaseLimitLoadSolution ll, AssessmentCase acase)
        {
            // Lr is the reference stress over the parent yield; for example, 125 / 300 ≈ 0.417.
            return ll.Results.dResults["Lr σref"] / acase.BaseMaterial.YieldStrength;
        }

        [Fact]
        public void FlatPlateThroughThicknessFlaw()
        {
            AssessmentCase acase = Case(GeometryType.FlatPlate, FlawType.ThroughThickness);
            acase.GeometryData.a = 10; acase.GeometryData.B = 20; acase.GeometryData.W = 100;
            BaseLimitLoadSolution ll = Calculated(acase, out BaseSIFSolution sif, out BaseFAD fad);

            // K = Pm sqrt(sec(pi a / W)) sqrt(pi a); sigma_ref = 3 Pm / (3 (1 - 2a/W)) = 125 MPa.
            double k = 100 * Math.Sqrt(1 / Math.Cos(Math.PI * 0.1)) * Math.Sqrt(Math.PI * 10);
            Assert.Equal(k, sif.Results.dResults["KI"], 6);
            Assert.Equal(125.0 / 300, Lr(ll, acase), 9);
            Assert.Equal(FADResult.BelowLine, fad.CheckPoint(Lr(ll, acase), 0.5));
        }

        [Fact]
        public void FlatPlateEmbeddedCircularFlaw()
        {
            AssessmentCase acase = Case(GeometryType.FlatPlate, FlawType.Embedded);
            // a = c makes the flaw circular; B' = 2a + 2p = 20, so 2a/B' = 0.2, whose square and
            // fourth power are the 0.04 and 0.0016 below.
            acase.GeometryData.a = 2; acase.GeometryData.c = 2; acase.GeometryData.p = 8;
            acase.GeometryData.B = 20; acase.GeometryData.W = 1000;
            acase.GeometryData.FlawLocation = FlawLocation.deepest;
            BaseLimitLoadSolution ll = Calculated(acase, out BaseSIFSolution sif, out BaseFAD fad);

            // A small circular flaw: Mm = M / Phi with Phi = pi / 2, M = 1 + M2 (2a/B')^2 + M3 (2a/B')^4.
            double m = 1 + 0.05 / 1.11 * 0.04 + 0.29 / 1.23 * 0.0016;
            Assert.Equal(m * 2 / Math.PI, sif.Results.dResults["Mm(90)"], 3);
            // KI over Pm sqrt(pi a) is Mm itself, ≈ 0.638, allowing for the other factors in the
            // solution.
            Assert.InRange(sif.Results.dResults["KI"] / (100 * Math.Sqrt(Math.PI * 2)), 0.63, 0.66);
            // Lr cannot fall below Pm over yield, 100 / 300, because the flaw only raises the
            // reference stress.
            Assert.InRange(Lr(ll, acase), 100.0 / 300, 0.4);
        }

        [Fact]
        public void CurvedShellAxialThroughThicknessFlawCarriesTheFoliasFactor()
        {
            AssessmentCase acase = Case(GeometryType.CurvedShellAxial, FlawType.ThroughThickness);
            acase.GeometryData.a = 10; acase.GeometryData.B = 10; acase.GeometryData.R = 100; acase.GeometryData.W = 1000;
            BaseLimitLoadSolution ll = Calculated(acase, out BaseSIFSolution sif, out BaseFAD fad);

            // The through-thickness plate solution (secant width factor) times the Folias factor.
            double folias = Math.Sqrt(1 + 3.2 * 100 / (2 * 100 * 10));
            double fw = Math.Sqrt(1 / Math.Cos(Math.PI * 10 / 1000));
            Assert.Equal(100 * folias * fw * Math.Sqrt(Math.PI * 10), sif.Results.dResults["KI"], 3);
            Assert.True(Lr(ll, acase) > 100.0 / 300);
        }

        [Fact]
        public void BarSemiCircularSurfaceFlaw()
        {
            AssessmentCase acase = Case(GeometryType.Bar, FlawType.SemiCircularSurface);
            acase.GeometryData.a = 10; acase.GeometryData.R = 50;
            BaseLimitLoadSolution ll = Calculated(acase, out BaseSIFSolution sif, out BaseFAD fad);

            // BS 7910 M.10: Mm = g (0.752 + 2.02 a/2r + 0.37 (1 - sin y)^3), y = pi a / 4r,
            // g = 0.92 (2 / pi) sqrt(tan y / y) / cos y.
            double y = Math.PI * 10 / 200;
            double g = 0.92 * 2 / Math.PI * Math.Sqrt(Math.Tan(y) / y) / Math.Cos(y);
            double mm = g * (0.752 + 2.02 * 0.1 + 0.37 * Math.Pow(1 - Math.Sin(y), 3));
            Assert.Equal(mm * 100 * Math.Sqrt(Math.PI * 10), sif.Results.dResults["KI"], 3);
            // The program has no limit-load solution of its own for bars (the flat-plate surface one
            // it falls back to needs B and W), so no Lr is checked here.

            // The extended fit for 2R = 171: at a/c = 1 the deepest point's Mm is quadratic in a/D.
            acase = Case(GeometryType.Bar, FlawType.SemiEllipticalSurface);
            acase.Geometry.SIF = SIFSolution.RajuNewmanRoundBarFractureMechanics17FEAExtended_32489_1;
            // R = 85.5 makes the diameter 171, the size this fit is named for.
            acase.GeometryData.a = 10; acase.GeometryData.c = 10; acase.GeometryData.R = 85.5;
            acase.GeometryData.FlawLocation = FlawLocation.deepest;
            sif = SIFFactory.SIFSolution(acase);
            // The check result is ignored here; only the calculated Mm is compared.
            sif.CheckValues(acase);
            sif.Calculate();
            double aD = 10 / 171.0;
            // At a/c = 1 the three polynomial coefficients collapse to 7.102, 0.205 and 1.032, and
            // the divisor is the same phi the solution recorded under "ɸ".
            Assert.Equal((7.102 * aD * aD + 0.205 * aD + 1.032) / sif.Results.dResults["ɸ"], sif.Results.dResults["Mm(Deepest)"], 9);
        }

        [Fact]
        public void NozzleCornerFlawAtAnAngleTakesTheDeepestPoint()
        {
            AssessmentCase acase = Case(GeometryType.Nozzle, FlawType.SymmetricCorner);
            acase.GeometryData.a = 5; acase.GeometryData.c = 5; acase.GeometryData.B = 20; acase.GeometryData.W = 200; acase.GeometryData.R = 20;
            acase.GeometryData.FlawLocation = FlawLocation.max;
            acase.GeometryData.Theta = 45;
            Calculated(acase, out BaseSIFSolution sif, out BaseFAD fad);

            // With location max, KI is the larger of the two point values.
            Assert.Equal(Math.Max(sif.Results.dResults["KI(0)"], sif.Results.dResults["KI(90)"]), sif.Results.dResults["KI"], 9);
        }

        [Fact]
        public void AxialThroughThicknessPipeFlawUnderPressureTakesTheMidWallRadius()
        {
            AssessmentCase acase = Case(GeometryType.PipesCylindersAxial, FlawType.ThroughThickness);
            acase.Geometry.SIF = SIFSolution.API579_C_5_1_1_C158;
            acase.Geometry.RefStress = RefStressSolution.API579_D_5_1_1_D8;
            // R/B = 110 / 10 = 11, which gives the 5 × 11 in the expected value.
            acase.GeometryData.a = 10; acase.GeometryData.B = 10; acase.GeometryData.R = 110; acase.GeometryData.W = 1000;
            acase.GeometryData.FlawLocation = FlawLocation.inside;
            acase.PrimaryStresses.Pressure = 5;
            // Only the SIF is built and calculated here; no limit load or FAD is involved.
            BaseSIFSolution sif = SIFFactory.SIFSolution(acase);
            sif.CheckValues(acase);
            sif.Calculate();

            // API 579 C.158: YσP = p (R / B) GP.
            Assert.Equal(5 * 11 * sif.Results.dResults["GP(Inside)"], sif.Results.dResults["YσP(Inside)"], 9);
        }

        [Fact]
        public void CircumferentialPipeFlawInAStrongerWeldTakesTheMismatchYieldStrength()
        {
            AssessmentCase acase = Case(GeometryType.PipesCylindersCircumferential, FlawType.InternalSurface);
            acase.GeometryData.a = 5; acase.GeometryData.c = 20; acase.GeometryData.B = 20; acase.GeometryData.W = 500;
            acase.GeometryData.h = 10; acase.GeometryData.R = 200;
            acase.Geometry.UseMismatch = true;
            acase.Geometry.MismatchFlawLocation = MismatchFlawLocation.WeldCentreLine;
            // Weld yield 400 over parent yield 300 gives M ≈ 1.33, so the weld over-matches.
            acase.WeldMaterial = new MaterialProperties { YieldStrength = 400, UTS = 550, YoungsModulus = 200000, PoissonsRatio = 0.3 };
            BaseLimitLoadSolution ll = LimitLoadFactory.LimitLoadSolution(acase, new PrimaryStress(acase));
            ll.CheckValues(acase);
            ll.Calculate();

            // Over-matched, psi = (B - a) / h = 1.5: ReM = FeM/FeP x the parent's yield.
            Assert.Equal(ll.Results.dResults["Lr FeM/FeP (Stress)"] * 300, ll.Results.dResults["Lr ReM"], 9);
            Assert.Equal(1 - 0.02, ll.Results.dResults["LrN (Stress)"], 9);
        }
    }
}
