/*
 * Drives the desktop program and the batch runner end to end on the example case and batch file.
 * One test starts the program as a separate Mono process with command-line options; the others
 * work in-process through the main window and the batch form. Each test that writes files uses its
 * own temporary folder. Results are checked through exit codes, tab-separated result lines, PDF
 * text, the result grid, and the batch form's parsed rows and Excel text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CYVAVIO.CommandFileGenerator;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Performance;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPResults;
using Xunit;

// The windows and reports of several test classes at once crash Mono's libgdiplus now and then.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CYVAVIO.Tests
{
    /// <summary>
    /// The two programs from their start, on the example case and batch file in examples/.
    /// </summary>
    public class ProgramTests
    {
        private static readonly string Examples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "examples"));
        private static readonly string ExampleCase = Path.Combine(Examples, "FlatPlateSurface.cw6");

        private static string TempFolder()
        {
            // A random name gives each test its own folder; nothing here deletes it afterwards.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static int RunDesktopProgram(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VELVETROCYVAVIOUI.exe");
            // Each argument is wrapped in quotes so a path with spaces stays one argument to the
            // program run under mono; the call blocks until that process exits.
            var start = new ProcessStartInfo("mono", $"\"{exe}\" " + string.Join(" ", args.Select(a => $"\"{a}\""))) { UseShellExecute = false };
            using (var process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void CommandLineRunWritesTheResultLineAndThePdfOrFailsWithItsReason()
        {
            string folder = TempFolder();
            string results = Path.Combine(folder, "results.txt");
            string pdf = Path.Combine(folder, "report.pdf");
            string pipe = Path.Combine(folder, "pipe.cw6");
            var model = BasicDataModel.Load(ExampleCase);
            model.CurrentAssessment.Geometry = new FlawMixin(GeometryType.PipesCylindersAxial, FlawType.InternalSurface);
            model.Save(pipe);

            // Exit 0 is a case that runs, 2 a case that demonstration mode refuses, and 1 a
            // missing case file. All three runs append to the same results file, one line each.
            Assert.Equal(0, RunDesktopProgram("--run", ExampleCase, "--pdf", pdf, "--results", results));
            Assert.Equal(2, RunDesktopProgram("--run", pipe, "--nopdf", "--results", results));
            Assert.Equal(1, RunDesktopProgram("--run", Path.Combine(folder, "missing.cw6"), "--nopdf", "--results", results));

            string[] lines = File.ReadAllLines(results);
            Assert.Equal(3, lines.Length);
            // The fields are case path, calculation type, result, and an empty error field.
            Assert.Equal(new[] { ExampleCase, "Fracture", "BelowLine", "" }, lines[0].Split('\t'));
            Assert.Contains("Demonstration mode only allows running of Flat Plate Surface flaw cases.", lines[1]);
            // A missing case leaves the type and result empty, so three tabs follow the path.
            Assert.StartsWith(Path.Combine(folder, "missing.cw6") + "\t\t\t", lines[2]);
            Assert.False(File.Exists(Path.Combine(folder, "pipe_000001.pdf")));
            // Code page 28591 is Latin-1, which maps each byte to one character, so PDF text
            // operators can be searched as a string.
            string report = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(pdf));
            Assert.Contains("(Acceptable) Tj", report);
        }

        [Fact]
        public void MainWindowSavesOpensAndRunsTheCase()
        {
            string folder = TempFolder();
            string input = Path.Combine(folder, "input.cw6");
            string saved = Path.Combine(folder, "saved.cw6");
            var model = BasicDataModel.Load(ExampleCase);
            // a is changed to 4 before saving, so reading 4 back after save and reopen proves the
            // round trip.
            model.CurrentAssessment.GeometryData.a = 4;
            model.Save(input);
            using (var window = new MainWindow(input))
            {
                window.ShowPanel(MainWindow.MisalignmentPanel);
                window.ShowPanel(MainWindow.BackwardsFatiguePanel);
                window.ShowPanel(MainWindow.FlawSetupPanel);
                window.SaveCase(saved);
                window.OpenCase(saved);
                Assert.Equal(4, window.Model.CurrentAssessment.GeometryData.a);
                Assert.Equal(saved, window.FileName);

                window.RunCase();
                // Running the case opens exactly one result grid owned by the window.
                var grid = window.OwnedForms.OfType<ResultGridView>().Single();
                Assert.Equal(FADResult.BelowLine, window.Model.CurrentAssessment.FractureResults[0].Result);
                Assert.NotEmpty(grid.Controls.Find("tabPageResults", true));
            }
        }

        [Fact]
        public void BatchRunnerRunsEachLineBehindItsLicence()
        {
            using (var form = new Form1())
            {
                form.Show();
                Assert.False(form.Controls.Find("btnReadRunText", true).Single().Enabled);

                var sets = new FileHandler().ParseBatchFile(Path.Combine(Examples, "Batch.cw6b"));
                // Sorted by id so the checks do not depend on the order results come back in.
                var results = form.RunCasesForTest(sets).OrderBy(r => r.id).ToList();
                Assert.Equal(new[] { 1, 2, 3 }, results.Select(r => r.id));
                Assert.Equal(new[] { "BelowLine", "BelowLine", "AboveLine" }, results.Select(r => r.FractureResult));
                Assert.All(results, r => Assert.Equal("Fracture", r.CalculationType));

                var source = new ResultDataSource();
                results.ForEach(source.Add);
                // TrimEnd drops the trailing newline, leaving the header plus one row per result,
                // four in all. Each row is tab-separated and ends with an empty error field.
                string[] rows = Form1.DataForExcel(source).TrimEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(results[0].Header, rows[0]);
                Assert.Equal(4, rows.Length);
                Assert.Equal("1\tshallow\t" + Path.Combine(Examples, "FlatPlateSurface.cw6") + "\tFracture\tBelowLine\t", rows[1]);
            }
        }

        [Fact]
        public void BatchRunnerShowsWhyCopyOnAnEmptyGridFailedAndStays()
        {
            // A left click as Mono's message loop dispatches it: what its handler throws goes to ThreadException.
            var wndProc = typeof(NativeWindow).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Static);
            // The message type is the enum of WndProc's second parameter, taken by reflection
            // because the method is non-public.
            var message = wndProc.GetParameters()[1].ParameterType;
            var shown = new List<string>();
            var timer = new Timer { Interval = 100 };
            // Every 100 ms the timer closes any open message box and records its caption, so a
            // modal box cannot stall the test.
            timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList().ForEach(box => { shown.Add(box.Text); box.Close(); });
            // The handler is removed again in finally so it does not outlive this test.
            Application.ThreadException += Program.ShowException;
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    timer.Start();
                    var copy = form.Controls.Find("btnCopyResultsForExcel", true).Single();
                    foreach (int m in new[] { 0x201, 0x202 })
                    {
                        // Button down, then up. wParam is 0x202 - m: 1 for the press and 0 for the
                        // release.
                        wndProc.Invoke(null, new object[] { copy.Handle, Enum.ToObject(message, m), (IntPtr)(0x202 - m), (IntPtr)0x50005 });
                    }
                    Assert.Equal(new[] { "Error" }, shown);
                    Assert.True(form.Visible);
                }
            }
            finally
            {
                Application.ThreadException -= Program.ShowException;
                timer.Dispose();
            }
        }

        [Fact]
        public void BatchRowThatCouldNotRunGivesItsReason()
        {
            string folder = TempFolder();
            string batch = Path.Combine(folder, "Batch.cw6b");
            // The case is copied beside the new batch file because the appended row names it
            // without a folder.
            File.Copy(ExampleCase, Path.Combine(folder, "FlatPlateSurface.cw6"));
            File.WriteAllText(batch, File.ReadAllText(Path.Combine(Examples, "Batch.cw6b")) + "4\tFlatPlateSurface.cw6\tno flaw\tfalse\t0\t120\n");
            using (var form = new Form1())
            {
                var results = form.RunCasesForTest(new FileHandler().ParseBatchFile(batch)).OrderBy(r => r.id).ToList();
                // The appended row has no fracture result and carries the error on a; the example
                // rows have an empty error.
                Assert.Equal(new[] { "BelowLine", "BelowLine", "AboveLine", null }, results.Select(r => r.FractureResult));
                Assert.Equal(new[] { "", "", "", "Error: a" }, results.Select(r => r.Errors));
            }
        }

        [Fact]
        public void BatchFileWithAMalformedLineOrMissingCaseIsRefused()
        {
            string folder = TempFolder();
            string batch = Path.Combine(folder, "bad.cw6b");
            File.Copy(ExampleCase, Path.Combine(folder, "case.cw6"));
            // Row 2 gives deep where the a column needs a number, and the whole file is refused,
            // not just that row.
            File.WriteAllText(batch, "id\tBaseCase\tCaseName\tReport\ta\n1\tcase.cw6\tok\tfalse\t3\n2\tcase.cw6\tbad\tfalse\tdeep\n");
            Assert.Throws<InvalidDataException>(() => new FileHandler().ParseBatchFile(batch));
            // A well-formed row whose case file does not exist is refused as well.
            File.WriteAllText(batch, "id\tBaseCase\tCaseName\tReport\ta\n1\tnone.cw6\tok\tfalse\t3\n");
            Assert.Throws<FileNotFoundException>(() => new FileHandler().ParseBatchFile(batch));
        }
    }
}
