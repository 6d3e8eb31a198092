/*
 * Gives BaseTabularLookup a constant table, filled in by the constructor, with a B/Ri key and
 * coefficients A0 to A6 in every row.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    public class SIFTableAPI579_C7_GP : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableAPI579_C7_GP()
        {
            TableName = @"API579 C6 GP";
            // Column names in row order: index 0 is the B/Ri key, indices 1 to 7 are A0 to A6.
            InputParameters = new string[] { @"B/Ri", @"A0", @"A1", @"A2", @"A3", @"A4", @"A5", @"A6" };
            // Seven rows with B/Ri ascending from 0.01 to 1. A3 is 0.0 everywhere except row index
            // 5 (B/Ri 0.33333), where it is 2.9495 and A1 and A4 are negative too. Example: B/Ri
            // 0.2 is row index 4, with A0 0.94791 and A6 0.0.
            TableData = new double[,]
            {
                {
                    0.01,
                    0.99919,
                    0.4392,
                    -0.010021,
                    0.0,
                    0.2213,
                    -0.028073,
                    0.00088
                 },
                {
                    0.01667,
                    0.9932,
                    0.76784,
                    0.58987,
                    0.0,
                    0.69756,
                    0.07408,
                    0.001593
                 },
                {
                    0.05,
                    0.9807,
                    0.3825,
                    0.20654,
                    0.0,
                    0.14841,
                    0.03893,
                    0.000405
                 },
                {
                    0.1,
                    0.95954,
                    0.4944,
                    0.21334,
                    0.0,
                    0.23384,
                    0.03267,
                    0.001154
                 },
                {
                    0.2,
                    0.94791,
                    0.4787,
                    0.18479,
                    0.0,
                    0.18716,
                    0.04371,
                    0.0
                 },
                {
                    0.33333,
                    0.89315,
                    -1.161606,
                    1.75851,
                    2.9495,
                    -2.178423,
                    4.09781,
                    0.558077
                 },
                {
                    1,
                    0.85615,
                    0.35789,
                    0.0009,
                    0.0,
                    -0.0098,
                    0.00916,
                    -0.00006
                 }
            };

            // A single key array holding the same seven B/Ri values as the first column, in order.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.01, 0.01667, 0.05, 0.1, 0.2, 0.33333, 1.0 });
        }
    }
}
