/*
 * Unit tests for the assessment view models: each test builds a case or data object, calls
 * CheckParameters, and asserts which field keys report an error through HasError. Several tests
 * change the case after the view model is built, and the assertions expect the view model to see
 * those changes on its next check or read.
 */
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate;
using VELVETRO.CYVAVIO.ViewModel.Misalignment;
using VELVETRO.CYVAVIO.ViewModel.SecondaryStresses;
using VELVETRO.CYVAVIO.ViewModel.SensitivityCriticality;
using Xunit;

namespace CYVAVIO.Tests
{
    public class ViewModelTests
    {
        /// <summary>
        /// Builds a flat plate case with a surface flaw of depth a = 5 in a wall B = 20, so tests
        /// can later push a past B.
        /// </summary>
        private static AssessmentCase SurfaceFlawCase()
        {
            var acase = new AssessmentCase();
            acase.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Surface);
            acase.GeometryData.a = 5;
            acase.GeometryData.c = 20;
            acase.GeometryData.B = 20;
            acase.GeometryData.W = 200;
            acase.GeometryData.Theta = 90;
            return acase;
        }

        [Fact]
        public void FactoryBuildsTheSurfaceFlawModelOverTheCaseAndItsChecksRejectADepthThroughTheWall()
        {
            var acase = SurfaceFlawCase();
            var vm = GeometryFactory.ViewModelFactory(acase);

            Assert.IsType<VMFlawSurface>(vm);
            Assert.Empty(vm.CheckParameters());

            // A depth of 25 is greater than the 20 mm wall, and the test expects both a and B to
            // be flagged.
            acase.GeometryData.a = 25;
            var errors = vm.CheckParameters();
            Assert.NotNull(errors.HasError("a"));
            Assert.NotNull(errors.HasError("B"));
            Assert.False(vm.IsValid);
        }

        [Fact]
        public void FlawDepthForTheSolversCarriesTheFlawSafetyFactorOnlyWhenFactorsAreOn()
        {
            var acase = SurfaceFlawCase();
            acase.PSFs.FlawPSF = 1.2;
            var vm = GeometryFactory.ViewModelFactory(acase);
            // Safety factors are off by default here, so the solver depth stays the raw 5,
            // compared to 12 decimal places.
            Assert.Equal(5, vm.a, 12);

            acase.PSFs.UsePartialSafetyFactors = true;
            // With factors switched on, the depth becomes 5 × 1.2 = 6, read straight from the case
            // the view model holds.
            Assert.Equal(6, vm.a, 12);
        }

        [Fact]
        public void EmbeddedFlawMustFitInTheWallWithItsLigament()
        {
            var vm = new VMFlawEmbedded();
            vm.Flaw.a = 4;
            vm.Flaw.c = 10;
            vm.Flaw.p = 2;
            vm.Flaw.B = 20;
            vm.Flaw.W = 100;
            Assert.Empty(vm.CheckParameters());
            // For a = 4, p = 2 and B = 20, the expected BPrime is 12.
            Assert.Equal(12, vm.BPrime, 12);

            // Widening the ligament to 7 is expected to flag both p and a as no longer fitting.
            vm.Flaw.p = 7;
            var errors = vm.CheckParameters();
            Assert.NotNull(errors.HasError("p"));
            Assert.NotNull(errors.HasError("a"));
        }

        [Fact]
        public void SensitivityCheckFlagsAFinalFlawHeightDeeperThanTheWallAndRestoresTheCase()
        {
            var acase = SurfaceFlawCase();
            acase.SensitivitySolverSettings.Parameter = SensitiveCriticalParameter.FlawHeight;
            acase.SensitivitySolverSettings.InitialValue = 2;
            acase.SensitivitySolverSettings.FinalValue = 30;
            acase.SensitivitySolverSettings.Steps = 4;

            // The final height of 30 exceeds B = 20, while the initial 2 fits.
            var errors = new VMSensitiveCritical(acase).CheckParameters();

            Assert.NotNull(errors.HasError("maximum sensitivity"));
            Assert.Null(errors.HasError("minimum sensitivity"));
            // The check must leave the case's own depth at 5 afterwards.
            Assert.Equal(5, acase.GeometryData.a, 12);
        }

        [Fact]
        public void ResidualStressesMustBeChosenAndAsWeldedNeedsTheYieldStrength()
        {
            var acase = SurfaceFlawCase();
            var vm = new VMSecondaryStresses(acase.SecondaryStresses, acase.ProofTested, null);
            // A new case has no residual stress type chosen, which is itself an error.
            Assert.NotNull(vm.CheckParameters().HasError("SecondaryStressType"));

            acase.SecondaryStresses.SecondaryStressType = SecondaryStressType.As_Welded;
            Assert.NotNull(vm.CheckParameters().HasError("AppropriateYieldRT"));

            acase.SecondaryStresses.AppropriateYieldRT = 355;
            Assert.Empty(vm.CheckParameters());
        }

        [Fact]
        public void GirthWeldMisalignmentWantsTheThinnerSectionAsB1()
        {
            // B1 = 20 is thicker than B2 = 10, so both are flagged; swapping them clears the
            // errors.
            var data = new MisalignmentData { e = 1, B1 = 20, B2 = 10, PoissionsRatio = 0.3 };
            var errors = new VMMisalignmentVesselsGirth(data).CheckParameters();
            Assert.NotNull(errors.HasError("B1"));
            Assert.NotNull(errors.HasError("B2"));

            data.B1 = 10;
            data.B2 = 20;
            Assert.Empty(new VMMisalignmentVesselsGirth(data).CheckParameters());
        }
    }
}
