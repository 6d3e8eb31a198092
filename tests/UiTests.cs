/*
 * Exercises the application's report helpers, result grid, toolkit forms, misalignment panel,
 * print options dialog and main window through xUnit tests that drive real WinForms and DevExpress
 * controls. Each test builds its own BasicDataModel or data set, shows the form, and pumps
 * Application.DoEvents so the controls load before they are inspected. Controls are located by
 * name with Controls.Find and Single, so a renamed or duplicated control makes a test throw rather
 * than pass. One test changes the static AssessmentCase.ReportOptions and restores it afterwards,
 * because other tests share that value.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraPrinting;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI;
using VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls;
using VELVETRO.CYVAVIO.UI.ViewPanels.Toolkits;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment;
using VELVETRO.CYVAVIO.UI.DataClasses;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPResults;
using Xunit;

namespace CYVAVIO.Tests
{
    public class UiTests
    {
        [Fact]
        public void ReportHelpersExportPdfHoldsTheCells()
        {
            // Each report step writes into the printing system held by this location, so styles
            // must exist before the detail document, and the header must come before any cells.
            var ps = new PrintingSystem();
            var location = new PrintLocation { PrintingSystem = ps, Title = "Case title" };
            ReportHelpers.InitializeStyles(location);
            ReportHelpers.InitDetailDocument(location);
            ReportHelpers.RenderHeader(location);
            var cells = new[]
            {
                new PrintableCell(0, 0, "Misalignment", "Misalignment (Km)", 1.0f, Renderer.Heading1),
                new PrintableCell(1, 0, "Misalignment", "Total Km", 0.5f, Renderer.Label),
                new PrintableCell(1, 1, "Misalignment", "1.2345", 0.5f, Renderer.Number),
                new PrintableCell(2, 0, "Misalignment", "Notes", 0f, Renderer.Heading1)
            };
            // The four cells sit on three rows, with the label and number sharing row 1 and
            // splitting its width in half; the last cell's zero width asks for a size taken from
            // its text.
            ReportHelpers.RenderCells(cells, location);
            // A cell sized to its text is measured in its own style's font.
            Assert.Equal(location.Brick.MeasureString("Notes").Width + 2 * location.Brick.BorderWidth, cells[3].Size.Width);
            ReportHelpers.RenderFooter(location, "case.cw6");
            // The PDF goes to a temporary file, which is deleted as soon as its bytes have been
            // read.
            string path = Path.GetTempFileName();
            ps.ExportToPdf(path);

            // The bytes are read as text so that the PDF's text-showing operators can be searched
            // for as plain strings.
            string pdf = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(path));
            File.Delete(path);
            Assert.StartsWith("%PDF-1.4", pdf);
            // PDF string literals escape parentheses with backslashes, so the heading's "(Km)"
            // appears as \(Km\) before the Tj operator.
            Assert.Contains("(Misalignment \\(Km\\)) Tj", pdf);
            Assert.Contains("(Total Km) Tj", pdf);
            Assert.Contains("(1.2345) Tj", pdf);
            // The footer adds a page count and the case file name that was passed to RenderFooter.
            Assert.Contains("(Page 1 of 1) Tj", pdf);
            Assert.Contains("(case.cw6) Tj", pdf);
            // The second cell follows the first on the same line.
            Assert.True(location.XPos > 0 && location.YPos > 0);
        }

        [Fact]
        public void ResultGridShowsEachTableWithTrimmedCaptions()
        {
            var ds = new DataSet();
            var table = ds.Tables.Add("Fracture results");
            table.Columns.Add(new DataColumn("LrMax", typeof(double)) { Caption = "Lr max" });
            table.Columns.Add(new DataColumn("Name", typeof(string)));
            table.Rows.Add(1.23456789, "a");
            table.Rows.Add(0.5, "b");

            // The view is expected to make one tab per DataTable, titled with the table's name,
            // and each tab holds a grid as its first control.
            using (var form = new ResultGridView(ds))
            {
                form.Show();
                Application.DoEvents();
                TabControl tabs = form.Controls.OfType<TabControl>().Single();
                Assert.Equal("Fracture results", tabs.TabPages.Cast<TabPage>().Single().Text);
                var grid = (GridControl)tabs.TabPages[0].Controls[0];
                var view = (GridView)grid.MainView;
                Assert.Equal(2, view.RowCount);
                // The column caption "Lr max" is expected to appear in the grid as just "max".
                Assert.Equal("max", view.Columns[0].Caption);
                Assert.Equal("G5", view.Columns[0].DisplayFormat.FormatString);
                // With the G5 format, 1.23456789 keeps five significant digits, so it shows as
                // 1.2346.
                Assert.Equal("1.2346", grid.Rows[0].Cells[0].FormattedValue);
                Assert.True(grid.ReadOnly);
            }
        }
    
        [Fact]
        public void StressStrainReducerReducesPastedPoints()
        {
            var bdm = new BasicDataModel();
            var material = new MaterialProperties { YoungsModulus = 200000, YieldStrength = 300 };
            using (var form = new TKStressStrainReducer(bdm, material))
            {
                form.Show();
                Application.DoEvents();
                string nl = System.Environment.NewLine;
                // Each pasted line is a tab-separated strain and stress pair; for example,
                // "10\t450" later becomes the point with strain 10 and stress 450.
                Clipboard.SetText("0.15\t300" + nl + "1\t350" + nl + "2\t380" + nl + "5\t420" + nl + "10\t450");
                var grid = (GridControl)form.Controls.Find("gridStressStrain", true).Single();
                grid.ContextMenuStrip.Items["pasteToolStripMenuItem"].PerformClick();
                // The grid's placeholder row for new entries is not a data point, so it is left
                // out of the count.
                Assert.Equal(5, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                ((SimpleButton)form.Controls.Find("btnCalculate", true).Single()).PerformClick();

                // Clicking Calculate copies the five pasted rows into TkData in the same order.
                Assert.Equal(5, form.TkData.StressStrainDataFromLab.Count);
                Assert.Equal(450, form.TkData.StressStrainDataFromLab[4].Stress);
                Assert.Equal(10, form.TkData.StressStrainDataFromLab[4].Strain);
                var reduced = form.TkData.ReducedStressStrainData;
                Assert.True(reduced.Count > 2);
                // The reduced curve is expected to start at zero strain and end at the largest lab
                // strain, 10, with at least one point in between.
                Assert.Equal(0, reduced[0].Strain);
                Assert.Equal(10, reduced[reduced.Count - 1].Strain);
                form.Close();
            }
            // Closing writes the settings back to the case.
            Assert.True(bdm.CurrentAssessment.ToolkitData.ContainsKey(TKStressStrainReducer.XMLIdentifier));
        }

        [Fact]
        public void StressStrainReducerReopensWithItsPointsAndTakesATypedPoint()
        {
            var bdm = new BasicDataModel();
            // Only the saved data is supplied here; the constructor without a material has to take
            // its values from the case's toolkit data.
            var saved = new StressStrainReducerData { YoungsModulus = 200000, YieldStrength = 300, NumberOfPoints = 10 };
            saved.StressStrainDataFromLab.Add(new StressStrainPoint(300, 0.15));
            saved.StressStrainDataFromLab.Add(new StressStrainPoint(450, 10));
            string xml = string.Empty;
            // The serialized XML is stored under the toolkit's identifier, which is the same key
            // the form writes to when it closes.
            XmlObjectSerializer<StressStrainReducerData>.WriteToXml(saved, ref xml);
            bdm.CurrentAssessment.ToolkitData[TKStressStrainReducer.XMLIdentifier] = xml;
            using (var form = new TKStressStrainReducer(bdm))
            {
                form.Show();
                Application.DoEvents();
                var grid = (GridControl)form.Controls.Find("gridStressStrain", true).Single();
                Assert.Equal(new[] { "0.15", "10" }, grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].FormattedValue));
                // Typing into the placeholder row, first the strain in column 0 and then the
                // stress in column 1, adds a third point after the two loaded ones.
                int row = grid.NewRowIndex;
                foreach (var (column, text) in new[] { (0, "20"), (1, "470") })
                {
                    grid.CurrentCell = grid.Rows[row].Cells[column];
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = text;
                    // EndEdit returning true shows the grid accepted the typed text.
                    Assert.True(grid.EndEdit());
                }
                form.Close();
                // The typed point shows up in TkData only after the form is closed.
                Assert.Equal(new[] { 0.15, 10, 20 }, form.TkData.StressStrainDataFromLab.Select(p => p.Strain));
                Assert.Equal(new double[] { 300, 450, 470 }, form.TkData.StressStrainDataFromLab.Select(p => p.Stress));
            }
        }

        [Fact]
        public void MainWindowStartedOnACaseItCannotOpenSavesFromItsFirstPanel()
        {
            // A new random folder ensures that missing.cw6 does not exist there, so opening the
            // case has to fail.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string saved = Path.Combine(folder, "saved.cw6");
            // The message that the case can't be opened is closed as soon as it shows.
            using (var timer = new Timer { Interval = 100, Enabled = true })
            {
                // The timer keeps ticking every 100 ms, so any window titled "Open" that appears
                // while a message loop runs is closed, including the modal message shown while the
                // window is being built.
                timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == "Open").ToList().ForEach(f => f.Close());
                using (var window = new MainWindow(Path.Combine(folder, "missing.cw6")))
                {
                    // Even though no case file was opened, the window can still save, and it takes
                    // the new path as its file name.
                    window.SaveCase(saved);
                    Assert.Equal(saved, window.FileName);
                }
            }
            // Loading the written file back shows that a complete case with an assessment was
            // saved.
            Assert.NotNull(BasicDataModel.Load(saved).CurrentAssessment);
        }

        [Fact]
        public void PrintOptionsTickExcludesSection()
        {
            // ReportOptions is static, so it is saved here and restored in the finally block to
            // keep other tests unaffected.
            ReportOption saved = AssessmentCase.ReportOptions;
            AssessmentCase.ReportOptions = ReportOption.FADPlot;
            try
            {
                using (var form = new frmPrintOptions())
                {
                    form.Show();
                    Application.DoEvents();
                    var list = (CheckedListBoxControl)form.Controls.Find("cbxlReportItems", true).Single();
                    // The list is expected to hold 14 report sections, with FADPlot already ticked
                    // from the preset value.
                    Assert.Equal(14, list.Items.Count);
                    Assert.Equal(CheckState.Checked, list.Items.Single(i => (ReportOption)i.Value == ReportOption.FADPlot).CheckState);
                    list.Items.Single(i => (ReportOption)i.Value == ReportOption.RCurvePlot).CheckState = CheckState.Checked;
                    ((SimpleButton)form.Controls.Find("btnOk", true).Single()).PerformClick();
                    // After OK, the result combines the section that was preset with the one
                    // ticked here, as flags.
                    Assert.Equal(ReportOption.FADPlot | ReportOption.RCurvePlot, form.option);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
            }
            finally
            {
                AssessmentCase.ReportOptions = saved;
            }
        }
    
        [Fact]
        public void MisalignmentPanelSumsTwoTickedFlatPlateCases()
        {
            var bdm = new BasicDataModel();
            using (var form = new Form())
            {
                var view = new ViewMisalignment { Dock = DockStyle.Fill };
                form.Controls.Add(view);
                // The panel reads its inputs from the data model when it gains focus, before the
                // form is shown.
                view.FocusPanel("start", bdm);
                form.Show();
                Application.DoEvents();
                ((CheckBox)view.Controls.Find("cbxFlatPlateSameThickness", true).Single()).Checked = true;
                ((CheckBox)view.Controls.Find("cbxFlatPlateAngular", true).Single()).Checked = true;
                // Both panels have a control named txtB; Fill searches only inside the panel for
                // the given type, so each value lands in the right panel.
                Fill(view, MisalignmentType.FlatPlate_SameThickness, "txte", "1", "txtB", "10", "txtl1", "100", "txtl2", "100", "txtKappa", "3");
                Fill(view, MisalignmentType.FlatPlate_Angular, "txty", "1", "txtB", "10", "txtTwo_l", "200", "txtPm", "100", "txtE", "200000");
                ((SimpleButton)view.Controls.Find("btnFlatPlateCalculate", true).Single()).PerformClick();

                // Same thickness: 3*1*100/(10*200) = 0.15. Angular, pinned ends off: lambda is
                // 200/10*sqrt(300/200000)/2, Km = 6*1/(2*10)*tanh(lambda)/lambda.
                double lambda = 200.0 / 10 * System.Math.Sqrt(3 * 100 / 200000.0) / 2;
                double expected = 0.15 + 6.0 / 20 * System.Math.Tanh(lambda) / lambda;
                double total = double.Parse(view.Controls.Find("txtFlatPlateTotal", true).Single().Text);
                // The total is parsed from the text box and compared to 9 decimal places.
                Assert.Equal(expected, total, 9);
                // Leaving the panel writes the total into the assessment's overall misalignment
                // factor.
                view.LeavePanel("next", bdm);
                Assert.Equal(expected, bdm.CurrentAssessment.Misalignment.OverallMisalignmentFactor, 9);
            }
        }

        /// <summary>
        /// Takes alternating control names and values; each name must match exactly one control in
        /// the panel, and an odd-length list fails when it reads the value at i + 1.
        /// </summary>
        private static void Fill(ViewMisalignment view, MisalignmentType type, params string[] namesAndValues)
        {
            var panel = (Control)view.MisalignmentPanels[type];
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                panel.Controls.Find(namesAndValues[i], true).Single().Text = namesAndValues[i + 1];
            }
        }

        [Fact]
        public void AnnexTToolkitShowsCapabilitiesOfTheChosenMethod()
        {
            var bdm = new BasicDataModel();
            using (var form = new TKBS7910AnnexTToolkit(bdm))
            {
                form.Show();
                ((RadioButton)form.Controls.Find("rbTOFD", true).Single()).Checked = true;
                // Events are pumped after choosing TOFD so the results table refreshes for that
                // method before it is read.
                Application.DoEvents();
                var results = form.Controls.Find("tlpResults", true).Single();
                var labels = results.Controls.OfType<Label>().Select(l => l.Text).ToList();
                // Labels and values are read in the order the results panel holds its controls,
                // which ties the first label and the six values to their rows.
                var values = results.Controls.OfType<TextEdit>().Select(t => t.Text).ToList();
                Assert.Equal("Minimum size that can be reliably detected, 2a x 2c", labels[0]);
                Assert.Equal(new[] { "2 x 10mm", "2 x 7mm", "±7mm", "±1.5mm", "±1mm", "See T.7.5" }, values);

                // No limit, which only an accessible-surface flaw allows, gives way to 10-25 mm
                // when the flaw moves below the surface.
                ((RadioButton)form.Controls.Find("rbNearSurface", true).Single()).Checked = true;
                var unlimited = (RadioButton)form.Controls.Find("rbUnlimited", true).Single();
                unlimited.Checked = true;
                ((RadioButton)form.Controls.Find("rbEmbedded", true).Single()).Checked = true;
                // Moving the flaw to embedded is expected to clear and disable the unlimited
                // option and select the 10-25 mm option instead.
                Assert.False(unlimited.Checked || unlimited.Enabled);
                Assert.True(((RadioButton)form.Controls.Find("rb1025", true).Single()).Checked);
            }
        }
    }
}
