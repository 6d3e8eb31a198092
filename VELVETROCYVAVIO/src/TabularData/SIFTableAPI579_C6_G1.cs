/*
 * Builds a constant one-key lookup table on BaseTabularLookup in the constructor, with B/Ri as the
 * key and seven coefficients A0 to A6 per row in InputParameters order.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    public class SIFTableAPI579_C6_G1 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableAPI579_C6_G1()
        {
            TableName = @"API579 table C6 G1";
            // Eight names for eight columns per row: the B/Ri key first, then A0 through A6.
            InputParameters = new string[] { @"B/Ri", @"A0", @"A1", @"A2", @"A3", @"A4", @"A5", @"A6" };
            // Seven rows in ascending B/Ri order from 0.01 to 1; unlike SIFTableAPI579_C6_G0, A3
            // is nonzero in the first five rows and 0.0 only at B/Ri 0.33333 and 1, and several
            // coefficients are negative, such as A2 at -0.2852 for B/Ri 0.05. Example: B/Ri 0.2 is
            // row index 4, with A0 0.00012.
            TableData = new double[,]
            {
                {
                    0.01,
                    0.0003,
                    2.72894,
                    0.42432,
                    1.69848,
                    13.87692,
                    3.71258,
                    0.07381
                 },
                {
                    0.01667,
                    0.00155,
                    1.96534,
                    0.17648,
                    1.46729,
                    9.45266,
                    3.82985,
                    0.01886
                 },
                {
                    0.05,
                    0.00382,
                    0.78482,
                    -0.2852,
                    0.74773,
                    1.89059,
                    2.2748,
                    -0.0046
                 },
                {
                    0.1,
                    0.00353,
                    0.54229,
                    -0.148882,
                    0.4194,
                    1.26399,
                    1.19395,
                    0.00593
                 },
                {
                    0.2,
                    0.00012,
                    0.50647,
                    0.24634,
                    0.34342,
                    3.0598,
                    0.79449,
                    0.01866
                 },
                {
                    0.33333,
                    0.01447,
                    0.17988,
                    0.01463,
                    0.0,
                    -0.029591,
                    0.00541,
                    0.0
                 },
                {
                    1,
                    0.00359,
                    0.13779,
                    0.01744,
                    0.0,
                    -0.065443,
                    0.01635,
                    0.00031
                 }
            };

            // The key array lists the same seven B/Ri values as the first column, in the same
            // order.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.01, 0.01667, 0.05, 0.1, 0.2, 0.33333, 1.0 });
        }
    }
}
