using System.Linq;
using MathNet.Numerics.Distributions;
using VELVETRO.CYVAVIO.Calculations.Probabilistic;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using Xunit;

namespace CYVAVIO.Tests
{
    /// <summary>
    /// R's engine is one per process and disposing it ends it for every user, so the tests that
    /// sample through R share a collection and never run at once.
    /// </summary>
    [Collection("R")]
    public class LHSSamplingTests
    {
        [Fact]
        public void LatinHypercubeSampleThroughRHasOneValuePerStratum()
        {
            DistributionDataSource dds = new DistributionDataSource();
            dds.Add(new Distribution() { Parameter = "Sy", DistributionName = "Normal", Use = true, Value1 = 355, Value2 = 20 });
            dds.Add(new Distribution() { Parameter = "Kmat", DistributionName = "Normal", Use = false, Value1 = 150, Value2 = 10 });
            dds.Add(new Distribution() { Parameter = "Pm", DistributionName = "Normal", Use = true, Value1 = 200, Value2 = 5 });

            using (LHSSampling lhs = new LHSSampling())
            {
                Assert.True(LHSSampling.MethodAvailable);
                string[] parameters;
                var samples = lhs.GenerateSamples(dds, 20, out parameters);

                Assert.Equal(new[] { "Sy", "Pm" }, parameters);
                Assert.Equal(20, samples.RowCount);
                Assert.Equal(2, samples.ColumnCount);
                // Back through the normal CDF each column holds one value in each of the 20 strata.
                double[] mean = { 355, 200 }, sd = { 20, 5 };
                for (int j = 0; j < 2; j++)
                {
                    var strata = samples.Column(j).Select(x => (int)(Normal.CDF(mean[j], sd[j], x) * 20)).OrderBy(s => s);
                    Assert.Equal(Enumerable.Range(0, 20), strata);
                }
            }
        }
    }
}
