using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Equatorial through-thickness flaw factors for spheres keyed on lambda and ri/B. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_M12 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M12()
        {
            TableName = @"M12";
            InputParameters = new string[] { @"lambda", @"ri/B", @"G1_A", @"G1_B", @"G2_A", @"G2_B" };
            TableData = new double[0, 6];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
