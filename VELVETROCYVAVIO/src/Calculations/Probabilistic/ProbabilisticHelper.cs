/*
 * Shared support for the samplers. It maps distribution names to Math.NET distributions or to R
 * quantile templates, and sorts parameter names by whether they may be negative or must lie in
 * [0,1]. It draws Monte Carlo sample matrices and plot data, rejecting values out of range. The
 * matrix methods select distributions the same way, with Use set and a non-empty name, and return
 * parameter names in column order. It also reports whether any used parameter is in a fixed list
 * of names.
 */
using System;
using System.Linq;
using System.Globalization;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Distributions;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.Types.PlotData;

namespace VELVETRO.CYVAVIO.Calculations.Probabilistic
{
    public class ProbabilisticHelper
    {
        /// <summary>
        /// Names are matched case-insensitively after trimming, and an unrecognised name returns
        /// null. Exponential takes only p1.
        /// </summary>
        public static IContinuousDistribution GetDistribution(string distribution, double p1, double p2)
        {
            IContinuousDistribution d = null;
            
            switch (distribution.ToLower().Trim())
            {
                case "normal":
                    d = new Normal(p1, p2);
                    break;
                case "log-normal":
                    d = new LogNormal(p1, p2);
                    break;
                case "exponential":
                    d = new Exponential(p1);
                    break;
                case "beta":
                    d = new Beta(p1, p2);
                    break;
                case "weibull":
                    d = new Weibull(p1, p2);
                    break;
            }

            return d;
        }

        /// <summary>
        /// Names the two ratio parameters whose samples must fall in [0,1]; the comparison ignores
        /// case.
        /// </summary>
        public static bool IsBounded(string p)
        {
            if (p.Equals("sy/su (fixed sy)", StringComparison.CurrentCultureIgnoreCase) ||
              p.Equals("sy/su (fixed su)", StringComparison.CurrentCultureIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Case-sensitive. Any name starting with P or Q, "ln(A1)", or one of the listed names may
        /// take negative values; every other parameter is kept above zero by the samplers.
        /// </summary>
        public static bool CanBeNegative(string p)
        {
            if (p.StartsWith("P") || p.StartsWith("Q"))
                return true;

            if (p.Equals("ln(A1)"))
                return true;

            if (new string[] { "S0", "S1", "S2", "S3", "S4", "S5", "P0", "P1", "P2", "P3", "P4", "P5" }.Contains(p))
                return true;

            return false;
        }

        /// <summary>
        /// Uses the same filter and order as the sample generators, so the names line up with
        /// matrix columns.
        /// </summary>
        public static string[] ParameterList(VELVETRO.CYVAVIO.DataModel.Probabilistic.DistributionDataSource dds)
        {
            int n = 0;
            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                    ++n;

            string[] paramlist = new string[n];

            n = 0;
            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                {
                    paramlist[n] = dist.Parameter;
                    n++;
                }

            return paramlist;
        }

        public static Matrix<double> GenerateSamples(VELVETRO.CYVAVIO.DataModel.Probabilistic.DistributionDataSource dds, int points, out string[] paramlist)
        {
            int n = 0;
            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                    ++n;

            Matrix<double> M = Matrix<double>.Build.Dense(points, n);
            paramlist = new string[n];

            n = 0;

            int counter = 0;

            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                {
                    IContinuousDistribution d = GetDistribution(dist.DistributionName, dist.Value1, dist.Value2);

                    double[] samples = new double[points];


                    #region get samples
                    // An unrestricted parameter is filled in one call with no rejection.
                    if (CanBeNegative(dist.Parameter) && !IsBounded(dist.Parameter))
                        d.Samples(samples);
                    else
                    {
                        // When stopLoop is true, a draw must be strictly positive, so zero is
                        // rejected too.
                        bool stopLoop = !CanBeNegative(dist.Parameter);
                        bool bounded = IsBounded(dist.Parameter);
                        int counts = 0;
                        counter = 0;
                        while (counts < points)
                        {
                            counter++;
                            // The counter restarts for each column and counts every draw. With
                            // points = 100, up to 300 draws are allowed, and the 301st attempt
                            // throws.
                            if (counter > points * 3)
                                throw new Exception("Over 3x as many points violating limits generated as required. Review distribution");

                            // A rejected draw stays in samples[counts] until the next draw
                            // overwrites it, because counts does not advance.
                            samples[counts] = d.Sample();

                            // A draw is accepted if it is positive whenever positivity is
                            // required, and lies in [0,1] whenever the parameter is bounded. The
                            // two bounded ratio names are also not allowed to be negative, so
                            // their values end up in (0,1].
                            if (!(stopLoop) || ((samples[counts] > 0)))
                                if (!(((samples[counts] < 0) || (samples[counts] > 1)) && bounded))
                                    counts++;
                        }
                    }
                    #endregion

                    M.SetColumn(n, samples);
                    paramlist[n] = dist.Parameter;
                    n++;
                }

            return M;
        }

        /// <summary>
        /// Each point pairs a random draw X with its CDF value Y1 and its density Y2. The points
        /// stay in draw order, not sorted. The same positivity and [0,1] rejection rules apply, and
        /// the same 3x cap on draws.
        /// </summary>
        public static ProbabilisticPlotData GenerateSamplesForPlotting(Distribution distrib, long points)
        {
            ProbabilisticPlotData data = new ProbabilisticPlotData();
            data.X = new double[points];
            data.Y1 = new double[points];
            data.Y2 = new double[points];

            #region get samples

            IContinuousDistribution d = GetDistribution(distrib.DistributionName, distrib.Value1, distrib.Value2);

            int counts = 0;
            long counter = 0;
            while (counts < points)
            {
                counter++;
                if (counter > points * 3)
                    throw new Exception("Over 3x as many points violating limits generated as required. Review distribution");

                data.X[counts] = d.Sample();
                data.Y1[counts] = d.CumulativeDistribution(data.X[counts]);
                data.Y2[counts] = d.Density(data.X[counts]);

                bool stopLoop = !CanBeNegative(distrib.Parameter);
                bool bounded = IsBounded(distrib.Parameter);
                if (!(stopLoop) || ((data.X[counts] > 0)))
                    if (!(((data.X[counts] < 0) || (data.X[counts] > 1)) && bounded))
                        counts++;
            }
            #endregion

            data.Parameter = distrib.Parameter;
            return data;
        }


        /// <summary>
        /// The cases match GetDistribution's names and parameter order, so LHS and Monte Carlo
        /// sampling read Value1 and Value2 the same way.
        /// </summary>
        public static string GetRDistribution(Distribution dd)
        {
            string r = "";
            switch (dd.DistributionName.ToLower().Trim())
            {
                case "normal":
                    // The {0} placeholder is put back in as a literal so the caller can fill in
                    // the R column with a second string.Format, e.g. "qnorm({0}, 100,10)". Numbers
                    // are formatted in the invariant culture, so R always sees a decimal point.
                    r = string.Format(CultureInfo.InvariantCulture, "qnorm({2}0{3}, {0},{1})", dd.Value1, dd.Value2, "{", "}");
                    break;
                case "log-normal":
                    r = string.Format(CultureInfo.InvariantCulture, "qlnorm({2}0{3}, {0},{1})", dd.Value1, dd.Value2, "{", "}");
                    break;
                case "exponential":
                    // As in GetDistribution, only Value1 is used here, passed as R's rate
                    // argument.
                    r = string.Format(CultureInfo.InvariantCulture, "qexp({1}0{2}, {0})", dd.Value1, "{", "}");
                    break;
                case "beta":
                    r = string.Format(CultureInfo.InvariantCulture, "qbeta({2}0{3}, {0},{1})", dd.Value1, dd.Value2, "{", "}");
                    break;
                case "weibull":
                    r = string.Format(CultureInfo.InvariantCulture, "qweibull({2}0{3}, {0},{1})", dd.Value1, dd.Value2, "{", "}");
                    break;
            }
            // Empty when no case matches.
            return r;
        }

        /// <summary>
        /// Exact match against six names, ignoring case.
        /// </summary>
        static bool CanAffectFAD(string parameter)
        {
            string[] possibles = new string[] { "sy", "su", "sy/su (fixed sy)", "sy/su (fixed su)", "E", "poissons" };

            bool canaff = false;
            foreach (string s in possibles)
            {
                if (string.Compare(parameter,s,true)==0)
                { canaff = true; break; }
            }

            return canaff;
        }

        /// <summary>
        /// Returns true as soon as any used distribution has a matching parameter, and false for an
        /// empty source. This filter checks Parameter, not DistributionName.
        /// </summary>
        public static bool CanAffectFAD(DistributionDataSource dds)
        {
            bool canaffect = false;

            foreach (Distribution dist in dds)
            {
                if (dist.Use && !string.IsNullOrEmpty(dist.Parameter))
                {
                    canaffect = CanAffectFAD(dist.Parameter);
                    if (canaffect)
                        break;
                }
            }

            return canaffect;
        }
    }
}
