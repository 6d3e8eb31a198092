using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Weight-function factors for a surface flaw keyed on a/2c and a/B. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_M1_2 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M1_2()
        {
            TableName = @"M.1 and M.2";
            InputParameters = new string[] { @"a/2c", @"a/B", @"f0d", @"f1d", @"f2d", @"f3d", @"f4d", @"f5d", @"f0s", @"f1s", @"f2s", @"f3s", @"f4s", @"f5s" };
            TableData = new double[0, 14];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
