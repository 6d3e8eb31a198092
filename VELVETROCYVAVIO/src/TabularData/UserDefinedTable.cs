using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.Toolkit;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// A table entered by the user: its input fields are the keys and its output fields the
    /// values, one row per tabular data point.
    /// </summary>
    public class UserDefinedTable : BaseTabularLookup, ITabularDataLookup
    {
        public UserDefinedTable(UserDefinedSolutionData data)
        {
            TableName = data.InputFile;
            InputParameters = data.Fields.ToArray();
            int rows = data.TabularDataPoints == null ? 0 : data.TabularDataPoints.Count;
            TableData = new double[rows, InputParameters.Length];
            for (int row = 0; row < rows; row++)
            {
                double[] values = data.ValuesAtRow(row);
                for (int j = 0; j < values.Length; j++)
                    TableData[row, j] = values[j];
            }

            UniqueKeys = new List<double[]>();
            int nKeys = data.InputFields == null ? 0 : data.InputFields.Count;
            for (int k = 0; k < nKeys; k++)
                UniqueKeys.Add(Enumerable.Range(0, rows).Select(row => TableData[row, k]).Distinct().OrderBy(x => x).ToArray());
        }
    }
}
