/*
 * Defines a fixed two-key lookup table on BaseTabularLookup, built in the constructor. Each row
 * pairs an a/R value and an a/c value with four results named Mm(Deepest), Mm(Surface),
 * Mb(Deepest) and Mb(Surface). The rows cover every combination of six a/R values and four a/c
 * values, and UniqueKeys lists those values per key column.
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.TabularData;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Each instance builds its own arrays, so edits to one instance's table do not reach another.
    /// </summary>
    public class SIFTableBS7910_M10_M11_MurakamiRoundBarTable : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M10_M11_MurakamiRoundBarTable()
        {
            // TableName names both M10 and M11 in one string; this table is separate from
            // SIFTableBS7910_M11, whose keys are B/Ri and a/B.
            TableName = @"Murakami Round bar M10/M11";
            // Column names in row order; Deepest comes before Surface here, the reverse of
            // SIFTable3_RajuNewman_FractureMechanics17, so code reading results by position has to
            // use this order for this table.
            InputParameters = new string[] { @"a/R", @"a/c", @"Mm(Deepest)", @"Mm(Surface)", @"Mb(Deepest)", @"Mb(Surface)" };
            // Twenty-four rows grouped by a/R, with a/c cycling 0.2, 0.4, 0.6, 1.0 inside each
            // group, so the row index is 4 times the a/R position plus the a/c position. Example:
            // a/R 0.4 (position 2) with a/c 0.6 (position 2) gives row 10, whose Mm(Deepest) is
            // 0.751 and Mm(Surface) 0.649. The a/c steps skip 0.8, so the gap from 0.6 to 1.0 is
            // twice the others.
            TableData = new double[,]
            {
                {
                    0.1,
                    0.2,
                    0.52,
                    0.114,
                    0.489,
                    0.107
                 },
                {
                    0.1,
                    0.4,
                    0.594,
                    0.315,
                    0.558,
                    0.305
                 },
                {
                    0.1,
                    0.6,
                    0.637,
                    0.525,
                    0.599,
                    0.511
                 },
                {
                    0.1,
                    1.0,
                    0.646,
                    0.717,
                    0.604,
                    0.702
                 },
                {
                    0.2,
                    0.2,
                    0.599,
                    0.2,
                    0.523,
                    0.172
                 },
                {
                    0.2,
                    0.4,
                    0.634,
                    0.353,
                    0.554,
                    0.321
                 },
                {
                    0.2,
                    0.6,
                    0.668,
                    0.565,
                    0.582,
                    0.529
                 },
                {
                    0.2,
                    1.0,
                    0.674,
                    0.792,
                    0.582,
                    0.755
                 },
                {
                    0.4,
                    0.2,
                    0.76,
                    0.358,
                    0.567,
                    0.254
                 },
                {
                    0.4,
                    0.4,
                    0.755,
                    0.498,
                    0.564,
                    0.384
                 },
                {
                    0.4,
                    0.6,
                    0.751,
                    0.649,
                    0.558,
                    0.537
                 },
                {
                    0.4,
                    1.0,
                    0.723,
                    0.88,
                    0.526,
                    0.779
                 },
                {
                    0.6,
                    0.2,
                    0.993,
                    0.587,
                    0.629,
                    0.349
                 },
                {
                    0.6,
                    0.4,
                    0.959,
                    0.685,
                    0.608,
                    0.44
                 },
                {
                    0.6,
                    0.6,
                    0.913,
                    0.84,
                    0.576,
                    0.591
                 },
                {
                    0.6,
                    1.0,
                    0.809,
                    1.067,
                    0.491,
                    0.849
                 },
                {
                    0.8,
                    0.2,
                    1.357,
                    0.946,
                    0.731,
                    0.477
                 },
                {
                    0.8,
                    0.4,
                    1.288,
                    1.04,
                    0.695,
                    0.56
                 },
                {
                    0.8,
                    0.6,
                    1.191,
                    1.116,
                    0.638,
                    0.657
                 },
                {
                    0.8,
                    1.0,
                    0.952,
                    1.387,
                    0.482,
                    0.961
                 },
                {
                    1.0,
                    0.2,
                    1.97,
                    1.525,
                    0.91,
                    0.657
                 },
                {
                    1.0,
                    0.4,
                    1.855,
                    1.646,
                    0.858,
                    0.751
                 },
                {
                    1.0,
                    0.6,
                    1.639,
                    1.648,
                    0.754,
                    0.825
                 },
                {
                    1.0,
                    1.0,
                    1.213,
                    1.982,
                    0.523,
                    1.173
                 }
            };

            // One ascending array per key column, in the order the key columns appear in each row.
            UniqueKeys = new List<double[]>();
            // The six a/R values, the outer grouping of the rows.
            UniqueKeys.Add(new double[] { 0.1, 0.2, 0.4, 0.6, 0.8, 1.0 });
            // The four a/c values, which repeat inside each a/R group; 6 times 4 gives the 24
            // rows.
            UniqueKeys.Add(new double[] { 0.2, 0.4, 0.6, 1.0 });
        }
    }
}
