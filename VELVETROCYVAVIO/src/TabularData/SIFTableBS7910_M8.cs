using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// External long surface flaw factors for axial cylinders keyed on B/Ri and a/B. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_M8 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M8()
        {
            TableName = @"M8";
            InputParameters = new string[] { @"B/Ri", @"a/B", @"Mm(Inside)", @"Mb(Inside)", @"Mm(Outside)", @"Mb(Outside)" };
            TableData = new double[0, 6];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
