using System;
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// A table whose first UniqueKeys.Count columns are keys and the rest outputs, named by
    /// InputParameters. Lookups interpolate linearly in every key between the tabulated key values
    /// that bracket it.
    /// </summary>
    public abstract class BaseTabularLookup
    {
        private const double Tolerance = 1e-9;

        public string TableName { get; set; }
        public string[] InputParameters { get; set; }
        public double[,] TableData { get; set; }
        public List<double[]> UniqueKeys { get; set; }

        /// <summary>
        /// Gives every InputParameter in order: the keys as looked up, then the interpolated
        /// outputs. Null when a key is missing, lies outside its tabulated range, or a row needed
        /// for the interpolation is not in the table.
        /// </summary>
        public IDictionary<string, double> InterpolateData(IDictionary<string, double> lookupKeys)
        {
            int nKeys = UniqueKeys.Count;
            int nColumns = InputParameters.Length;
            var lower = new int[nKeys];
            var weight = new double[nKeys];
            for (int k = 0; k < nKeys; k++)
            {
                double value;
                if (!lookupKeys.TryGetValue(InputParameters[k], out value) || !Bracket(UniqueKeys[k], value, out lower[k], out weight[k]))
                    return null;
            }

            var outputs = new double[nColumns];
            // Each corner of the bracketing cell: bit k set takes the upper key value of column k.
            for (int corner = 0; corner < 1 << nKeys; corner++)
            {
                double cornerWeight = 1;
                for (int k = 0; k < nKeys; k++)
                    cornerWeight *= (corner & (1 << k)) != 0 ? weight[k] : 1 - weight[k];
                if (cornerWeight == 0)
                    continue;
                var keys = new double[nKeys];
                for (int k = 0; k < nKeys; k++)
                    keys[k] = UniqueKeys[k][(corner & (1 << k)) != 0 ? lower[k] + 1 : lower[k]];
                int row = FindRow(keys);
                if (row < 0)
                    return null;
                for (int j = nKeys; j < nColumns; j++)
                    outputs[j] += cornerWeight * TableData[row, j];
            }

            var result = new Dictionary<string, double>();
            for (int j = 0; j < nColumns; j++)
                result.Add(InputParameters[j], j < nKeys ? lookupKeys[InputParameters[j]] : outputs[j]);
            return result;
        }

        /// <summary>
        /// Index of the tabulated value at or below value and the fraction of the way to the next.
        /// </summary>
        private static bool Bracket(double[] keys, double value, out int lower, out double weight)
        {
            lower = 0;
            weight = 0;
            if (keys.Length == 0 || value < keys[0] - Tolerance || value > keys[keys.Length - 1] + Tolerance)
                return false;
            while (lower < keys.Length - 1 && value > keys[lower + 1] - Tolerance)
                lower++;
            if (lower == keys.Length - 1)
            {
                // At the last value: take the last interval with all its weight on the top.
                if (keys.Length == 1)
                    return true;
                lower--;
                weight = 1;
                return true;
            }
            weight = Math.Max(0, (value - keys[lower]) / (keys[lower + 1] - keys[lower]));
            return true;
        }

        private int FindRow(double[] keys)
        {
            for (int row = 0; row < TableData.GetLength(0); row++)
            {
                bool match = true;
                for (int k = 0; k < keys.Length && match; k++)
                    match = Math.Abs(TableData[row, k] - keys[k]) <= Tolerance;
                if (match)
                    return row;
            }
            return -1;
        }
    }
}
