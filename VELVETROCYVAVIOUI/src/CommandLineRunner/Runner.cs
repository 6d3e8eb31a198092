/*
 * Runs one assessment case from the command line and builds its PDF report. Run loads the case and
 * sets the static FromCommandLine flag. It then calls Solve, summarises the outcome with
 * ResultText, appends one tab-separated line through AppendResult, and calls WriteReport when a
 * PDF is asked for. WriteReport collects PrintableCell rows in this order: the misalignment panel,
 * then the backwards fatigue settings when they apply, then each table of ResultDataSet. It
 * renders them into one DevExpress printing system before exporting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.XtraPrinting;
using VELVETRO.CYVAVIO.Calculations.Solvers;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.UI.DataClasses;
using VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPResults;
using VELVETRO.CYVAVIO.ViewModel.Results;

namespace VELVETRO.CYVAVIO.UI.CommandLineRunner
{
    /// <summary>
    /// Runs a case file without the window (--run): solves it, appends a one-line result to the
    /// results file and writes the PDF report. Also builds the report for the main window.
    /// </summary>
    public class Runner
    {
        public Runner ()
        {

        }

        /// <summary>
        /// Returns 0 when the case ran, 1 when it could not be read and 2 when it could not be run.
        /// </summary>
        public static int Run(CommandLineOptions options)
        {
            BasicDataModel bdm;
            try
            {
                bdm = BasicDataModel.Load(options.InFile);
            }
            catch (Exception ex)
            {
                // A case that fails to load still gets a results line, with empty calculation and
                // result columns and the exception message as the error.
                AppendResult(options.TextResultsFile, options.InFile, string.Empty, string.Empty, ex.Message);
                return 1;
            }
            // Set only after a successful load and before solving; nothing here resets it.
            BasicDataModel.FromCommandLine = true;
            string errors = Solve(bdm.CurrentAssessment);
            AppendResult(options.TextResultsFile, options.InFile, bdm.CurrentAssessment.CalculationSolver.ToString(), ResultText(bdm.CurrentAssessment), errors);
            // The PDF is written even for a case with solver errors; only the exit code tells the
            // two apart.
            if (options.Pdf)
            {
                WriteReport(bdm, options.InFile, options.OutputFilename());
            }
            return string.IsNullOrEmpty(errors) ? 0 : 2;
        }

        /// <summary>
        /// Runs the case's solver, then its post-calculation tasks (the back-check); gives the
        /// errors it reported, empty when there were none.
        /// </summary>
        public static string Solve(AssessmentCase acase)
        {
            var errors = new List<string>();
            try
            {
                BaseSolver solver = SolverFactory.Solver(acase);
                // PostCalculateTasks runs only when Calculate returns without throwing.
                solver.Calculate();
                solver.PostCalculateTasks();
            }
            catch (SolverValidationException sve)
            {
                // A validation failure contributes its own message followed by each listed error
                // string.
                errors.Add(sve.Message);
                errors.AddRange(sve.Errors.Select(e => e.ErrorStr));
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message);
            }
            // Errors recorded on the case are added too, but only those at Error level; warnings
            // are left out.
            if (acase.Errors != null)
            {
                errors.AddRange(acase.Errors.Values.SelectMany(list => list.Where(e => e.ErrorLevel == Types.ErrorLevel.Error)).Select(e => e.ErrorStr));
            }
            // Duplicates are dropped in first-seen order, so "bad mesh", "no data", "bad mesh"
            // becomes "bad mesh; no data"; no errors give an empty string.
            return string.Join("; ", errors.Distinct());
        }

        /// <summary>
        /// Builds the result column; the first matching branch wins, so a probabilistic case never
        /// reaches the fracture or fatigue checks.
        /// </summary>
        public static string ResultText(AssessmentCase acase)
        {
            if (acase.Probabilistic)
            {
                // Only the result stored under key 0 is reported; without it the column is empty.
                if (!acase.ProbabilisticResults.TryGetValue(0, out ProbabilisticResult pr)) return string.Empty;
                // A non-empty fatigue POF list gives one entry per item, such as "blocks=1000
                // POF=0.0012346; blocks=2000 POF=0.0045"; otherwise the single POF is given. G5
                // keeps five significant digits.
                return pr.FatiguePOF != null && pr.FatiguePOF.Count > 0 ? string.Join("; ", pr.FatiguePOF.Select(p => $"blocks={p.Blocks:G5} POF={p.POF:G5}")) : $"POF={pr.POF:G5}";
            }
            if (acase.CalculationSolver == Types.CalculationType.FatigueBackwards)
            {
                return string.Join("; ", acase.BackwardsFatigueResults.Values.Select(r => $"initial a={r.aInitial:G5} c={r.cInitial:G5}"));
            }
            if (acase.FractureResults != null && acase.FractureResults.Count > 0)
            {
                return BaseSolver.OverallFractureResult(acase.FractureResults).ToString();
            }
            // Fatigue needs both a reported result and at least one stored fatigue result.
            if (acase.ReportedFatigueResult != null && acase.FatigueResults.Count > 0)
            {
                return $"a={acase.ReportedFatigueResult.a:G5} c={acase.ReportedFatigueResult.c:G5} blocks={acase.ReportedFatigueResult.BlocksDone:G5}";
            }
            return string.Empty;
        }

        private static void AppendResult(string resultsFile, string inputFile, string calculation, string result, string errors)
        {
            // Columns are input file, calculation, result and errors. Runs of line breaks with
            // their surrounding whitespace become one space, so "Bad input\r\n   at row 3" is
            // written as "Bad input at row 3" and each run stays on one line.
            File.AppendAllText(resultsFile, string.Join("\t", inputFile, calculation, result, Regex.Replace(errors, @"\s*[\r\n]+\s*", " ")) + Environment.NewLine);
        }

        /// <summary>
        /// The report: the case's misalignment panel and its result tables, written to a PDF.
        /// </summary>
        public static void WriteReport(BasicDataModel bdm, string inputFile, string pdfFile)
        {
            // The location is prepared with styles, header, footer and detail document before any
            // cells are rendered.
            var location = new PrintLocation { PrintingSystem = new PrintingSystem(), Title = ReportHelpers.GetApplicationTitle() };
            ReportHelpers.InitializeStyles(location);
            ReportHelpers.RenderHeader(location);
            ReportHelpers.RenderFooter(location, inputFile);
            ReportHelpers.InitDetailDocument(location);
            var cells = new List<PrintableCell>();
            // The panel is needed only to produce its cells and is disposed right after.
            using (var misalignment = new ViewMisalignment())
            {
                misalignment.FocusPanel(string.Empty, bdm);
                cells.AddRange(misalignment.PrintCells());
            }
            // Report rows continue after the panel's last row: cells reaching row 7 start the next
            // section at 8, and no cells start it at 0.
            int row = cells.Count == 0 ? 0 : cells.Max(c => c.Row) + 1;
            if (bdm.CurrentAssessment.CalculationSolver == Types.CalculationType.FatigueBackwards && bdm.CurrentAssessment.BackwardsFatigueSettings != null)
            {
                var backwards = new ViewUCBackwardsFatigueSolverSetting(bdm.CurrentAssessment.BackwardsFatigueSettings);
                backwards.SetData();
                // row is passed by reference so the settings panel can move it past the rows it
                // adds.
                backwards.Print(cells, ref row);
            }
            DataSet results = ResultDataSet(bdm.CurrentAssessment);
            foreach (DataTable table in results.Tables)
            {
                // Each table takes a heading row with its name, then a row of column captions.
                cells.AddRange(PrintableHelper.AddTableHeader(row++, table.TableName, new[] { table.TableName }, new[] { 1F }, Renderer.Heading1));
                cells.AddRange(PrintableHelper.AddTableHeader(row++, table.TableName, table.Columns.Cast<DataColumn>().Select(c => c.Caption).ToArray()));
                foreach (DataRow dataRow in table.Rows)
                {
                    // Then one row per data row; doubles are formatted to five significant digits,
                    // other values as their default text.
                    cells.AddRange(PrintableHelper.AddTableRow(row++, table.TableName, dataRow.ItemArray.Select(v => string.Format(v is double ? "{0:G5}" : "{0}", v)).ToArray()));
                }
            }
            ReportHelpers.RenderCells(cells.ToArray(), location);
            location.PrintingSystem.ExportToPdf(pdfFile);
        }

        /// <summary>
        /// The results of the case's last run, as the results grid shows them.
        /// </summary>
        public static DataSet ResultDataSet(AssessmentCase acase)
        {
            return new VMIntermediateResults().GetIntermediateDataSet(acase, GeometryFactory.ViewModelFactory(acase));
        }
    }
}
