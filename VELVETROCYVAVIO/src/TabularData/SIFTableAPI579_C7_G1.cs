/*
 * Fills a constant BaseTabularLookup table in the constructor: B/Ri is the key and each row
 * carries seven coefficients A0 to A6.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    public class SIFTableAPI579_C7_G1 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableAPI579_C7_G1()
        {
            TableName = @"API579 C6 G1";
            // Each TableData row has eight entries in this order, B/Ri first.
            InputParameters = new string[] { @"B/Ri", @"A0", @"A1", @"A2", @"A3", @"A4", @"A5", @"A6" };
            // Rows ascend in B/Ri from 0.01 to 1. A3 is nonzero at B/Ri 0.01, 0.01667 and 0.1 and
            // 0.0 in the other four rows, and A4 turns negative only at B/Ri 1. Example: B/Ri 0.01
            // is row index 0, with A1 7.9301, the largest A1 in the table.
            TableData = new double[,]
            {
                {
                    0.01,
                    0.99951,
                    7.9301,
                    4.19681,
                    1.91115,
                    9.11712,
                    3.41264,
                    0.50331
                 },
                {
                    0.01667,
                    0.99503,
                    2.65941,
                    1.23398,
                    0.25007,
                    3.2505,
                    0.52634,
                    0.07082
                 },
                {
                    0.05,
                    0.99285,
                    0.78601,
                    0.49022,
                    0.0,
                    1.02027,
                    0.10866,
                    0.00155
                 },
                {
                    0.1,
                    0.99922,
                    1.71368,
                    0.61207,
                    0.07555,
                    1.97385,
                    0.14237,
                    0.03116
                 },
                {
                    0.2,
                    0.99819,
                    0.66559,
                    0.34386,
                    0.0,
                    0.73742,
                    0.0976,
                    0.00033
                 },
                {
                    0.33333,
                    1.00087,
                    0.92895,
                    0.3338,
                    0.0,
                    0.95697,
                    0.08798,
                    0.00013
                 },
                {
                    1,
                    0.9985,
                    0.05834,
                    0.01687,
                    0.0,
                    -0.051282,
                    0.01085,
                    0.00022
                 }
            };

            // The key array repeats the seven B/Ri values of the first column in the same order,
            // so keys and rows correspond one to one.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.01, 0.01667, 0.05, 0.1, 0.2, 0.33333, 1.0 });
        }
    }
}
