/*
 * Defines a fixed two-key lookup table on BaseTabularLookup, built in the constructor: each row
 * pairs a B/Ri value and an a/B value with two results named Mm and Mb.
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.TabularData;

namespace VELVETRO.CYVAVIO.TabularData
{
    public class SIFTableBS7910_M11 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableBS7910_M11()
        {
            TableName = @"M11";
            InputParameters = new string[] { @"B/Ri", @"a/B", @"Mm", @"Mb" };
            // Ten rows, five per B/Ri value, with a/B stepping 0.0 to 0.8 inside each, so the row
            // index is 5 times the B/Ri position plus the a/B position. Example: B/Ri 0.2
            // (position 1) with a/B 0.6 (position 3) gives row 8, Mm 1.804 and Mb 0.65. At a/B 0.0
            // both groups give 1.122 for Mm and Mb.
            TableData = new double[,]
            {
                {
                    0.1,
                    0.0,
                    1.122,
                    1.122
                 },
                {
                    0.1,
                    0.2,
                    1.261,
                    0.954
                 },
                {
                    0.1,
                    0.4,
                    1.582,
                    0.909
                 },
                {
                    0.1,
                    0.6,
                    2.091,
                    0.81
                 },
                {
                    0.1,
                    0.8,
                    2.599,
                    0.6
                 },
                {
                    0.2,
                    0.0,
                    1.122,
                    1.122
                 },
                {
                    0.2,
                    0.2,
                    1.215,
                    0.933
                 },
                {
                    0.2,
                    0.4,
                    1.446,
                    0.81
                 },
                {
                    0.2,
                    0.6,
                    1.804,
                    0.65
                 },
                {
                    0.2,
                    0.8,
                    2.28,
                    0.411
                 }
            };

            // Keys per column in column order: two B/Ri values, then five a/B values, 2 times 5
            // matching the ten rows.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.1, 0.2 });
            UniqueKeys.Add(new double[] { 0.0, 0.2, 0.4, 0.6, 0.8 });
        }
    }
}
