using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Through-thickness flaw factors for circumferential cylinders keyed on R/B and lambda. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_M9 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M9()
        {
            TableName = @"M9";
            InputParameters = new string[] { @"R/B", @"lambda", @"M1", @"M2", @"M3", @"M4" };
            TableData = new double[0, 6];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
