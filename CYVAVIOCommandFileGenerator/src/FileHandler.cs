using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;

namespace CYVAVIO.CommandFileGenerator
{
    /// <summary>
    /// Reads a batch file: tab-separated text whose first line names the columns
    /// (id, BaseCase, CaseName, Report, then one column per parameter that CaseRunner.SetParameter
    /// takes) and whose every further line is one command set. Base-case paths are relative to
    /// the batch file.
    /// </summary>
    public class FileHandler
    {
        /// <summary>
        /// The first four columns are id, BaseCase, CaseName and Report. Every column from this
        /// index on is a parameter, named by its header cell.
        /// </summary>
        private const int FixedColumns = 4;

        public ConcurrentQueue<CommandSet> ParseBatchFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"Batch file {path} not found", path);
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            var queue = new ConcurrentQueue<CommandSet>();
            string[] lines = File.ReadAllLines(path);
            // An empty file gives an empty header, which fails the check below. A file with only a
            // header line gives an empty queue.
            string[] header = lines.Length > 0 ? lines[0].Split('\t') : new string[0];
            if (header.Length < FixedColumns)
            {
                throw new InvalidDataException($"{path}: the first line must name the columns id, BaseCase, CaseName, Report and the parameters");
            }
            for (int i = 1; i < lines.Length; i++)
            {
                // Blank lines are skipped but still counted, so the line numbers in error messages
                // (i + 1, since i is zero-based) match the file.
                if (string.IsNullOrWhiteSpace(lines[i])) continue;
                string[] cells = lines[i].Split('\t');
                int id;
                bool report;
                if (cells.Length != header.Length || !int.TryParse(cells[0], out id) || !bool.TryParse(cells[3], out report))
                {
                    throw new InvalidDataException($"{path} line {i + 1}: expected {header.Length} tab-separated values (id, base case, case name, report true/false, parameters)");
                }
                // Relative paths resolve against the batch file's folder, not the current
                // directory. If the cell holds an absolute path, Path.Combine returns it as is.
                string baseCase = Path.GetFullPath(Path.Combine(folder, cells[1]));
                if (!File.Exists(baseCase))
                {
                    throw new FileNotFoundException($"{path} line {i + 1}: base case {baseCase} not found", baseCase);
                }
                var parameters = new Dictionary<string, double>();
                for (int k = FixedColumns; k < cells.Length; k++)
                {
                    double value;
                    // The invariant culture makes "0.5" parse the same under every locale. "0,5"
                    // fails.
                    if (!double.TryParse(cells[k], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    {
                        throw new InvalidDataException($"{path} line {i + 1}: {header[k]} = '{cells[k]}' is not a number");
                    }
                    // A parameter name repeated in the header makes Dictionary.Add throw
                    // ArgumentException.
                    parameters.Add(header[k], value);
                }
                queue.Enqueue(new CommandSet { id = id, BaseCase = baseCase, CaseStr = cells[2], Report = report, ParameterList = parameters });
            }
            return queue;
        }
    }
}
