/*
 * Defines a fixed two-key lookup table on BaseTabularLookup, built entirely in the constructor.
 * Each row pairs an a/2R value and an a/c value with four results named Mm(Surface), Mm(Deepest),
 * Mb(Surface) and Mb(Deepest).
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.TabularData;

namespace VELVETRO.CYVAVIO.TabularData
{
    /// <summary>
    /// Each instance builds its own arrays, so changing one instance's TableData leaves other
    /// instances untouched.
    /// </summary>
    public class SIFTable3_RajuNewman_FractureMechanics17 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTable3_RajuNewman_FractureMechanics17()
        {
            TableName = @"Raju and Newman Fracture mechanics";
            // Names the six columns in the order they sit in each row; here the Surface value
            // comes before the Deepest one, the reverse of
            // SIFTableBS7910_M10_M11_MurakamiRoundBarTable.
            InputParameters = new string[] { @"a/2R", @"a/c", @"Mm(Surface)", @"Mm(Deepest)", @"Mb(Surface)", @"Mb(Deepest)" };
            // Fifteen rows form a full 5 by 3 grid: rows 0 to 4 hold a/c 0.6, rows 5 to 9 a/c 0.8
            // and rows 10 to 14 a/c 1, with a/2R running 0.05 to 0.35 inside each group, so the
            // row index is 5 times the a/c position plus the a/2R position. Example: a/2R 0.2
            // (position 2) with a/c 0.8 (position 1) gives row 7, whose Mm(Surface) is 0.846.
            TableData = new double[,]
            {
                {
                    0.05,
                    0.6,
                    0.731,
                    0.867,
                    0.71,
                    0.811
                 },
                {
                    0.125,
                    0.6,
                    0.782,
                    0.921,
                    0.707,
                    0.773
                 },
                {
                    0.2,
                    0.6,
                    0.884,
                    1.031,
                    0.712,
                    0.771
                 },
                {
                    0.275,
                    0.6,
                    1.041,
                    1.226,
                    0.724,
                    0.815
                 },
                {
                    0.35,
                    0.6,
                    1.187,
                    1.437,
                    0.686,
                    0.827
                 },
                {
                    0.05,
                    0.8,
                    0.743,
                    0.744,
                    0.725,
                    0.694
                 },
                {
                    0.125,
                    0.8,
                    0.776,
                    0.763,
                    0.718,
                    0.635
                 },
                {
                    0.2,
                    0.8,
                    0.846,
                    0.797,
                    0.725,
                    0.585
                 },
                {
                    0.275,
                    0.8,
                    0.941,
                    0.865,
                    0.733,
                    0.56
                 },
                {
                    0.35,
                    0.8,
                    1.064,
                    0.978,
                    0.732,
                    0.551
                 },
                {
                    0.05,
                    1,
                    0.736,
                    0.645,
                    0.719,
                    0.598
                 },
                {
                    0.125,
                    1,
                    0.757,
                    0.647,
                    0.71,
                    0.533
                 },
                {
                    0.2,
                    1,
                    0.803,
                    0.661,
                    0.708,
                    0.477
                 },
                {
                    0.275,
                    1,
                    0.864,
                    0.692,
                    0.706,
                    0.435
                 },
                {
                    0.35,
                    1,
                    0.94,
                    0.749,
                    0.705,
                    0.401
                 }
            };

            // One ascending array per key column, in column order: five a/2R values, then three
            // a/c values; 5 times 3 matches the 15 rows.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.05, 0.125, 0.2, 0.275, 0.35 });
            UniqueKeys.Add(new double[] { 0.6, 0.8, 1.0 });
        }
    }
}
