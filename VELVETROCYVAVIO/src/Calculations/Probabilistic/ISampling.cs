/*
 * Sampling contract: yields double arrays from a DistributionDataSource, given a long point count.
 */
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.Calculations.Probabilistic
{
    interface ISampling
    {
        IEnumerable<double[]> Samples(DistributionDataSource dds, long points);
    }
}
