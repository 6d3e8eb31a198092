/*
 * Turns a stress distribution given as polynomial coefficients into the weighted stress terms YσW
 * and YσSW, using BS 7910 weight-function tables. WeightFunctionQ17 sums powers of a/B against
 * tabulated factors for two crack-front points. WeightFunctionQ19 integrates the polynomial times
 * a tabulated kernel over the depth with MathNet. Both write into the Result passed in and build
 * their lookup table on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.WeightFunctions
{
    public class WeightFunctions
    {
        /// <summary>
        /// Indexes table M1_2 by a/2c and a/B and forms two sums over i of polynomial[i]·(a/B)^i,
        /// one against the f_is factors and one against the f_id factors, using at most six terms.
        /// Example: polynomial {100, 20} with a/B = 0.25 gives 100·f0s + 5·f1s as the first sum.
        /// </summary>
        public static double WeightFunctionQ17(double[] polynomial, IVMFlaw ViewModel, Result Results)
        {
            var a = (decimal) ViewModel.a;
            var c = (decimal) ViewModel.Flaw.c;
            var B = (decimal) ViewModel.Flaw.B;

            var rX = a/B;

            SIFTableBS7910_M1_2 pTable = new SIFTableBS7910_M1_2();
            Dictionary<string ,double> indices = new Dictionary<string, double>()
            {
                {"a/2c",(double)(a/(2*c))},
                {"a/B",(double)(rX)}
            };
            var vResults = (Dictionary<string, double>)pTable.InterpolateData(indices);

            string[] ndSymbols = {"f0d","f1d","f2d","f3d","f4d","f5d" };
            string[] sSymbols = {"f0s","f1s","f2s","f3s","f4s","f5s" };
            double mbResult = 0;
            double mmResult = 0;
            for (int i = 0; i < Math.Min(sSymbols.Length, polynomial.Length); i++)
            {
                mbResult += polynomial[i]* Math.Pow((double) rX, i) * vResults[sSymbols[i]];
                mmResult += polynomial[i]* Math.Pow((double) rX, i) * vResults[ndSymbols[i]];
            }

            // The suffixes follow whichever Mm or KI key pair Results already holds, falling back
            // to 0 and 90; the first name always gets the f_is sum and the second the f_id sum.
            var names = new[]{"0","90"};
            if (Results.dResults.ContainsKey("Mm(0)") && Results.dResults.ContainsKey("Mm(90)")) 
                names = new[]{"0","90"};
            else if (Results.dResults.ContainsKey("Mm(Inside)") && Results.dResults.ContainsKey("Mm(Outside)")) 
                names = new[]{"Inside","Outside"};
            else if (Results.dResults.ContainsKey("Mm(Surface)") && Results.dResults.ContainsKey("Mm(Deepest)")) 
                names = new[]{"Surface","Deepest"};
            else if (Results.dResults.ContainsKey("KI(Inside)") && Results.dResults.ContainsKey("KI(Outside)")) 
                names = new[]{"Inside", "Outside"};
            Results.AddResult($"YσW({names[0]})", mbResult);
            Results.AddResult($"YσW({names[1]})", mmResult);

            // Surface picks the f_is sum and deepest the f_id sum; any other location uses Theta,
            // where 0 picks the f_is sum.
            if (ViewModel.Flaw.FlawLocation == FlawLocation.surface) return mbResult;
            if (ViewModel.Flaw.FlawLocation == FlawLocation.deepest) return mmResult;
            return ViewModel.Flaw.Theta == 0 ? mbResult : mmResult;
        }

        public static double WeightFunctionQ19(double[] polynomial, IVMFlaw ViewModel, Result Results)
        {
            var a = (decimal) ViewModel.a;
            var c = (decimal) ViewModel.Flaw.c;
            var B = (decimal) ViewModel.Flaw.B;

            var rX = a/B;

            SIFTableBS7910_M3 pTable = new SIFTableBS7910_M3();
            Dictionary<string, double> indices = new Dictionary<string, double>()
            {
                {"a/B", (double) rX},
            };
            // Five interpolated values, skipping the first in the order Values yields them, become
            // the kernel coefficients; the integral is then divided by π·a·√2.
            var vResults = (Dictionary<string, double>) pTable.InterpolateData(indices);
            var f = new double[5];
            Array.Copy(vResults.Values.ToArray(),1,f,0,5);
            double altBX = (Math.PI * ((ViewModel.a) * Math.Sqrt(2)));

            double sigmaW = GetWf(polynomial, ViewModel, f)/altBX;
            Results.AddResult($"YσSW",sigmaW);
            return sigmaW;
        }

        /// <summary>
        /// Integrates over x from 0 to a the polynomial evaluated at x/B times Σ f_i·(1 - x/a)^(i -
        /// 0.5) for i = 0 to 4; the i = 0 term grows without bound as x nears a.
        /// </summary>
        private static double GetWf(double[] polynomial, IVMFlaw ViewModel, double[] Q13Parameters)
        {
            Func<double, double> pol = x =>
            {
                var rX = x/ViewModel.Flaw.B;
                double rF = 0;
                for (int i = 0; i < 5; i++)
                {
                    rF += Q13Parameters[i]* Math.Pow(1 - x / ViewModel.a, i - 0.5);
                }
                return Polynomial.Evaluate(rX,polynomial) * rF;
            };
            return Integrate.OnClosedInterval(pol, 0, ViewModel.a);
        }
    }
}
