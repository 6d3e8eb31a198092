/*
 * Runs one flat plate case with a surface flaw, built by FlatPlateCase, through SolverFactory via
 * Run, and asserts on the result collections the solver writes back onto the AssessmentCase. The
 * cases covered are fracture with tearing, criticality, sensitivity, their combination, fatigue,
 * fracture with fatigue, backwards fatigue and multi-axial fracture. ReferenceStress gives an
 * independent Lr to compare against. Several tests check that inputs the solver varies, such as a
 * or Pm, hold their entered values after the run. Some tests run the same case object a second
 * time and read the fresh results from the same collections.
 */
using System;
using System.Data;
using System.Linq;
using VELVETRO.CYVAVIO.Calculations.Solvers;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Results;
using Xunit;

namespace CYVAVIO.Tests
{
    /// <summary>
    /// The solvers of a flat plate with a surface flaw, the only geometry demonstration mode
    /// runs, through SolverFactory as the programs join them.
    /// </summary>
    public class SolverTests
    {
        /// <summary>
        /// The plate is B = 25 and W = 1000, with a = 5 and c = 20, loaded by Pm = 150 and Pb = 30.
        /// Material yield is 355 and Kmat is 120 in KToughness1 units. Fatigue data is always
        /// added, so a single builder serves the fracture, fatigue and backwards tests.
        /// </summary>
        private static AssessmentCase FlatPlateCase(CalculationType type)
        {
            var c = new AssessmentCase { CalculationSolver = type };
            c.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Surface);
            c.GeometryData.B = 25; c.GeometryData.W = 1000; c.GeometryData.a = 5; c.GeometryData.c = 20;
            c.GeometryData.FlawLocation = FlawLocation.max;
            c.PrimaryStresses.PrimaryStressType = PrimaryStressType.linear;
            c.PrimaryStresses.Pm = 150; c.PrimaryStresses.Pb = 30;
            c.SecondaryStresses.SecondaryStressType = SecondaryStressType.Known;
            c.BaseMaterial.YieldStrength = 355; c.BaseMaterial.UTS = 470; c.BaseMaterial.YoungsModulus = 207000;
            c.FADType = FADType.FITNet_Option_1;
            c.Toughness.ToughMat = 120; c.Toughness.ToughnessUnits = UnitType.KToughness1;
            AddFatigue(c);
            return c;
        }

        /// <summary>One block of 1e5 cycles of 100 MPa membrane stress range.</summary>
        internal static void AddFatigue(AssessmentCase c)
        {
            // With 1e5 cycles spread over 50 increments, each fatigue step covers 2000 cycles,
            // which is the dN used in FatigueGrowsTheFlaw.
            c.CyclicStressSettings.Blocks = 1; c.CyclicStressSettings.Increments = 50;
            c.CyclicStressSettings.Ktm = 1; c.CyclicStressSettings.Ktb = 1;
            c.CyclicStressSettings.CyclicStressData.Add(new CyclicStressDataPoint { DPm = 100, Cycles = 1e5 });
            // BS 7910 simplified law in N and mm: da/dN = 5.21e-13 dK^3.
            c.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint(0, 3, 5.21e-13));
        }

        /// <summary>
        /// The factory picks the solver from CalculationSolver. Validation and demonstration-mode
        /// exceptions come out of this call. The solver is returned so a test can then call
        /// PostCalculateTasks.
        /// </summary>
        private static BaseSolver Run(AssessmentCase c)
        {
            BaseSolver solver = SolverFactory.Solver(c);
            solver.Calculate();
            return solver;
        }

        /// <summary>BS 7910 P.3, normal bending restraint, W >= 2(c + B).</summary>
        private static double ReferenceStress(double a, double c, double B, double Pm, double Pb)
        {
            // For a = 5, B = 25, c = 20: alpha = 0.2 / 2.25 = 0.0889 and k = 0.9111^2 = 0.8301,
            // which gives (30 + sqrt(900 + 168095)) / 2.490 ≈ 177.1 MPa. That is Lr ≈ 0.499 at
            // yield 355.
            double alpha = (a / B) / (1 + B / c);
            double k = Math.Pow(1 - alpha, 2);
            return (Pb + Math.Sqrt(Pb * Pb + 9 * Pm * Pm * k)) / (3 * k);
        }

        [Fact]
        public void KnownFlawWithTearingGivesFadPointsAndBackChecks()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.Fracture);
            c.Toughness.UseRCurve = true;
            c.Toughness.RCurveEquationType = RCurveType.UserDefined;
            // Kmat rises linearly from 120 at zero tearing to 160 at 2 mm, so it is 130 at 0.5 mm
            // and 140 at 1 mm, as asserted below.
            c.Toughness.UserDefinedTearingToughness.Add(new TearingToughnessPoint(0, 120));
            c.Toughness.UserDefinedTearingToughness.Add(new TearingToughnessPoint(2, 160));
            // Three calculations between 0 and 1 mm of tearing give the tearing values 0, 0.5 and
            // 1.
            c.Toughness.MinTearing = 0; c.Toughness.MaxTearing = 1; c.Toughness.NumberCalculations = 3;
            c.Toughness.Direction = TearingDirection.DepthOnly;
            // A secondary membrane stress makes the plasticity term rho non-zero, which the check
            // on ρ(90) relies on.
            c.SecondaryStresses.Qm = 40;

            BaseSolver solver = Run(c);

            Assert.Equal(3, c.FractureResults.Count);
            FractureResult first = c.FractureResults[0];
            // The first point uses the entered depth of 5, so it matches the reference stress to 6
            // places.
            Assert.Equal(ReferenceStress(5, 20, 25, 150, 30) / 355, first.Lr, 6);
            // Kr is the larger of the two angles' KI / Kmat + rho: a plasticity type not set counts as rho.
            var iv = first.IntermediateValues.dResults;
            Assert.Equal(Math.Max(iv["KI(0)"] / first.Toughness + iv["ρ(0)"], iv["KI(90)"] / first.Toughness + iv["ρ(90)"]), first.Kr, 6);
            Assert.True(iv["ρ(90)"] > 0.01);
            Assert.Equal(FADResult.BelowLine, first.Result);
            // Tearing grows the depth by 0.5 and 1 mm against a rising toughness.
            Assert.Equal(new[] { 5.0, 5.5, 6.0 }, c.FractureResults.Values.Select(r => r.a).ToArray());
            // Toughness is stored scaled by sqrt(1000) from the entered units. Rounding to 9
            // places absorbs the conversion error.
            Assert.Equal(new[] { 120.0, 130, 140 }, c.FractureResults.Values.Select(r => Math.Round(r.Toughness / Math.Sqrt(1000), 9)).ToArray());
            // Only 3 places here, because the grown-flaw point is compared against the plain P.3
            // formula at a = 6.
            Assert.Equal(ReferenceStress(6, 20, 25, 150, 30) / 355, c.FractureResults[2].Lr, 3);
            // The solver varies the depth during tearing but leaves the entered value in place.
            Assert.Equal(5, c.GeometryData.a);

            // Backchecks are produced by PostCalculateTasks and need the fracture results from
            // Calculate first.
            solver.PostCalculateTasks();
            Assert.NotEmpty(c.BackcheckResults);
            // A 0.1% larger Pm moves the point right and up.
            BackcheckResult pm = c.BackcheckResults.Single(b => b.BackcheckParameter == SensitiveCriticalParameter.Pm);
            Assert.True(pm.Lr > first.Lr && pm.Kr > first.Kr);
            Assert.Equal(150, c.PrimaryStresses.Pm);
        }

        /// <summary>
        /// With toughness cut to 40, the critical depth falls inside 5..20. The search starts at 2
        /// with step 1, grows the step up to 4 and stops after at most 200 steps.
        /// </summary>
        internal static void UseCriticalHeight(AssessmentCase c)
        {
            c.Toughness.ToughMat = 40;
            var s = c.CriticalitySolverSettings;
            s.Parameter = SensitiveCriticalParameter.FlawHeight;
            s.InitialValue = 2; s.InitialStepSize = 1; s.MaximumStepSize = 4; s.MaximumSteps = 200;
        }

        [Fact]
        public void CriticalityFindsTheHeightOnTheFadLine()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.Fracture);
            UseCriticalHeight(c);

            Run(c);

            // A criticality run with no sensitivity writes a single row at index 0.
            SensitiveCriticalResult r = c.GlobalResults[0];
            Assert.Equal(SensitiveCriticalParameter.FlawHeight, r.CriticalParameter);
            Assert.InRange(r.CriticalValue, 5, 20);
            Assert.Equal(r.CriticalValue, r.FractureResults[0].a, 9);
            // The search ends with the point on the line.
            Assert.Equal(FADResult.OnLine, r.Result);
            // dKr is checked as zero to 6 places, so the reported depth sits on the FAD line.
            Assert.Equal(0, r.FractureResults[0].dKr, 6);
            Assert.Equal(5, c.GeometryData.a);

            // A first step from the safe start into the unsafe region is quartered, not taken for
            // an unsafe start.
            c.CriticalitySolverSettings.InitialStepSize = 15;
            // This reruns the same case with a 15 mm first step, which lands at 17. The two
            // answers differ only by the search path, so they are compared to 3 places.
            Run(c);
            Assert.Equal(FADResult.OnLine, c.GlobalResults[0].Result);
            Assert.Equal(r.CriticalValue, c.GlobalResults[0].CriticalValue, 3);
        }

        [Fact]
        public void SensitivityGivesOneRowPerValue()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.Fracture);
            var s = c.SensitivitySolverSettings;
            // Steps = 2 over 100..200 gives three values, 100, 150 and 200, in steps of 50.
            s.Parameter = SensitiveCriticalParameter.Pm; s.InitialValue = 100; s.FinalValue = 200; s.Steps = 2;

            Run(c);

            // Here the rows are keyed from 1, so [3] holds the Pm = 200 point.
            Assert.Equal(new[] { 100.0, 150, 200 }, c.GlobalResults.Values.Select(r => r.SensitiveValue).ToArray());
            Assert.Equal(ReferenceStress(5, 20, 25, 200, 30) / 355, c.GlobalResults[3].Lr, 3);
            Assert.True(c.GlobalResults[1].Kr < c.GlobalResults[2].Kr && c.GlobalResults[2].Kr < c.GlobalResults[3].Kr);
            Assert.Equal(150, c.PrimaryStresses.Pm);
        }

        [Fact]
        public void SensitivityTimesCriticalityGivesACriticalHeightPerValue()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.Fracture);
            var s = c.SensitivitySolverSettings;
            // Steps = 1 gives just the two end values, 150 and 200. These rows are keyed 0 and 1.
            s.Parameter = SensitiveCriticalParameter.Pm; s.InitialValue = 150; s.FinalValue = 200; s.Steps = 1;
            UseCriticalHeight(c);

            Run(c);

            Assert.Equal(2, c.GlobalResults.Count);
            Assert.Equal(new[] { 150.0, 200 }, c.GlobalResults.Values.Select(r => r.SensitiveValue).ToArray());
            Assert.All(c.GlobalResults.Values, r => Assert.Equal(FADResult.OnLine, r.Result));
            // A higher membrane stress leaves room for a shallower flaw only.
            Assert.True(c.GlobalResults[0].CriticalValue > c.GlobalResults[1].CriticalValue);
            Assert.Equal(150, c.PrimaryStresses.Pm);
        }

        [Fact]
        public void FatigueGrowsTheFlaw()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.Fatigue);

            Run(c);

            FatigueResult end = c.ReportedFatigueResult;
            // One block was requested and all of it is done, because a fatigue-only run has no
            // fracture check to stop it early.
            Assert.Equal(1, end.BlocksDone, 6);
            Assert.True(end.a > 5 && end.c > 20);
            // The first step grows a by dN x 5.21e-13 x KIa^3 at the start size.
            FatigueResult start = c.FatigueResults[0];
            double dadN = start.IntermediateValues.dResults["da/dN"];
            // The Paris law is checked to 12 places, with KIa taken from the solver's own
            // intermediate values.
            Assert.Equal(5.21e-13 * Math.Pow(start.IntermediateValues.dResults["KIa"], 3), dadN, 12);
            // This is a forward Euler step: 5 + 2000 × da/dN, with 2000 cycles per increment.
            Assert.Equal(5 + 2000 * dadN, c.FatigueResults[1].a, 6);
            Assert.Equal(5, c.GeometryData.a);

            // Block by block, a half block ends the run at its last increment.
            c.CyclicStressSettings.FatigueSolverAlgorithm = FatigueSolverAlgorithm.BlockIndependent;
            c.CyclicStressSettings.Blocks = 1.5;
            Run(c);
            Assert.Equal(1.5, c.ReportedFatigueResult.BlocksDone, 6);
        }

        [Fact]
        public void FractureAndFatigueStopsWhenTheFlawBecomesUnacceptable()
        {
            // The two flags are combined, so every fatigue step also gets a fracture assessment.
            AssessmentCase c = FlatPlateCase(CalculationType.Fracture | CalculationType.Fatigue);
            // Ten times the cycles of one block makes the flaw unacceptable before the block ends.
            c.CyclicStressSettings.CyclicStressData[0].Cycles = 1e6;

            Run(c);

            FatigueResult end = c.ReportedFatigueResult;
            Assert.True(end.BlocksDone < 1);
            Assert.False(string.IsNullOrEmpty(end.TerminatingCondition));
            // Each step's flaw was checked; the one after the last reported step is above the line.
            Assert.Equal(FADResult.BelowLine, c.FatigueResults[0].FractureResults[0].Result);
            // FatigueResults holds one step past ReportedFatigueIndex, and that step is the first
            // above the line.
            Assert.Equal(FADResult.AboveLine, c.FatigueResults[c.ReportedFatigueIndex + 1].FractureResults[0].Result);
        }

        [Fact]
        public void BackwardsFatigueFindsTheInitialFlawThatGrowsToTheFinalOne()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.FatigueBackwards);
            // These set the final flaw that the backwards search must reach, a = 8 and c = 25.
            c.GeometryData.a = 8; c.GeometryData.c = 25;
            // With equal minimum and maximum a/c and one step, the run yields a row read at index
            // 0.
            c.BackwardsFatigueSettings.NumberOfSteps = 1;
            c.BackwardsFatigueSettings.Minimum_aoverc_Ratio = 0.3;
            c.BackwardsFatigueSettings.Maximum_aoverc_Ratio = 0.3;

            Run(c);

            BackwardsFatigueResult r = c.BackwardsFatigueResults[0];
            Assert.True(r.aInitial < 8 && r.cInitial < 25);
            // The grown initial flaw only has to match the final size to 1 decimal place.
            Assert.Equal(8, r.aFinal, 1);
            Assert.Equal(25, r.cFinal, 1);

            // Growing the initial flaw forwards over the same blocks gives the final flaw back.
            AssessmentCase forwards = FlatPlateCase(CalculationType.Fatigue);
            forwards.GeometryData.a = r.aInitial; forwards.GeometryData.c = r.cInitial;
            Run(forwards);
            Assert.Equal(8, forwards.ReportedFatigueResult.a, 1);
        }

        [Fact]
        public void MultiAxialFractureCombinesTheModes()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.MultiAxialFracture);
            // Kmat / yield = 50 sqrt(1000) / 355 < 6.3 mm^0.5 takes the mixed-mode form, which
            // for pure mode I in-plane gives KI itself; the secondary Ks are all zero.
            c.Toughness.ToughMat = 50;
            // The SIFs use the same units as the toughness, so keff / 50 is compared without
            // conversion.
            c.MultiAxialFracture.SIFUnits = UnitType.KToughness1;
            c.MultiAxialFracture.KIP = 20;
            c.MultiAxialFracture.KIIIP = 10;

            Run(c);

            FractureResult r = c.FractureResults[0];
            Assert.Equal(ReferenceStress(5, 20, 25, 150, 30) / 355, r.Lr, 3);
            // Keff = sqrt(KI^2 + KIII^2 / (1 - v)) and no plasticity term.
            double keff = Math.Sqrt(20 * 20 + 10 * 10 / (1 - c.BaseMaterial.PoissonsRatio));
            Assert.Equal(keff / 50, r.Kr, 6);
            Assert.NotEmpty(c.FADSettingsBase.FADPoints);

            // Rows left by an earlier fracture sensitivity run still fit the results page.
            var s = c.SensitivitySolverSettings;
            s.Parameter = SensitiveCriticalParameter.Pm; s.InitialValue = 100; s.FinalValue = 200; s.Steps = 2;
            c.CalculationSolver = CalculationType.Fracture;
            Run(c);
            c.CalculationSolver = CalculationType.MultiAxialFracture;
            Run(c);
            // The page is built from the case plus its geometry view model. Its first column must
            // be Lr.
            DataTable page = new VMIntermediateResults().GetIntermediateDataSet(c, GeometryFactory.ViewModelFactory(c)).Tables["Results"];
            Assert.Equal("Lr", page.Columns[0].ColumnName);
            Assert.Equal(r.Lr, (double)page.Rows.Cast<DataRow>().Single()["Lr"], 6);
        }

        [Fact]
        public void AFlawDeeperThanThePlateFailsValidation()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.Fracture);
            // A depth of 30 exceeds the thickness B = 25.
            c.GeometryData.a = 30;

            // Assert.Throws matches the exact type, so a subclass of SolverValidationException
            // would fail this test.
            var ex = Assert.Throws<SolverValidationException>(() => Run(c));

            Assert.Contains(ex.Errors, e => e.Parameter == "a" && e.ErrorLevel == ErrorLevel.Error);
            // Validation fails before any fracture result is written.
            Assert.Empty(c.FractureResults);
        }

        [Fact]
        public void DemonstrationModeRefusesAPipe()
        {
            AssessmentCase c = FlatPlateCase(CalculationType.Fracture);
            c.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.ExternalSurface);

            // The exception must be exactly System.Exception, because xUnit's Assert.Throws does
            // not accept a derived type.
            var ex = Assert.Throws<Exception>(() => Run(c));

            Assert.Equal("Demonstration mode only allows running of Flat Plate Surface flaw cases.", ex.Message);
        }
    }
}
