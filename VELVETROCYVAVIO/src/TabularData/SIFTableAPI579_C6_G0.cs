/*
 * Defines a fixed one-key lookup table on BaseTabularLookup, filled in the constructor. Each of
 * its seven rows gives a B/Ri value followed by seven coefficients named A0 to A6, in the column
 * order InputParameters lists.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.TabularData
{
    public class SIFTableAPI579_C6_G0 : BaseTabularLookup, ITabularDataLookup
    {
        public SIFTableAPI579_C6_G0()
        {
            TableName = @"API579 C6 G0";
            // Column 0 is the key and columns 1 to 7 the values, so each row holds eight numbers.
            InputParameters = new string[] { @"B/Ri", @"A0", @"A1", @"A2", @"A3", @"A4", @"A5", @"A6" };
            // Rows run in ascending B/Ri order from 0.01 to 1, and A3 is 0.0 in every row of this
            // table. Example: B/Ri 0.1 is row index 3, whose A0 is 1.00856 and A4 is 0.26871.
            TableData = new double[,]
            {
                {
                    0.01,
                    1.00762,
                    -0.1785,
                    0.16144,
                    0.0,
                    -0.15252,
                    0.05888,
                    -0.00309
                 },
                {
                    0.01667,
                    1.00764,
                    0.01352,
                    0.17941,
                    0.0,
                    0.06437,
                    0.02407,
                    -0.00105
                 },
                {
                    0.05,
                    1.00848,
                    0.01136,
                    0.19463,
                    0.0,
                    0.07358,
                    0.02742,
                    -0.00114
                 },
                {
                    0.1,
                    1.00856,
                    0.14934,
                    0.2433,
                    0.0,
                    0.26871,
                    0.00936,
                    -0.00025
                 },
                {
                    0.2,
                    1.00475,
                    0.10738,
                    0.22909,
                    0.0,
                    0.22398,
                    0.01248,
                    -0.00026
                 },
                {
                    0.33333,
                    1.00566,
                    0.27991,
                    0.28673,
                    0.0,
                    0.4837,
                    -0.012079,
                    0.001377
                 },
                {
                    1,
                    0.9944,
                    -0.0951,
                    0.22571,
                    0.0,
                    0.12524,
                    0.02997,
                    0.002957
                 }
            };

            // The single key array repeats the first TableData column entry for entry, so there
            // are as many keys as rows, seven.
            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new double[] { 0.01, 0.01667, 0.05, 0.1, 0.2, 0.33333, 1.0 });
        }
    }
}
