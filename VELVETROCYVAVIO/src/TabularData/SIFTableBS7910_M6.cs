using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Internal long surface flaw factors for axial cylinders keyed on B/Ri and a/B. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_M6 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M6()
        {
            TableName = @"M6";
            InputParameters = new string[] { @"B/Ri", @"a/B", @"Mm", @"Mb" };
            TableData = new double[0, 4];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
