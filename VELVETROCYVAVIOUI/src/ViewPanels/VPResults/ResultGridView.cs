/*
 * Shows each table of a DataSet on its own tab, in a read-only banded grid. The constructor builds
 * one grid per table through InitializeGrid, binds it to the DataSet with the table name as data
 * member, and hooks dg_Load. When a grid loads, dg_Load applies the display setup to every view of
 * that grid. The setup formats double columns, cleans captions, and wires keyboard and mouse
 * handlers that select all cells or toggle a whole column's selection.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using VELVETRO.CYVAVIO.UI.Properties;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;
using DataColumn = System.Data.DataColumn;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPResults
{
    public class ResultGridView : XtraForm
    {
        private System.ComponentModel.IContainer components;
        private XtraTabControl containingTab;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage xtraTabPage2;
        #region public interface
        /// <summary>
        /// A null DataSet leaves the designer layout and its placeholder tab as they are, and the
        /// icon is not set.
        /// </summary>
        public ResultGridView(DataSet _ds)
        {
            InitializeComponent();
            if (_ds == null)
            {
                return;
            }
            Icon = Resources.CW5ProgramIcon;
            // Removes the designer placeholder page so only data tabs remain; an empty DataSet
            // leaves the tab control with no pages.
            containingTab.TabPages.Clear();
            foreach(DataTable dt in _ds.Tables)
            {
              var grid = InitializeGrid(dt);
              // Spaces become underscores for control names, while the tab text keeps the original
              // table name.
              var name = dt.TableName.Replace(" ", "_");
              XtraTabPage page= new XtraTabPage { Text=dt.TableName, Name = $"tabPage{name}",AutoScroll=true};
              // Binding the whole DataSet with DataMember selects this table, so the grid shows
              // that table's rows.
              grid.DataSource = _ds;
              grid.DataMember = dt.TableName;
              page.Controls.Add(grid);
              containingTab.TabPages.Add(page);
              grid.Load += dg_Load;
            }
        }
        /// <summary>
        /// Builds a grid docked to fill its page, with one hidden band and a banded view that is
        /// read-only and allows sorting; the Load setup later turns sorting off.
        /// </summary>
        private GridControl InitializeGrid(DataTable table)
        {
            var name = table.TableName.Replace(" ", "_");
            DevExpress.XtraGrid.GridControl grid = new DevExpress.XtraGrid.GridControl();
            DevExpress.XtraGrid.Views.BandedGrid.BandedGridView view = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand1 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();

            ((System.ComponentModel.ISupportInitialize)(grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(view)).BeginInit();
            // Suspends layout on the form, not on the grid, while the grid is configured.
            this.SuspendLayout();
            // 
            // grid
            // 
            grid.Dock = System.Windows.Forms.DockStyle.Fill;
            grid.MainView = view;
            grid.Name = $"grid{name}";
            grid.TabIndex = 0;
            grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            view});
            // 
            // view
            // 
            view.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            gridBand1});
            view.GridControl = grid;
            view.Name = "bandedGridView1";
            view.OptionsBehavior.ReadOnly = true;
            view.OptionsCustomization.AllowSort = true;
            view.OptionsView.ShowBands = false;
            view.OptionsView.ShowGroupExpandCollapseButtons = false;
            view.OptionsView.ShowGroupPanel = false;
            // 
            // gridBand1
            // 
            gridBand1.Caption = "gridBand1";
            gridBand1.Name = "gridBand1";
            gridBand1.VisibleIndex = 0;
            ((System.ComponentModel.ISupportInitialize)(grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(view)).EndInit();
            this.ResumeLayout(false);
            return grid;
        }

        /// <summary>
        /// Runs as each grid loads and applies the display setup to all its views. Every view is
        /// cast to BandedGridView, which matches the single view that InitializeGrid adds.
        /// </summary>
        private void dg_Load(object sender, EventArgs e)
        {
            var gc = sender as GridControl;
            if (gc == null)
            {
                return;
            }
            foreach (var gv in gc.ViewCollection)
                SetupGridViewDisplayOptionsForReadonlySelectableG5((BandedGridView)gv);
        }

        /// <summary>
        /// Set-only: a value equal to the current form text (compared case-sensitively) is not
        /// reassigned.
        /// </summary>
        public string Title
        {
            set
            {
                if (string.Compare(Text, value, false) == 0)
                {
                    return;
                }
                Text = value;
            }
        }
        #endregion
        #region private properties
        /// <summary>
        /// Makes the view read-only with cell-level multi-selection and filtering, wraps header
        /// text, and disallows sorting, grouping, moving or hiding columns.
        /// </summary>
        private static void SetupGridViewDisplayOptionsForReadonlySelectableG5(BandedGridView gv)
        {
            gv.Appearance.HeaderPanel.Options.UseTextOptions = true;
            gv.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.Wrap;
            gv.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            gv.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            gv.OptionsBehavior.Editable = false;
            gv.OptionsBehavior.ReadOnly = true;
            gv.OptionsCustomization.AllowColumnMoving = false;
            gv.OptionsCustomization.AllowFilter = true;
            gv.OptionsCustomization.AllowGroup = false;
            gv.OptionsCustomization.AllowQuickHideColumns = false;
            gv.OptionsCustomization.AllowSort = false;
            gv.OptionsSelection.MultiSelect = true;
            gv.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            gv.OptionsView.ShowBands = false;
            gv.OptionsView.ShowGroupExpandCollapseButtons = false;
            gv.OptionsView.ColumnAutoWidth = false;
            gv.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gv.OptionsView.ShowGroupPanel = false;
            // Only for double type format
            for (int i = 0; i < gv.Columns.Count; ++i)
            {
                if (gv.Columns[i].ColumnType == typeof(double))
                {
                    gv.Columns[i].DisplayFormat.FormatType = FormatType.Numeric;
                    // G5 shows at most five significant digits: 3.14159265 appears as 3.1416.
                    gv.Columns[i].DisplayFormat.FormatString = "G5";
                }
                // The caption comes from the table column, with a leading "Lr" removed and
                // whitespace trimmed: "LrStress " becomes "Stress".
                gv.Columns[i].Caption = Regex.Replace(((DataColumn)((DataView)gv.DataSource).Table.Columns[i]).Caption, "^Lr", string.Empty).Trim();
            }
            // The handlers are static, so they keep no reference to the form.
            gv.MouseDown += gv_MouseDown;
            gv.KeyDown += Gv_KeyDown;
        }

        private static void Gv_KeyDown(object sender, KeyEventArgs e)
        {
            var view = sender as BandedGridView;
            // Ctrl+A with no other modifier selects every cell.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                view.SelectAll();
            }
        }

        private static void gv_MouseDown(object sender, MouseEventArgs e)
        {
            // Acts only when exactly Shift and Ctrl are held, read from the current keyboard state
            // rather than from the event.
            if (ModifierKeys != (Keys.Shift | Keys.Control))
                return;
            BandedGridView view = (BandedGridView)sender;
            BandedGridHitInfo hitInfo = view.CalcHitInfo(e.Location);
            // A click on a column header, or on a column shown in the group panel, toggles that
            // column and marks the click handled so the view does not process it too.
            if (hitInfo.InColumn)
                SelectCells(hitInfo.Column);
            else if (hitInfo.InGroupPanel && hitInfo.Column != null)
                SelectCells(hitInfo.Column);
            else
                return;
            ((DXMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Toggles a whole column: if any row already has a selected cell in it, that column's
        /// cells in every row are unselected; otherwise they are all selected. The scan stops at
        /// the first selected cell it finds.
        /// </summary>
        public static void SelectCells(BandedGridColumn column)
        {
            bool isSelected = false;
            for (int i = 0; i < column.View.RowCount; i++)
            {
                var cells = column.View.GetSelectedCells(i);
                foreach (GridColumn item in cells)
                {
                    if (item.ColumnHandle == column.ColumnHandle)
                    {
                        isSelected = true;
                        break;
                    }
                }
                if (isSelected) break;
            }
            if (isSelected)
                column.View.UnSelectCells(0, column, column.View.RowCount - 1, column);
            else
                column.View.SelectCells(0, column, column.View.RowCount - 1, column);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            else
            {
                if (containingTab.TabPages != null)
                {
                  // For each page whose first control is a grid, removes the static mouse handler
                  // from that grid's main view.
                  foreach (XtraTabPage page in containingTab.TabPages)
                  {
                    if (page.Controls != null && page.Controls.Count > 0 && page.Controls[0] is GridControl)
                    {
                            GridControl g = (GridControl) page.Controls[0];
                            if (g != null)
                            {
                                g.MainView.MouseDown -= gv_MouseDown;

                            }
                    }
                  }
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: a tab control filling the form with one placeholder page, and the
        /// default window title.
        /// </summary>
        private void InitializeComponent()
        {
            this.containingTab = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.containingTab)).BeginInit();
            this.containingTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // containingTab
            // 
            this.containingTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containingTab.Location = new System.Drawing.Point(0, 0);
            this.containingTab.Name = "containingTab";
            this.containingTab.SelectedTabPage = this.xtraTabPage2;
            this.containingTab.Size = new System.Drawing.Size(753, 634);
            this.containingTab.TabIndex = 0;
            this.containingTab.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage2});
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(747, 606);
            this.xtraTabPage2.Text = "xtraTabPage2";
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(747, 606);
            this.xtraTabPage1.Text = "xtraTabPage1";
            // 
            // ResultGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(753, 634);
            this.Controls.Add(this.containingTab);
            this.Name = "ResultGridView";
            this.Text = "Intermediate Results";
            ((System.ComponentModel.ISupportInitialize)(this.containingTab)).EndInit();
            this.containingTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
