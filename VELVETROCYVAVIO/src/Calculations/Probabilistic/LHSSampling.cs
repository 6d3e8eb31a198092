/*
 * Produces Latin hypercube samples by driving an R session through R.NET. The constructor gets the
 * shared R engine, loads the lhs package and runs a 10-by-3 trial draw, then sets the static
 * MethodAvailable flag from whether that draw has the expected shape. GenerateSamples hands off to
 * GeneratexSamples. That method asks R for a points-by-n matrix of uniform LHS values, rewrites
 * each column in place through the quantile expression from ProbabilisticHelper.GetRDistribution,
 * and copies the result into a Math.NET matrix. The library-loading command is held in a static
 * field that all instances share.
 */
using System;
using System.Linq;
using System.Text;
using Common.Logging;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using RDotNet;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;

namespace VELVETRO.CYVAVIO.Calculations.Probabilistic
{
    public class LHSSampling : Sampling
    {
        /// <summary>
        /// Only clears the reference, without disposing the R engine itself; GeneratexSamples
        /// fetches the engine again if it finds it null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && engine != null)
            { engine = null; }
        }

        private static readonly ILog _logger = LogManager.GetLogger("LHSSampling");

        REngine engine = null;

        /// <summary>
        /// Static, so it reflects whichever constructor call ran last, not a particular instance.
        /// </summary>
        public static bool MethodAvailable { get => available; set => available = value; }

        static bool available = false;

        /// <summary>
        /// Reads the version from the engine field, so engine must be assigned first. For a
        /// DllVersion such as "3.6.1", the short version is "3.6". The method searches every
        /// directory named lhs under the startup folder and keeps one whose path contains
        /// win-library\3.6\. It then loads the package from that directory's parent, with
        /// backslashes turned into forward slashes for R.
        /// </summary>
        public string FindLHSLibrary(string engineVersion)
        {
            string r = "library('lhs')";

            string[] vercomponents = engine.DllVersion.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            string shortver = string.Empty;
            // A version with fewer than two parts skips the search, and the plain library('lhs')
            // command is kept.
            if (vercomponents != null && vercomponents.Length > 1)
            {
                shortver = vercomponents[0] + "." + vercomponents[1];

                System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath);

                foreach (System.IO.DirectoryInfo dir in d.GetDirectories("lhs", System.IO.SearchOption.AllDirectories))
                {
                    // Each match overwrites r, so the last matching directory in enumeration order
                    // wins.
                    if (dir.FullName.Contains("win-library\\" + shortver + "\\"))
                        { r = string.Format("library('lhs', lib.loc='{0}')", dir.Parent.FullName.Replace("\\", "/")); }
                }
            }

            _logger.Info("Trying to use R library with " + r);
            return r;
        }

        /// <summary>
        /// Shared by all instances and set both by the constructor and by GeneratexSamples when it
        /// has to re-fetch the engine.
        /// </summary>
        static string _library;


        /// <summary>
        /// Never throws: any failure to find or start R is logged, and MethodAvailable is set to
        /// false.
        /// </summary>
        public LHSSampling()
        {
            try
            {
                _logger.Debug("Getting Instance");
                engine = REngine.GetInstance();

                _library = FindLHSLibrary(engine.DllVersion);

                engine.Evaluate(_library);
                engine.Evaluate("MN <- randomLHS(10,3)");
                var numericVector = engine.GetSymbol("MN").AsNumericMatrix().ToArray();
                // The trial draw must come back as exactly 10 rows by 3 columns; any other result
                // marks the method unavailable.
                if (numericVector == null || numericVector.GetLength(0) != 10 || numericVector.GetLength(1) != 3)
                {
                    _logger.Error("Found R but can't use library lhs, try manually running R and \r\n" +
                        "install.packages(c(\"lhs\", \"Rcpp\"))\r\n" +
                        "library('lhs')\r\n" +
                        "MN < -randomLHS(10, 3)");
                    MethodAvailable = false;
                }
                else
                    MethodAvailable = true;

                _logger.Debug("Got Instance " + engine.Filename + " " + engine.DllVersion);
            }
            catch(Exception ex)
            { _logger.Error("Can't find/initialize R", ex); MethodAvailable = false; }
        }

        public override MathNet.Numerics.LinearAlgebra.Matrix<double>
            GenerateSamples(VELVETRO.CYVAVIO.DataModel.Probabilistic.DistributionDataSource dds, int points, out string[] paramlist)
        {
            return GeneratexSamples(dds, points, out paramlist);
        }



        public Matrix<double> GeneratexSamples(VELVETRO.CYVAVIO.DataModel.Probabilistic.DistributionDataSource dds, int points, out string[] paramlist)
        {
            int n = 0;
            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                    ++n;

            paramlist = new string[n];

            StringBuilder sb = new StringBuilder();

            // Covers an instance whose engine was cleared by Dispose.
            if (engine == null)
            {
                engine = REngine.GetInstance();
                _library = FindLHSLibrary(engine.DllVersion);
            }

            // The library command is evaluated again on every call, so the package is loaded even
            // if the R session changed since construction.
            engine.Evaluate(_library);
            engine.Evaluate(string.Format("M <- {0}", points));
            engine.Evaluate(string.Format("N <- {0}", n));
            // randomLHS returns M rows by N columns of values in [0,1], which later get mapped
            // through quantile functions.
            engine.Evaluate("MN <- randomLHS(M,N)");

            // The builder only mirrors the commands already evaluated, so the full R script can be
            // logged.
            sb.AppendLine(_library);
            sb.AppendFormat("M <- {0}", points).AppendLine();
            sb.AppendFormat("N <- {0}", n).AppendLine();
            sb.AppendLine("MN <- randomLHS(M,N)").AppendLine();

            n = 0;
            foreach (Distribution dist in dds)
                if (dist.Use && !string.IsNullOrEmpty(dist.DistributionName))
                {
                    // R columns are 1-based, so C# column n maps to MN[,n+1].
                    string Rcol = string.Format("MN[,{0}]", n + 1);
                    // The template's {0} gets the column, so "qnorm({0}, 100,10)" becomes
                    // "qnorm(MN[,1], 100,10)", and the uniform values turn into normal values.
                    string Rdist = string.Format(ProbabilisticHelper.GetRDistribution(dist), Rcol);
                    engine.Evaluate(string.Format("{0} = {1}", Rcol, Rdist));
                    sb.AppendLine(string.Format("{0} = {1}", Rcol, Rdist));
                    // Names are stored in the same order as the columns, so paramlist[i] labels
                    // column i of the returned matrix.
                    paramlist[n] = dist.Parameter;
                    n++;
                }

            _logger.Debug(sb.ToString());

            var numericVector = engine.GetSymbol("MN").AsNumericMatrix().ToArray();

            return Matrix<double>.Build.DenseOfArray(numericVector);

        }
    }
}
