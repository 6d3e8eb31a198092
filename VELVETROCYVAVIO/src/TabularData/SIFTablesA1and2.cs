using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// R6 surface flaw influence coefficients keyed on theta, a/2c and a/B. The published values are not in the repository, so the table holds no rows and
    /// every lookup gives null (outside tabular lookup).
    /// </summary>
    public class SIFTablesA1and2 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTablesA1and2()
        {
            TableName = @"R6 A1 and A2";
            InputParameters = new string[] { @"theta", @"a/2c", @"a/B", @"f0", @"f1", @"f2", @"f3", @"f4", @"f5" };
            TableData = new double[0, 9];
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
            UniqueKeys.Add(new double[0]);
        }
    }
}
