using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Weight-function coefficients keyed on a/B. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_M3 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M3()
        {
            TableName = @"M.3";
            InputParameters = new string[] { @"a/B", @"M1", @"M2", @"M3", @"M4", @"M5" };
            TableData = new double[0, 6];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
        }
    }
}
