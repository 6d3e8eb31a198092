/*
 * Supplies BaseTabularLookup with a constant table set up in the constructor, keyed by B/Ri with
 * seven coefficients A0 to A6 in each row.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    public class SIFTableAPI579_C7_G0 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableAPI579_C7_G0()
        {
            TableName = @"API579 C6 G0";
            // The key sits at index 0 of each row and A0 to A6 at indices 1 to 7, in the order
            // named here.
            InputParameters = new string[] { @"B/Ri", @"A0", @"A1", @"A2", @"A3", @"A4", @"A5", @"A6" };
            // Seven rows sorted by ascending B/Ri, 0.01 to 1; A3 is 0.0 in every row. Example: the
            // last row, B/Ri 1 at index 6, has A0 0.98779 and A1 0.42725.
            TableData = new double[,]
            {
                {
                    0.01,
                    1.00454,
                    0.39225,
                    0.08647,
                    0.0,
                    -0.0207,
                    0.03061,
                    -0.00099
                 },
                {
                    0.01667,
                    1.00466,
                    0.48166,
                    0.16868,
                    0.0,
                    0.12401,
                    0.02958,
                    -0.00025
                },
                {
                    0.05,
                    0.99683,
                    0.33814,
                    0.09133,
                    0.0,
                    -0.017405,
                    0.02798,
                    -0.00049
                },
                {
                    0.1,
                    0.99473,
                    0.51025,
                    0.18541,
                    0.0,
                    0.16877,
                    0.03003,
                    0.000233
                },
                {
                    0.2,
                    0.99533,
                    0.58582,
                    0.21128,
                    0.0,
                    0.23079,
                    0.03744,
                    -0.00013
                },
                {
                    0.33333,
                    0.99615,
                    1.42209,
                    0.68983,
                    0.0,
                    1.11375,
                    0.08548,
                    0.000444
                },
                {
                    1,
                    0.98779,
                    0.42725,
                    0.04842,
                    0.0,
                    0.05363,
                    0.01217,
                    0.000553
                 }
            };

            // The key array matches the B/Ri column value for value, giving seven keys for seven
            // rows; 0.01667 and 0.33333 are written the same way in both places.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.01, 0.01667, 0.05, 0.1, 0.2, 0.33333, 1.0 });
        }
    }
}
