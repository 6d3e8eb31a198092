/*
 * Runs changed copies of the example case in-process through the command-line runner, with --run
 * and --results. It then reads back the exit code, the one-line result and the text of the default
 * PDF beside each case. The tests cover cases that cannot run, probabilistic, sensitivity and
 * backwards-fatigue runs, and fracture back-check output. They share the R collection because a
 * Latin hypercube run samples through R.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.CommandLineRunner;
using Xunit;

namespace CYVAVIO.Tests
{
    /// <summary>
    /// Case files made from examples/FlatPlateSurface.cw6, run as Program.Main runs them with
    /// --run CASE --results FILE (so the report goes to the default PDF beside the case).
    /// </summary>
    [Collection("R")]
    public class RunnerTests
    {
        private static readonly string ExampleCase = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "examples", "FlatPlateSurface.cw6"));
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder, which the
        /// constructor creates.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public RunnerTests()
        {
            Directory.CreateDirectory(folder);
        }

        /// <summary>Runs the example changed by <paramref name="change"/>; gives the exit code, the result line and the report's text.</summary>
        private int Run(string name, Action<AssessmentCase> change, out string line, out string report)
        {
            string file = Path.Combine(folder, name + ".cw6"), results = Path.Combine(folder, name + ".txt");
            var model = BasicDataModel.Load(ExampleCase);
            change(model.CurrentAssessment);
            model.Save(file);
            var options = new CommandLineOptions();
            options.Parse(new[] { "--run", file, "--results", results });
            int exit = Runner.Run(options);
            line = File.ReadAllText(results);
            // The report goes beside the case as its name plus _000001.pdf; Latin-1 keeps one
            // character per byte.
            string pdf = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(Path.Combine(folder, name + "_000001.pdf")));
            // Collects each string shown by a Tj operator and joins them with |, so Cells can find
            // a run of consecutive table cells as one substring.
            report = string.Join("|", Regex.Matches(pdf, @"\((.*)\) Tj").Cast<Match>().Select(m => m.Groups[1].Value));
            return exit;
        }

        /// <summary>The critical flaw height, the example's toughness given in MPa√m.</summary>
        private static void CriticalHeight(AssessmentCase c, double toughness)
        {
            SolverTests.UseCriticalHeight(c);
            // √m = √1000 × √mm, so this turns MPa√m into MPa√mm; for example, 40 becomes about
            // 1264.9.
            c.Toughness.ToughMat = toughness * Math.Sqrt(1000);
        }

        /// <summary>Yield strength and toughness sampled, as in ProbabilisticTests.</summary>
        private static void Probabilistic(AssessmentCase c, ProbabilisticMethod method, int iterations)
        {
            c.Probabilistic = true;
            c.GeometryData.FlawLocation = FlawLocation.inside;
            c.Toughness.ToughnessType = ToughnessType.K; c.Toughness.ToughnessUnits = UnitType.KToughness1; c.Toughness.ToughMat = 30;
            c.ProbabilisticSettings.CalculationMethod = method;
            c.ProbabilisticSettings.Iterations = iterations;
            c.ProbabilisticSettings.Distributions.Add(new Distribution { Parameter = "sy", DistributionName = "Normal", Use = true, Value1 = 355, Value2 = 20, SortOrder = 0 });
            c.ProbabilisticSettings.Distributions.Add(new Distribution { Parameter = "toughness", DistributionName = "Normal", Use = true, Value1 = 25, Value2 = 8, SortOrder = 1 });
        }

        private static string Cells(params string[] texts)
        {
            // Uses the same separator as Run's report text, so a table row matches as one
            // substring.
            return string.Join("|", texts);
        }

        [Fact]
        public void ACaseThatCannotRunEndsWithExit2ItsReasonOnOneLineAndItsReport()
        {
            // With every distribution switched off, the Latin hypercube call gets zero parameters,
            // and R's own error message becomes the reason.
            var cases = new (string name, Action<AssessmentCase> change, string line)[]
            {
                ("a0", c => c.GeometryData.a = 0, "\tFracture\t\tError in setup; Error: a"),
                ("fracturefatigue", c => { c.CalculationSolver = CalculationType.Fracture | CalculationType.Fatigue; SolverTests.AddFatigue(c); c.GeometryData.a = 0; }, "\tFracture, Fatigue\t\tError in setup; Error: a"),
                ("pipe", c => c.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.InternalSurface), "\tFracture\t\tDemonstration mode only allows running of Flat Plate Surface flaw cases."),
                ("nosolver", c => c.CalculationSolver = CalculationType.Fatigue | CalculationType.MultiAxialFracture, "\tFatigue, MultiAxialFracture\t\tThe case's calculation type (Fatigue, MultiAxialFracture) has no solver."),
                ("unsafe", c => CriticalHeight(c, 1), "\tFracture\tAboveLine\tInitial point unsafe"),
                ("nosamples", c => { Probabilistic(c, ProbabilisticMethod.LatinHypercubeSampling, 5); c.ProbabilisticSettings.Distributions.ForEach(d => d.Use = false); },
                    "\tFracture\t\tR failed: Error in randomLHS(M, N) : Invalid Argument: n and k must be integers > 0, n=1 k=0 Execution halted"),
                ("pipeprobabilistic", c => { Probabilistic(c, ProbabilisticMethod.MonteCarlo, 5); c.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.InternalSurface); c.GeometryData.R = 300; },
                    "\tFracture\t\tDemonstration mode only allows running of Flat Plate Surface flaw cases."),
            };
            // Every case must exit with 2 and write one line of path, calculation type, result and
            // reason. The result is empty except for the unsafe case. Each must still write a
            // report that names the case.
            foreach (var (name, change, expected) in cases)
            {
                Assert.Equal(2, Run(name, change, out string line, out string report));
                Assert.Equal(Path.Combine(folder, name + ".cw6") + expected + Environment.NewLine, line);
                Assert.Contains(Path.Combine(folder, name + ".cw6"), report);
            }
        }

        [Fact]
        public void ProbabilisticAndBackwardsRunsGiveTheirOwnResultOnTheLineAndInTheReport()
        {
            // Linear testing over 9 iterations gives 3 passes and 6 failures, so POF = 6/9 ≈
            // 0.66667.
            Assert.Equal(0, Run("linear", c => Probabilistic(c, ProbabilisticMethod.LinearTesting, 9), out string line, out string report));
            Assert.EndsWith("\tFracture\tPOF=0.66667\t" + Environment.NewLine, line);
            Assert.Contains(Cells("Passes", "Failures", "Errors", "POF", "3", "6", "0", "0.66667"), report);

            Assert.Equal(0, Run("probsens", c =>
            {
                Probabilistic(c, ProbabilisticMethod.LinearTesting, 5);
                c.CalculationSolver = CalculationType.Fracture | CalculationType.Fatigue;
                SolverTests.AddFatigue(c);
                c.ProbabilisticSettings.UseFatigueSensitivity = true;
                var s = c.ProbabilisticSettings.FatigueSensitivitySetting;
                // Sensitivity from 0.1 to 1 in 3 steps gives blocks 0.1, 0.55 and 1, each with its
                // own POF on the line and in the report.
                s.InitialValue = 0.1; s.FinalValue = 1; s.Steps = 3;
            }, out line, out report));
            Assert.EndsWith("\tFracture, Fatigue\tblocks=0.1 POF=0.6; blocks=0.55 POF=0.8; blocks=1 POF=1\t" + Environment.NewLine, line);
            Assert.Contains(Cells("Blocks", "POF", "0.1", "0.6", "0.55", "0.8", "1", "1"), report);

            Assert.Equal(0, Run("backwards", c =>
            {
                c.CalculationSolver = CalculationType.FatigueBackwards;
                SolverTests.AddFatigue(c);
                c.GeometryData.a = 8; c.GeometryData.c = 25;
                c.BackwardsFatigueSettings.NumberOfSteps = 1;
                c.BackwardsFatigueSettings.Minimum_aoverc_Ratio = 0.3;
                c.BackwardsFatigueSettings.Maximum_aoverc_Ratio = 0.3;
            }, out line, out report));
            // The initial flaw found, not the final one grown again from it.
            Assert.EndsWith("\tFatigueBackwards\tinitial a=3.2666 c=24.264\t" + Environment.NewLine, line);
            // The row holds the ratio 0.3, then 3.2666 and 48.527 (about twice c of 24.264), then
            // 7.9972 and 49.998, close to the starting a of 8 and twice c of 25.
            Assert.Contains(Cells("0.3", "3.2666", "48.527", "7.9972", "49.998"), report);
        }

        [Fact]
        public void FractureRunsReportTheirBackCheckAndCriticalValuesToFiveFigures()
        {
            // The example unchanged is a known flaw that passes.
            Assert.Equal(0, Run("knownflaw", c => { }, out string line, out string report));
            Assert.EndsWith("\tFracture\tBelowLine\t" + Environment.NewLine, line);
            Assert.Contains(Cells("Back-check", "Parameter", "Lr", "Kr", "Angle", "Warning", "FlawLength"), report);
            Assert.Contains(Cells("0.49893", "0.32669", "Acceptable"), report);
            // No reported cell has nine or more decimals, so values are rounded before they are
            // written.
            Assert.DoesNotMatch(@"\.\d{9,}\|", report);

            Assert.Equal(0, Run("critical", c => CriticalHeight(c, 40), out line, out report));
            Assert.EndsWith("\tFracture\tOnLine\t" + Environment.NewLine, line);
            // The critical height 10.672, with its Lr and Kr, lies on the line and is marked
            // Critical ahead of the back-check.
            Assert.Contains(Cells("10.672", "0.56613", "0.92837", "Critical", "", "Back-check"), report);
        }
    }
}
