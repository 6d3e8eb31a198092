/*
 * Lookup table with one input, a/2r from 0 to 1 in steps of 0.05, and one output, X lower bound,
 * which falls from 1 to 0 across 21 rows. UniqueKeys lists the same 21 input values as the table's
 * first column.
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.TabularData;

namespace VELVETRO.CYVAVIO.Calculations.TabularData
{
    public class REFTableBS7910P2 : BaseTabularLookup, ITabularDataLookup
    {
        public REFTableBS7910P2()
        {
            TableName = "P2";
            InputParameters = new[] { "a/2r", "X lower bound" };
            TableData = new[,]
{
{0.00,1},
{0.05,0.958},
{0.10,0.889},
{0.15,0.810},
{0.20,0.725},
{0.25,0.640},
{0.30,0.556},
{0.35,0.475},
{0.40,0.400},
{0.45,0.329},
{0.50,0.265},
{0.55,0.208},
{0.60,0.158},
{0.65,0.116},
{0.70,0.080},
{0.75,0.0516},
{0.80,0.030},
{0.85,0.0148},
{0.90,0.0055},
{0.95,0.001},
{1.00,0.000}
};

            UniqueKeys = new List<double[]>();
            UniqueKeys.Add(new[] { 0.00, 0.05, 0.10, 0.15, 0.20, 0.25, 0.30,
0.35, 0.40, 0.45, 0.50, 0.55, 0.60, 0.65, 0.70, 0.75, 0.80, 0.85, 0.90, 0.95,
1.00 }
);
        }
    }
}
