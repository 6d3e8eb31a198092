using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Round-bar surface flaw factors keyed on a/c and a/R. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableBS7910_Superceded_M11 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_Superceded_M11()
        {
            TableName = @"M11 (superseded)";
            InputParameters = new string[] { @"a/c", @"a/R", @"Mm", @"Mb" };
            TableData = new double[0, 4];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
