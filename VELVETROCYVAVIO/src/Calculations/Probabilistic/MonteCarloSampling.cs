/*
 * Gets random samples by delegating entirely to ProbabilisticHelper.GenerateSamples, which draws
 * each column independently.
 */
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Distributions;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;

namespace VELVETRO.CYVAVIO.Calculations.Probabilistic
{
    public class MonteCarloSampling : Sampling
    {
        public override Matrix<double>
            GenerateSamples(VELVETRO.CYVAVIO.DataModel.Probabilistic.DistributionDataSource dds, int points, out string[] paramlist)
        {
            return ProbabilisticHelper.GenerateSamples(dds, points, out paramlist);
        }
    }

}
