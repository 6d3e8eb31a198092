/*
 * Runs probabilistic fracture cases end to end through SolverFactory by Monte Carlo, Latin
 * hypercube and linear sampling, including a fatigue sensitivity run over block counts. The shared
 * helper checks that the pass and failure tallies and the probability of failure agree with each
 * sample's own FAD result. The remaining tests check that invalid distribution settings stop the
 * solver with an exception.
 */
using System;
using System.Data;
using System.Linq;
using MathNet.Numerics.Distributions;
using VELVETRO.CYVAVIO.Calculations.Solvers;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Results;
using Xunit;

namespace CYVAVIO.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel with one another.
    /// </summary>
    [Collection("R")]
    public class ProbabilisticTests
    {
        /// <summary>
        /// A flat plate with a surface flaw, fracture only (K about 20 MPa√m at Lr about 0.5),
        /// with yield strength and toughness sampled from normal distributions; toughness
        /// spreads across the FAD line.
        /// </summary>
        private static AssessmentCase Case(ProbabilisticMethod method, int iterations)
        {
            var c = new AssessmentCase { CalculationSolver = CalculationType.Fracture, Probabilistic = true };
            c.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Surface);
            c.GeometryData.B = 25; c.GeometryData.W = 1000; c.GeometryData.a = 5; c.GeometryData.c = 20;
            c.GeometryData.FlawLocation = FlawLocation.inside;
            c.PrimaryStresses.PrimaryStressType = PrimaryStressType.linear;
            c.PrimaryStresses.Pm = 150; c.PrimaryStresses.Pb = 30;
            c.SecondaryStresses.SecondaryStressType = SecondaryStressType.Known;
            c.BaseMaterial.YieldStrength = 355; c.BaseMaterial.UTS = 470; c.BaseMaterial.YoungsModulus = 207000;
            c.FADType = FADType.FITNet_Option_1;
            c.Toughness.ToughnessType = ToughnessType.K;
            c.Toughness.ToughnessUnits = UnitType.KToughness1;
            c.Toughness.ToughMat = 30;
            c.ProbabilisticSettings.CalculationMethod = method;
            c.ProbabilisticSettings.Iterations = iterations;
            // SortOrder puts yield first and toughness second, which is why the tests read
            // toughness as ParameterValues[1].
            c.ProbabilisticSettings.Distributions.Add(new Distribution { Parameter = "sy", DistributionName = "Normal", Use = true, Value1 = 355, Value2 = 20, SortOrder = 0 });
            c.ProbabilisticSettings.Distributions.Add(new Distribution { Parameter = "toughness", DistributionName = "Normal", Use = true, Value1 = 25, Value2 = 6, SortOrder = 1 });
            return c;
        }

        /// <summary>
        /// Runs the case through SolverFactory and checks the tally against the samples' own
        /// results: a sample fails when its point lies above the FAD line.
        /// </summary>
        private static ProbabilisticResult Run(AssessmentCase c, int iterations)
        {
            SolverFactory.Solver(c).Calculate();

            // Only the first probabilistic result is checked.
            ProbabilisticResult r = c.ProbabilisticResults[0];
            Assert.Equal(0, r.Errors);
            Assert.Equal(iterations, r.Results.Count);
            // A sample counts as a failure when its result string equals FADResult.AboveLine's
            // name.
            Assert.Equal(r.Results.Count(s => s.Result == FADResult.AboveLine.ToString()), r.Failures);
            Assert.Equal(iterations - r.Failures, r.Passes);
            // Requiring both outcomes keeps the tally checks from passing on an all-pass or
            // all-fail run.
            Assert.True(r.Passes > 0 && r.Failures > 0);
            // For example, 3 failures in 10 samples give a probability of 0.3.
            Assert.Equal(r.Failures / (double)iterations, r.POF);
            return r;
        }

        [Fact]
        public void MonteCarloRunCountsPassesAndFailuresOfItsSamples()
        {
            ProbabilisticResult r = Run(Case(ProbabilisticMethod.MonteCarlo, 40), 40);
            // Each sample's values reached its case: the sampled toughness differs from sample to sample.
            Assert.Equal(40, r.Results.Select(s => s.ParameterValues[1]).Distinct().Count());
        }

        [Fact]
        public void LatinHypercubeRunSamplesOneToughnessPerStratumThroughR()
        {
            AssessmentCase c = Case(ProbabilisticMethod.LatinHypercubeSampling, 10);
            // A row in use with no distribution chosen is not sampled.
            c.ProbabilisticSettings.Distributions.Add(new Distribution { Parameter = "Pm", Use = true, SortOrder = 2 });
            ProbabilisticResult r = Run(c, 10);
            // Only sy and toughness come before Lr, so the Pm row with no distribution adds no
            // column.
            Assert.Equal(new[] { "sy", "toughness", "Lr" }, new VMIntermediateResults().GetProbabilisticDataSet(c).Tables[0].Columns.Cast<DataColumn>().Take(3).Select(col => col.ColumnName));
            // The normal CDF times 10, truncated, gives a stratum index from 0 to 9; toughness 25
            // has CDF 0.5 and falls in stratum 5. Each stratum must appear exactly once.
            var strata = r.Results.Select(s => (int)(Normal.CDF(25, 6, s.ParameterValues[1]) * 10)).OrderBy(i => i);
            Assert.Equal(Enumerable.Range(0, 10), strata);
        }

        [Fact]
        public void LinearRunFailsExactlyItsLowestToughnesses()
        {
            ProbabilisticResult r = Run(Case(ProbabilisticMethod.LinearTesting, 9), 9);
            // Evenly spaced from mean - 2 sd to mean + 2 sd: 13 to 37 MPa√m in steps of 3.
            var ordered = r.Results.OrderBy(s => s.ParameterValues[1]).ToList();
            // Rounding to nine places absorbs floating-point error in the spacing of 24 / 8 = 3.
            Assert.Equal(new[] { 13.0, 16, 19, 22, 25, 28, 31, 34, 37 }, ordered.Select(s => Math.Round(s.ParameterValues[1], 9)));
            // Every failure is one of the lowest toughnesses, and every higher toughness passes.
            Assert.All(ordered.Take(r.Failures), s => Assert.Equal("AboveLine", s.Result));
            Assert.All(ordered.Skip(r.Failures), s => Assert.NotEqual("AboveLine", s.Result));
        }

        [Fact]
        public void SensitivityRunGivesTheProbabilityOfFailurePerBlockCount()
        {
            AssessmentCase c = Case(ProbabilisticMethod.LinearTesting, 5);
            c.CalculationSolver = CalculationType.Fracture | CalculationType.Fatigue;
            c.CyclicStressSettings.CyclicStressData.Add(new CyclicStressDataPoint(2e5, 80, 0));
            c.CyclicStressSettings.Increments = 20;
            c.FatigueCrackGrowthSettings.DataSource = ParisDataSource.UserDefined;
            c.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint(144, 8.16, 1.21E-26));
            c.FatigueCrackGrowthSettings.ParisLawData.Add(new ParisConstantPoint(1000, 2.88, 3.98E-13));
            c.ProbabilisticSettings.UseFatigueSensitivity = true;
            c.ProbabilisticSettings.FatigueSensitivitySetting.InitialValue = 1;
            c.ProbabilisticSettings.FatigueSensitivitySetting.FinalValue = 3;
            c.ProbabilisticSettings.FatigueSensitivitySetting.Steps = 3;
            // Records the block count so the test can confirm the sensitivity run puts it back
            // afterwards.
            double blocks = c.CyclicStressSettings.Blocks;

            SolverFactory.Solver(c).Calculate();

            // One probability per block count, from the same five linear samples each time, so
            // a longer life fails at least the samples a shorter one failed.
            var pof = c.ProbabilisticResults[0].FatiguePOF;
            Assert.Equal(new[] { 1.0, 2, 3 }, pof.Select(p => p.Blocks));
            // With five samples, each probability times 5 must be a whole number.
            Assert.All(pof, p => Assert.Equal(0, p.POF * 5 % 1, 9));
            Assert.True(pof[0].POF <= pof[1].POF && pof[1].POF <= pof[2].POF && pof[0].POF < pof[2].POF);
            // The last step, at 3 blocks, matches the run's overall probability of failure.
            Assert.Equal(c.ProbabilisticResults[0].POF, pof[2].POF);
            Assert.Equal(blocks, c.CyclicStressSettings.Blocks);
        }

        [Fact]
        public void LatinHypercubeRunWithNoDistributionInUseGivesRsError()
        {
            AssessmentCase c = Case(ProbabilisticMethod.LatinHypercubeSampling, 5);
            // Switching every distribution off leaves randomLHS nothing to sample.
            c.ProbabilisticSettings.Distributions.ForEach(d => d.Use = false);

            Exception e = Assert.ThrowsAny<Exception>(() => SolverFactory.Solver(c).Calculate());
            Assert.Contains("randomLHS", e.Message);
        }

        [Fact]
        public void MonteCarloRunWithAToughnessThatCannotBePositiveAsksToReviewTheDistribution()
        {
            AssessmentCase c = Case(ProbabilisticMethod.MonteCarlo, 5);
            // A mean of −100 with a standard deviation of 6 puts almost every sample below zero.
            c.ProbabilisticSettings.Distributions[1].Value1 = -100;

            Exception e = Assert.Throws<Exception>(() => SolverFactory.Solver(c).Calculate());
            Assert.Contains("Review distribution", e.Message);
        }

        [Fact]
        public void LinearRunTakesOnlyNormalDistributions()
        {
            AssessmentCase c = Case(ProbabilisticMethod.LinearTesting, 5);
            // The linear method rejects any distribution other than Normal.
            c.ProbabilisticSettings.Distributions[1].DistributionName = "Log-Normal";

            Assert.Throws<NotSupportedException>(() => SolverFactory.Solver(c).Calculate());
        }
    }
}
