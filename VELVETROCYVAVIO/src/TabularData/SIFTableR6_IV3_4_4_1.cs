using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Extended axial external surface flaw coefficients keyed on Ri/t and a/t. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTableR6_IV3_4_4_1 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableR6_IV3_4_4_1()
        {
            TableName = @"R6 IV.3.4.4.1";
            InputParameters = new string[] { @"Ri/t", @"a/t", @"f1", @"f2", @"f3", @"f4" };
            TableData = new double[0, 6];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
