/*
 * Builds a deterministic grid instead of random draws. Each used distribution must be Normal, and
 * it becomes a column of evenly spaced values from the mean minus two standard deviations to the
 * mean plus two.
 */
using System;
using Common.Logging;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;

namespace VELVETRO.CYVAVIO.Calculations.Probabilistic
{
    public class LinearSampling : Sampling
    {
        private static readonly ILog _logger = LogManager.GetLogger("LinearTesting");

        public override Matrix<double>
            GenerateSamples(VELVETRO.CYVAVIO.DataModel.Probabilistic.DistributionDataSource dds, int points, out string[] paramlist)
        {
            int n = 0;
            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                    ++n;

            Matrix<double> M = Matrix<double>.Build.Dense(points, n);
            paramlist = new string[n];

            n = 0;
            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                {
                    // This comparison is exact and case-sensitive, unlike GetDistribution, which
                    // lower-cases the name.
                    if (dist.DistributionName != "Normal")
                        throw new NotSupportedException("This distribution type isn't supported by this sampling method, only Normal distributions are supported");

                    // With Value1 = 100, Value2 = 10 and points = 5, the column is 80, 90, 100,
                    // 110, 120.
                    double beg = dist.Value1 - 2 * dist.Value2;
                    double end = dist.Value1 + 2 * dist.Value2;

                    // Value1 = 5 and Value2 = 10 give -15 to 25; for a parameter that must not be
                    // negative, the range becomes 0 to 25.
                    if (!ProbabilisticHelper.CanBeNegative(dist.Parameter) && beg < 0)
                        beg = 0;

                    M.SetColumn(n, Generate.LinearSpaced(points, beg, end));
                    paramlist[n] = dist.Parameter;
                    n++;
                }

            return M;
        }

    }
}
