using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Internal surface flaw factors for axial cylinders keyed on B/Ri, a/c and a/B. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_M5 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M5()
        {
            TableName = @"M5";
            InputParameters = new string[] { @"B/Ri", @"a/c", @"a/B", @"Mm(Deepest)", @"Mb(Deepest)", @"Mm(Surface)", @"Mb(Surface)" };
            TableData = new double[0, 7];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
