using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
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
    }
}
