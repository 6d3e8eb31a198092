/*
 * Sets up a constant one-key table on BaseTabularLookup in its constructor: every row holds a B/Ri
 * key followed by the coefficients A0 to A6 named in InputParameters.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    public class SIFTableAPI579_C6_GP : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableAPI579_C6_GP()
        {
            TableName = @"API579 C6";
            // Column order here is what positions in each TableData row mean: index 0 is B/Ri,
            // index 1 is A0 and index 7 is A6.
            InputParameters = new string[] { @"B/Ri", @"A0", @"A1", @"A2", @"A3", @"A4", @"A5", @"A6" };
            // B/Ri rises row by row from 0.01 to 1. A3 is 0.0 in rows 2 to 5 (B/Ri 0.05 to
            // 0.33333) and nonzero at the two smallest keys and at 1. Example: B/Ri 0.33333 is row
            // index 5, with A0 1.12254 and A6 -0.000096.
            TableData = new double[,]
            {
                {
                    0.01,
                    1.01406,
                    2.57061,
                    1.04038,
                    1.30863,
                    2.14898,
                    2.35421,
                    -0.03242
                 },
                {
                    0.01667,
                    1.0148,
                    0.77427,
                    0.45122,
                    0.47068,
                    0.63519,
                    0.87859,
                    -0.01045
                 },
                {
                    0.05,
                    1.02776,
                    0.01407,
                    0.20228,
                    0.0,
                    0.11182,
                    0.02389,
                    -0.00093
                 },
                {
                    0.1,
                    1.05546,
                    0.16638,
                    0.27428,
                    0.0,
                    0.35344,
                    0.0075,
                    -0.00016
                 },
                {
                    0.2,
                    1.096636,
                    0.226909,
                    0.315056,
                    0.0,
                    0.473274,
                    0.002693,
                    0.00015
                 },
                {
                    0.33333,
                    1.12254,
                    0.25688,
                    0.37136,
                    0.0,
                    0.56994,
                    0.0116,
                    -0.000096
                 },
                {
                    1,
                    1.32435,
                    0.69698,
                    0.40081,
                    0.01554,
                    1.30268,
                    -0.0893,
                    0.018523
                 }
            };

            // One key column, so UniqueKeys holds a single array whose seven values match the
            // first column row for row.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.01, 0.01667, 0.05, 0.1, 0.2, 0.33333, 1.0 });
        }
    }
}
