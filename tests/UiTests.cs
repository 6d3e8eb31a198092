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
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls;
using VELVETRO.CYVAVIO.UI.ViewPanels.Toolkits;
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
            var ps = new PrintingSystem();
            var location = new PrintLocation { PrintingSystem = ps, Title = "Case title" };
            ReportHelpers.InitializeStyles(location);
            ReportHelpers.InitDetailDocument(location);
            ReportHelpers.RenderHeader(location);
            ReportHelpers.RenderCells(new[]
            {
                new PrintableCell(0, 0, "Misalignment", "Misalignment (Km)", 1.0f, Renderer.Heading1),
                new PrintableCell(1, 0, "Misalignment", "Total Km", 0.5f, Renderer.Label),
                new PrintableCell(1, 1, "Misalignment", "1.2345", 0.5f, Renderer.Number)
            }, location);
            ReportHelpers.RenderFooter(location, "case.cw6");
            string path = Path.GetTempFileName();
            ps.ExportToPdf(path);

            string pdf = Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(path));
            File.Delete(path);
            Assert.StartsWith("%PDF-1.4", pdf);
            Assert.Contains("(Misalignment \\(Km\\)) Tj", pdf);
            Assert.Contains("(Total Km) Tj", pdf);
            Assert.Contains("(1.2345) Tj", pdf);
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

            using (var form = new ResultGridView(ds))
            {
                form.Show();
                Application.DoEvents();
                TabControl tabs = form.Controls.OfType<TabControl>().Single();
                Assert.Equal("Fracture results", tabs.TabPages.Cast<TabPage>().Single().Text);
                var grid = (GridControl)tabs.TabPages[0].Controls[0];
                var view = (GridView)grid.MainView;
                Assert.Equal(2, view.RowCount);
                Assert.Equal("max", view.Columns[0].Caption);
                Assert.Equal("G5", view.Columns[0].DisplayFormat.FormatString);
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
                Clipboard.SetText("0.15\t300" + nl + "1\t350" + nl + "2\t380" + nl + "5\t420" + nl + "10\t450");
                var grid = (GridControl)form.Controls.Find("gridStressStrain", true).Single();
                grid.ContextMenuStrip.Items["pasteToolStripMenuItem"].PerformClick();
                Assert.Equal(5, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                ((SimpleButton)form.Controls.Find("btnCalculate", true).Single()).PerformClick();

                Assert.Equal(5, form.TkData.StressStrainDataFromLab.Count);
                Assert.Equal(450, form.TkData.StressStrainDataFromLab[4].Stress);
                Assert.Equal(10, form.TkData.StressStrainDataFromLab[4].Strain);
                var reduced = form.TkData.ReducedStressStrainData;
                Assert.True(reduced.Count > 2);
                Assert.Equal(0, reduced[0].Strain);
                Assert.Equal(10, reduced[reduced.Count - 1].Strain);
                form.Close();
            }
            // Closing writes the settings back to the case.
            Assert.True(bdm.CurrentAssessment.ToolkitData.ContainsKey(TKStressStrainReducer.XMLIdentifier));
        }

        [Fact]
        public void PrintOptionsTickExcludesSection()
        {
            ReportOption saved = AssessmentCase.ReportOptions;
            AssessmentCase.ReportOptions = ReportOption.FADPlot;
            try
            {
                using (var form = new frmPrintOptions())
                {
                    form.Show();
                    Application.DoEvents();
                    var list = (CheckedListBoxControl)form.Controls.Find("cbxlReportItems", true).Single();
                    Assert.Equal(14, list.Items.Count);
                    Assert.Equal(CheckState.Checked, list.Items.Single(i => (ReportOption)i.Value == ReportOption.FADPlot).CheckState);
                    list.Items.Single(i => (ReportOption)i.Value == ReportOption.RCurvePlot).CheckState = CheckState.Checked;
                    ((SimpleButton)form.Controls.Find("btnOk", true).Single()).PerformClick();
                    Assert.Equal(ReportOption.FADPlot | ReportOption.RCurvePlot, form.option);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
            }
            finally
            {
                AssessmentCase.ReportOptions = saved;
            }
        }
    }
}
