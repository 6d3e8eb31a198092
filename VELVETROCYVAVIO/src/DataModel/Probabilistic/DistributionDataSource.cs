using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.DataModel.Probabilistic
{
    /// <summary>
    /// The distributions a sampling method draws from, in column order.
    /// </summary>
    public class DistributionDataSource : List<Distribution>
    {
        public DistributionDataSource()
        {
        }

        public DistributionDataSource(IEnumerable<Distribution> distributions) : base(distributions)
        {
        }
    }
}
