// Stand-in for R.NET's REngine (RDotNet): instead of hosting R in the process it keeps the
// statements handed to Evaluate and runs them with Debian's Rscript when a symbol is read.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace RDotNet
{
    /// <summary>
    /// One engine per process, as R.NET has. Every GetSymbol runs all statements evaluated so far
    /// in a new Rscript process, so random draws are made afresh on each read.
    /// </summary>
    public class REngine : IDisposable
    {
        private const string Marker = "@@RDotNet-symbol@@";

        private static REngine _instance;

        private readonly List<string> _statements = new List<string>();

        /// <summary>
        /// How many statements ran without error at the last read.
        /// </summary>
        private int _ran;

        private REngine(string filename)
        {
            Filename = filename;
            DllVersion = Run("cat(R.version$major, R.version$minor, sep='.')").Trim();
        }

        /// <summary>
        /// The Rscript program that runs the statements.
        /// </summary>
        public string Filename { get; private set; }

        /// <summary>
        /// R's version, e.g. "4.2.2".
        /// </summary>
        public string DllVersion { get; private set; }

        /// <summary>
        /// Throws where no Rscript is on the PATH.
        /// </summary>
        public static REngine GetInstance()
        {
            if (_instance == null)
            {
                string rscript = (Environment.GetEnvironmentVariable("PATH") ?? "")
                    .Split(Path.PathSeparator)
                    .Where(dir => dir.Length > 0)
                    .SelectMany(dir => new[] { Path.Combine(dir, "Rscript"), Path.Combine(dir, "Rscript.exe") })
                    .FirstOrDefault(File.Exists);
                if (rscript == null)
                    throw new InvalidOperationException("R is not installed: no Rscript on the PATH");
                _instance = new REngine(rscript);
            }
            return _instance;
        }

        public void Evaluate(string statement)
        {
            _statements.Add(statement);
        }

        /// <summary>
        /// Runs the statements so far and reads back the named value as a matrix (a vector gives
        /// one column). Where R fails, the statements since the last read are dropped, so that,
        /// as in R.NET, a failed statement leaves the engine usable.
        /// </summary>
        public SymbolicExpression GetSymbol(string name)
        {
            string script = string.Join("\n", _statements) + "\n" +
                string.Format("x <- as.matrix(get('{0}'))\ncat('{1}', dim(x), sprintf('%.17g', x), sep='\\n')", name, Marker);
            string[] lines;
            try
            {
                lines = Run(script).Split('\n');
            }
            catch (InvalidOperationException)
            {
                _statements.RemoveRange(_ran, _statements.Count - _ran);
                throw;
            }
            _ran = _statements.Count;
            int start = Array.LastIndexOf(lines, Marker) + 1;
            int rows = int.Parse(lines[start]), columns = int.Parse(lines[start + 1]);
            double[,] values = new double[rows, columns];
            // R writes the matrix column by column.
            for (int j = 0; j < columns; j++)
                for (int i = 0; i < rows; i++)
                    values[i, j] = ParseR(lines[start + 2 + j * rows + i]);
            return new SymbolicExpression(values);
        }

        private static double ParseR(string text)
        {
            switch (text)
            {
                case "Inf": return double.PositiveInfinity;
                case "-Inf": return double.NegativeInfinity;
                case "NA": return double.NaN;
                default: return double.Parse(text, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Runs an R script and returns what it wrote; an R error throws with R's message.
        /// </summary>
        private string Run(string script)
        {
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, script, new UTF8Encoding(false));
                ProcessStartInfo start = new ProcessStartInfo(Filename, "\"" + file + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (Process r = Process.Start(start))
                {
                    var error = r.StandardError.ReadToEndAsync();
                    string output = r.StandardOutput.ReadToEnd();
                    r.WaitForExit();
                    if (r.ExitCode != 0)
                        throw new InvalidOperationException("R failed: " + error.Result.Trim());
                    return output.Replace("\r\n", "\n");
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Forgets the statements; the next GetInstance starts a new engine.
        /// </summary>
        public void Dispose()
        {
            _statements.Clear();
            _ran = 0;
            if (_instance == this)
                _instance = null;
        }
    }
}
