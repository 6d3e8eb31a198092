using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.Toolkits
{
    partial class TKStressStrainReducer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new TableLayoutPanel();
            gridStressStrain = new DevExpress.XtraGrid.GridControl();
            ctxPasteToGrid = new ContextMenuStrip(components);
            pasteToolStripMenuItem = new ToolStripMenuItem();
            selectAllToolStripMenuItem = new ToolStripMenuItem();
            gridViewStressStrain = new DevExpress.XtraGrid.Views.Grid.GridView();
            colStress = new DevExpress.XtraGrid.Columns.GridColumn();
            colStrain = new DevExpress.XtraGrid.Columns.GridColumn();
            tableLayoutPanel2 = new TableLayoutPanel();
            txtPoints = new DevExpress.XtraEditors.TextEdit();
            txtScalingYield = new DevExpress.XtraEditors.TextEdit();
            unitLabel3 = new ReusableControls.UnitLabel();
            txtYield = new DevExpress.XtraEditors.TextEdit();
            unitLabel2 = new ReusableControls.UnitLabel();
            txtE = new DevExpress.XtraEditors.TextEdit();
            unitLabel1 = new ReusableControls.UnitLabel();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            sgStressStrain = new NationalInstruments.UI.WindowsForms.ScatterGraph();
            spLabData = new NationalInstruments.UI.ScatterPlot();
            xAxis1 = new NationalInstruments.UI.XAxis();
            yAxis1 = new NationalInstruments.UI.YAxis();
            spReducedData = new NationalInstruments.UI.ScatterPlot();
            tableLayoutPanel3 = new TableLayoutPanel();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnCalculate = new DevExpress.XtraEditors.SimpleButton();
            errorProvider1 = new ErrorProvider(components);
            ctxStressStrainGraph = new ContextMenuStrip(components);
            exportReducedDataToolStripMenuItem = new ToolStripMenuItem();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)gridStressStrain).BeginInit();
            ctxPasteToGrid.SuspendLayout();
            ((ISupportInitialize)gridViewStressStrain).BeginInit();
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)txtPoints.Properties).BeginInit();
            ((ISupportInitialize)txtScalingYield.Properties).BeginInit();
            ((ISupportInitialize)txtYield.Properties).BeginInit();
            ((ISupportInitialize)txtE.Properties).BeginInit();
            ((ISupportInitialize)sgStressStrain).BeginInit();
            tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)errorProvider1).BeginInit();
            ctxStressStrainGraph.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 38.2867126F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 61.7132874F));
            tableLayoutPanel1.Controls.Add(gridStressStrain, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 2, 0);
            tableLayoutPanel1.Controls.Add(sgStressStrain, 2, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 2, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Margin = new Padding(5);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(953, 837);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // gridStressStrain
            // 
            gridStressStrain.ContextMenuStrip = ctxPasteToGrid;
            gridStressStrain.Dock = DockStyle.Fill;
            gridStressStrain.EmbeddedNavigator.Margin = new Padding(5);
            gridStressStrain.Location = new Point(5, 5);
            gridStressStrain.MainView = gridViewStressStrain;
            gridStressStrain.Margin = new Padding(5);
            gridStressStrain.Name = "gridStressStrain";
            tableLayoutPanel1.SetRowSpan(gridStressStrain, 2);
            gridStressStrain.Size = new Size(354, 753);
            gridStressStrain.TabIndex = 8;
            gridStressStrain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewStressStrain });
            gridStressStrain.Load += gridStressStrain_Load;
            // 
            // ctxPasteToGrid
            // 
            ctxPasteToGrid.ImageScalingSize = new Size(28, 28);
            ctxPasteToGrid.Items.AddRange(new ToolStripItem[] { pasteToolStripMenuItem, selectAllToolStripMenuItem });
            ctxPasteToGrid.Name = "ctxPasteToGrid";
            ctxPasteToGrid.Size = new Size(191, 72);
            // 
            // pasteToolStripMenuItem
            // 
            pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            pasteToolStripMenuItem.Size = new Size(190, 34);
            pasteToolStripMenuItem.Text = "Paste";
            pasteToolStripMenuItem.Click += pasteToolStripMenuItem_Click;
            // 
            // selectAllToolStripMenuItem
            // 
            selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            selectAllToolStripMenuItem.Size = new Size(190, 34);
            selectAllToolStripMenuItem.Text = "Select All";
            selectAllToolStripMenuItem.ToolTipText = "Select all items in grid, to delete use the Del key, to copy Ctrl+c";
            selectAllToolStripMenuItem.Click += selectAllToolStripMenuItem_Click;
            // 
            // gridViewStressStrain
            // 
            gridViewStressStrain.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colStress, colStrain });
            gridViewStressStrain.GridControl = gridStressStrain;
            gridViewStressStrain.Name = "gridViewStressStrain";
            gridViewStressStrain.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            gridViewStressStrain.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            gridViewStressStrain.OptionsCustomization.AllowColumnMoving = false;
            gridViewStressStrain.OptionsCustomization.AllowFilter = false;
            gridViewStressStrain.OptionsCustomization.AllowGroup = false;
            gridViewStressStrain.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewStressStrain.OptionsCustomization.AllowSort = false;
            gridViewStressStrain.OptionsFilter.AllowFilterEditor = false;
            gridViewStressStrain.OptionsFind.AllowFindPanel = false;
            gridViewStressStrain.OptionsSelection.MultiSelect = true;
            gridViewStressStrain.OptionsView.ColumnAutoWidth = false;
            gridViewStressStrain.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gridViewStressStrain.OptionsView.ShowGroupExpandCollapseButtons = false;
            gridViewStressStrain.OptionsView.ShowGroupPanel = false;
            gridViewStressStrain.KeyDown += dgvStressStrain_KeyDown;
            gridViewStressStrain.ValidatingEditor += gridViewStressStrain_ValidatingEditor;
            // 
            // colStress
            // 
            colStress.Caption = "Stress (MPa)";
            colStress.Name = "colStress";
            colStress.Visible = true;
            colStress.VisibleIndex = 1;
            // 
            // colStrain
            // 
            colStrain.Caption = "Strain (%)";
            colStrain.Name = "colStrain";
            colStrain.Visible = true;
            colStrain.VisibleIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 3;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.Controls.Add(txtPoints, 0, 2);
            tableLayoutPanel2.Controls.Add(txtScalingYield, 1, 3);
            tableLayoutPanel2.Controls.Add(unitLabel3, 2, 3);
            tableLayoutPanel2.Controls.Add(txtYield, 1, 1);
            tableLayoutPanel2.Controls.Add(unitLabel2, 2, 1);
            tableLayoutPanel2.Controls.Add(txtE, 1, 0);
            tableLayoutPanel2.Controls.Add(unitLabel1, 2, 0);
            tableLayoutPanel2.Controls.Add(label1, 0, 0);
            tableLayoutPanel2.Controls.Add(label2, 0, 1);
            tableLayoutPanel2.Controls.Add(label3, 0, 2);
            tableLayoutPanel2.Controls.Add(label4, 0, 3);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new Point(369, 5);
            tableLayoutPanel2.Margin = new Padding(5);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 5;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            tableLayoutPanel2.Size = new Size(579, 200);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // txtPoints
            // 
            txtPoints.Dock = DockStyle.Fill;
            txtPoints.Location = new Point(186, 85);
            txtPoints.Margin = new Padding(5);
            txtPoints.Name = "txtPoints";
            txtPoints.Size = new Size(205, 30);
            txtPoints.TabIndex = 3;
            txtPoints.Validating += txt_Validating;
            // 
            // txtScalingYield
            // 
            txtScalingYield.Dock = DockStyle.Fill;
            txtScalingYield.Location = new Point(186, 125);
            txtScalingYield.Margin = new Padding(5);
            txtScalingYield.Name = "txtScalingYield";
            txtScalingYield.Size = new Size(205, 30);
            txtScalingYield.TabIndex = 4;
            txtScalingYield.Validating += txt_Validating;
            // 
            // unitLabel3
            // 
            unitLabel3.AutoSize = true;
            unitLabel3.Dock = DockStyle.Left;
            unitLabel3.Location = new Point(401, 120);
            unitLabel3.Margin = new Padding(5, 0, 5, 0);
            unitLabel3.Name = "unitLabel3";
            unitLabel3.Size = new Size(47, 40);
            unitLabel3.TabIndex = 15;
            unitLabel3.Text = "MPa";
            unitLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            unitLabel3.Units = Types.UnitType.Stress;
            unitLabel3.UnitScheme = Types.UnitSystem.SI;
            // 
            // txtYield
            // 
            txtYield.Dock = DockStyle.Fill;
            txtYield.Location = new Point(186, 45);
            txtYield.Margin = new Padding(5);
            txtYield.Name = "txtYield";
            txtYield.Size = new Size(205, 30);
            txtYield.TabIndex = 2;
            txtYield.Validating += txt_Validating;
            // 
            // unitLabel2
            // 
            unitLabel2.AutoSize = true;
            unitLabel2.Dock = DockStyle.Left;
            unitLabel2.Location = new Point(401, 40);
            unitLabel2.Margin = new Padding(5, 0, 5, 0);
            unitLabel2.Name = "unitLabel2";
            unitLabel2.Size = new Size(47, 40);
            unitLabel2.TabIndex = 13;
            unitLabel2.Text = "MPa";
            unitLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            unitLabel2.Units = Types.UnitType.Stress;
            unitLabel2.UnitScheme = Types.UnitSystem.SI;
            // 
            // txtE
            // 
            txtE.Dock = DockStyle.Fill;
            txtE.Location = new Point(186, 5);
            txtE.Margin = new Padding(5);
            txtE.Name = "txtE";
            txtE.Size = new Size(205, 30);
            txtE.TabIndex = 1;
            txtE.Validating += txt_Validating;
            // 
            // unitLabel1
            // 
            unitLabel1.AutoSize = true;
            unitLabel1.Dock = DockStyle.Left;
            unitLabel1.Location = new Point(401, 0);
            unitLabel1.Margin = new Padding(5, 0, 5, 0);
            unitLabel1.Name = "unitLabel1";
            unitLabel1.Size = new Size(47, 40);
            unitLabel1.TabIndex = 11;
            unitLabel1.Text = "MPa";
            unitLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            unitLabel1.Units = Types.UnitType.Stress;
            unitLabel1.UnitScheme = Types.UnitSystem.SI;
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Left;
            label1.AutoSize = true;
            label1.Location = new Point(5, 8);
            label1.Margin = new Padding(5, 0, 5, 0);
            label1.Name = "label1";
            label1.Size = new Size(171, 24);
            label1.TabIndex = 0;
            label1.Text = "Youngs Modulus E";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new Point(5, 48);
            label2.Margin = new Padding(5, 0, 5, 0);
            label2.Name = "label2";
            label2.Size = new Size(136, 24);
            label2.TabIndex = 1;
            label2.Text = "Yield Strength";
            // 
            // label3
            // 
            label3.Anchor = AnchorStyles.Left;
            label3.AutoSize = true;
            label3.Location = new Point(5, 88);
            label3.Margin = new Padding(5, 0, 5, 0);
            label3.Name = "label3";
            label3.Size = new Size(163, 24);
            label3.TabIndex = 2;
            label3.Text = "Number of Points";
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new Point(5, 128);
            label4.Margin = new Padding(5, 0, 5, 0);
            label4.Name = "label4";
            label4.Size = new Size(123, 24);
            label4.TabIndex = 3;
            label4.Text = "Scaling Yield";
            // 
            // sgStressStrain
            // 
            sgStressStrain.Caption = "Stress Strain Data";
            sgStressStrain.Dock = DockStyle.Fill;
            sgStressStrain.InteractionMode = NationalInstruments.UI.GraphInteractionModes.ZoomX | NationalInstruments.UI.GraphInteractionModes.ZoomY | NationalInstruments.UI.GraphInteractionModes.ZoomAroundPoint | NationalInstruments.UI.GraphInteractionModes.PanX | NationalInstruments.UI.GraphInteractionModes.PanY | NationalInstruments.UI.GraphInteractionModes.DragCursor | NationalInstruments.UI.GraphInteractionModes.DragAnnotationCaption | NationalInstruments.UI.GraphInteractionModes.EditRange;
            sgStressStrain.Location = new Point(369, 215);
            sgStressStrain.Margin = new Padding(5);
            sgStressStrain.Name = "sgStressStrain";
            sgStressStrain.PlotAreaColor = Color.White;
            sgStressStrain.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] { spLabData, spReducedData });
            sgStressStrain.Size = new Size(579, 543);
            sgStressStrain.TabIndex = 6;
            sgStressStrain.XAxes.AddRange(new NationalInstruments.UI.XAxis[] { xAxis1 });
            sgStressStrain.YAxes.AddRange(new NationalInstruments.UI.YAxis[] { yAxis1 });
            sgStressStrain.DoubleClick += sgStressStrain_DoubleClick;
            // 
            // spLabData
            // 
            spLabData.AntiAliased = true;
            spLabData.LineColor = Color.LimeGreen;
            spLabData.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
            spLabData.LineStyle = NationalInstruments.UI.LineStyle.None;
            spLabData.LineWidth = 2F;
            spLabData.PointColor = Color.LimeGreen;
            spLabData.PointStyle = NationalInstruments.UI.PointStyle.Cross;
            spLabData.SmoothUpdates = true;
            spLabData.XAxis = xAxis1;
            spLabData.YAxis = yAxis1;
            // 
            // xAxis1
            // 
            xAxis1.AutoMinorDivisionFrequency = 5;
            xAxis1.Caption = "Strain (%)";
            xAxis1.MajorDivisions.GridVisible = true;
            // 
            // yAxis1
            // 
            yAxis1.AutoMinorDivisionFrequency = 5;
            yAxis1.Caption = "Stress (MPa)";
            yAxis1.MajorDivisions.GridVisible = true;
            // 
            // spReducedData
            // 
            spReducedData.LineStyle = NationalInstruments.UI.LineStyle.None;
            spReducedData.PointColor = Color.DarkRed;
            spReducedData.PointStyle = NationalInstruments.UI.PointStyle.SolidDiamond;
            spReducedData.XAxis = xAxis1;
            spReducedData.YAxis = yAxis1;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.Anchor = AnchorStyles.Right;
            tableLayoutPanel3.ColumnCount = 4;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.Controls.Add(btnOk, 3, 0);
            tableLayoutPanel3.Controls.Add(btnCancel, 2, 0);
            tableLayoutPanel3.Controls.Add(btnCalculate, 1, 0);
            tableLayoutPanel3.Location = new Point(443, 768);
            tableLayoutPanel3.Margin = new Padding(5);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new RowStyle());
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new Size(505, 64);
            tableLayoutPanel3.TabIndex = 4;
            // 
            // btnOk
            // 
            btnOk.Location = new Point(343, 5);
            btnOk.Margin = new Padding(5);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(157, 57);
            btnOk.TabIndex = 9;
            btnOk.Text = "Ok";
            btnOk.Click += btnOk_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(176, 5);
            btnCancel.Margin = new Padding(5);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(157, 57);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Cancel";
            btnCancel.Click += btnCancel_Click;
            // 
            // btnCalculate
            // 
            btnCalculate.Location = new Point(9, 5);
            btnCalculate.Margin = new Padding(5);
            btnCalculate.Name = "btnCalculate";
            btnCalculate.Size = new Size(157, 57);
            btnCalculate.TabIndex = 7;
            btnCalculate.Text = "Calculate";
            btnCalculate.Click += btnCalculate_Click;
            // 
            // errorProvider1
            // 
            errorProvider1.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider1.ContainerControl = this;
            // 
            // ctxStressStrainGraph
            // 
            ctxStressStrainGraph.ImageScalingSize = new Size(28, 28);
            ctxStressStrainGraph.Items.AddRange(new ToolStripItem[] { exportReducedDataToolStripMenuItem });
            ctxStressStrainGraph.Name = "ctxStressStrainGraph";
            ctxStressStrainGraph.Size = new Size(293, 38);
            // 
            // exportReducedDataToolStripMenuItem
            // 
            exportReducedDataToolStripMenuItem.Name = "exportReducedDataToolStripMenuItem";
            exportReducedDataToolStripMenuItem.Size = new Size(292, 34);
            exportReducedDataToolStripMenuItem.Text = "Export reduced data";
            exportReducedDataToolStripMenuItem.Click += exportReducedDataToolStripMenuItem_Click;
            // 
            // TKStressStrainReducer
            // 
            AutoScaleDimensions = new SizeF(10F, 23F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(953, 837);
            Controls.Add(tableLayoutPanel1);
            Margin = new Padding(5);
            Name = "TKStressStrainReducer";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Stress Strain Reducer";
            FormClosing += TKStressStrainReducer_FormClosing;
            Load += TKStressStrainReducer_Load;
            tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)gridStressStrain).EndInit();
            ctxPasteToGrid.ResumeLayout(false);
            ((ISupportInitialize)gridViewStressStrain).EndInit();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((ISupportInitialize)txtPoints.Properties).EndInit();
            ((ISupportInitialize)txtScalingYield.Properties).EndInit();
            ((ISupportInitialize)txtYield.Properties).EndInit();
            ((ISupportInitialize)txtE.Properties).EndInit();
            ((ISupportInitialize)sgStressStrain).EndInit();
            tableLayoutPanel3.ResumeLayout(false);
            ((ISupportInitialize)errorProvider1).EndInit();
            ctxStressStrainGraph.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private NationalInstruments.UI.WindowsForms.ScatterGraph sgStressStrain;
        private NationalInstruments.UI.ScatterPlot spLabData;
        private NationalInstruments.UI.XAxis xAxis1;
        private NationalInstruments.UI.YAxis yAxis1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private DevExpress.XtraEditors.TextEdit txtPoints;
        private DevExpress.XtraEditors.TextEdit txtScalingYield;
        private ReusableControls.UnitLabel unitLabel3;
        private DevExpress.XtraEditors.TextEdit txtYield;
        private ReusableControls.UnitLabel unitLabel2;
        private DevExpress.XtraEditors.TextEdit txtE;
        private ReusableControls.UnitLabel unitLabel1;
        private DevExpress.XtraEditors.SimpleButton btnCalculate;
        private System.Windows.Forms.ContextMenuStrip ctxPasteToGrid;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private NationalInstruments.UI.ScatterPlot spReducedData;
        private ContextMenuStrip ctxStressStrainGraph;
        private ToolStripMenuItem exportReducedDataToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraGrid.GridControl gridStressStrain;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewStressStrain;
        private DevExpress.XtraGrid.Columns.GridColumn colStress;
        private DevExpress.XtraGrid.Columns.GridColumn colStrain;
        private ToolStripMenuItem selectAllToolStripMenuItem;
    }
}
