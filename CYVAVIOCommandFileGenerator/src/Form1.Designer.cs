namespace CYVAVIO.CommandFileGenerator
{
#pragma warning disable S2368 // Public methods should not have multidimensional array parameters
    partial class Form1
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (bworker != null) { bworker.Dispose(); }
            }
            base.Dispose(disposing);
        }
#pragma warning restore S2368 // Public methods should not have multidimensional array parameters

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnCopyResultsForExcel = new System.Windows.Forms.Button();
            this.progressBarWorker = new System.Windows.Forms.ProgressBar();
            this.btnReadRunText = new System.Windows.Forms.Button();
            this.cbxParallel = new System.Windows.Forms.CheckBox();
            this.txtCPUCount = new System.Windows.Forms.TextBox();
            this.lblCases = new System.Windows.Forms.Label();
            this.lblParallelism = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1765, 1209);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.btnCopyResultsForExcel, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.progressBarWorker, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.btnReadRunText, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cbxParallel, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtCPUCount, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.lblCases, 3, 3);
            this.tableLayoutPanel2.Controls.Add(this.lblParallelism, 3, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 1090);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel1.SetRowSpan(this.tableLayoutPanel2, 1);
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(1753, 113);
            this.tableLayoutPanel2.TabIndex = 4;
            // 
            // btnCopyResultsForExcel
            // 
            this.btnCopyResultsForExcel.AutoSize = true;
            this.btnCopyResultsForExcel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCopyResultsForExcel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCopyResultsForExcel.Location = new System.Drawing.Point(164, 6);
            this.btnCopyResultsForExcel.Margin = new System.Windows.Forms.Padding(6);
            this.btnCopyResultsForExcel.Name = "btnCopyResultsForExcel";
            this.tableLayoutPanel2.SetRowSpan(this.btnCopyResultsForExcel, 2);
            this.btnCopyResultsForExcel.Size = new System.Drawing.Size(136, 64);
            this.btnCopyResultsForExcel.TabIndex = 11;
            this.btnCopyResultsForExcel.Text = "Copy results \r\nfor Excel";
            this.btnCopyResultsForExcel.UseVisualStyleBackColor = true;
            this.btnCopyResultsForExcel.Click += new System.EventHandler(this.btnCopyResultsForExcel_Click);
            // 
            // progressBarWorker
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.progressBarWorker, 3);
            this.progressBarWorker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarWorker.Location = new System.Drawing.Point(6, 82);
            this.progressBarWorker.Margin = new System.Windows.Forms.Padding(6);
            this.progressBarWorker.Name = "progressBarWorker";
            this.progressBarWorker.Size = new System.Drawing.Size(1394, 25);
            this.progressBarWorker.Step = 2;
            this.progressBarWorker.TabIndex = 9;
            // 
            // btnReadRunText
            // 
            this.btnReadRunText.AutoSize = true;
            this.btnReadRunText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnReadRunText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnReadRunText.Location = new System.Drawing.Point(6, 6);
            this.btnReadRunText.Margin = new System.Windows.Forms.Padding(6);
            this.btnReadRunText.Name = "btnReadRunText";
            this.tableLayoutPanel2.SetRowSpan(this.btnReadRunText, 2);
            this.btnReadRunText.Size = new System.Drawing.Size(146, 64);
            this.btnReadRunText.TabIndex = 8;
            this.btnReadRunText.Text = "Read and Run\r\nText file";
            this.btnReadRunText.UseVisualStyleBackColor = true;
            this.btnReadRunText.Click += new System.EventHandler(this.btnReadRunText_Click);
            // 
            // cbxParallel
            // 
            this.cbxParallel.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.cbxParallel, 2);
            this.cbxParallel.Location = new System.Drawing.Point(1412, 6);
            this.cbxParallel.Margin = new System.Windows.Forms.Padding(6);
            this.cbxParallel.Name = "cbxParallel";
            this.cbxParallel.Size = new System.Drawing.Size(250, 29);
            this.cbxParallel.TabIndex = 12;
            this.cbxParallel.Text = "Run in parallel (No pdf\'s)";
            this.cbxParallel.UseVisualStyleBackColor = true;
            this.cbxParallel.CheckedChanged += new System.EventHandler(this.cbxParallel_CheckedChanged);
            // 
            // txtCPUCount
            // 
            this.txtCPUCount.Enabled = false;
            this.txtCPUCount.Location = new System.Drawing.Point(1646, 44);
            this.txtCPUCount.Name = "txtCPUCount";
            this.txtCPUCount.Size = new System.Drawing.Size(104, 29);
            this.txtCPUCount.TabIndex = 13;
            this.txtCPUCount.Text = "-1";
            this.toolTip1.SetToolTip(this.txtCPUCount, "Max degree if Parallelism (-1 automatic, 1 - single cpu)");
            // 
            // lblCases
            // 
            this.lblCases.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCases.AutoSize = true;
            this.lblCases.Location = new System.Drawing.Point(1412, 82);
            this.lblCases.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblCases.Name = "lblCases";
            this.lblCases.Size = new System.Drawing.Size(97, 25);
            this.lblCases.TabIndex = 10;
            this.lblCases.Text = "cases run";
            // 
            // lblParallelism
            // 
            this.lblParallelism.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblParallelism.AutoSize = true;
            this.lblParallelism.Location = new System.Drawing.Point(1412, 46);
            this.lblParallelism.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblParallelism.Name = "lblParallelism";
            this.lblParallelism.Size = new System.Drawing.Size(225, 25);
            this.lblParallelism.TabIndex = 10;
            this.lblParallelism.Text = "Parallelism (-1 is default)";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoScroll = true;
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.gridControl1, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1753, 1072);
            this.tableLayoutPanel3.TabIndex = 5;
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(6);
            this.gridControl1.Location = new System.Drawing.Point(6, 6);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Margin = new System.Windows.Forms.Padding(6);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(1741, 1060);
            this.gridControl1.TabIndex = 3;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView3});
            // 
            // gridView1
            // 
            this.gridView1.DetailHeight = 646;
            this.gridView1.FixedLineWidth = 4;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            // 
            // gridView3
            // 
            this.gridView3.DetailHeight = 646;
            this.gridView3.FixedLineWidth = 4;
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(11F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1765, 1209);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "Form1";
            this.Text = "Crackwise 6 Batch mode";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnCopyResultsForExcel;
        private System.Windows.Forms.ProgressBar progressBarWorker;
        private System.Windows.Forms.Label lblCases;
        private System.Windows.Forms.Button btnReadRunText;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private System.Windows.Forms.CheckBox cbxParallel;
        private System.Windows.Forms.TextBox txtCPUCount;
        private System.Windows.Forms.Label lblParallelism;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
#pragma warning restore S2368 // Public methods should not have multidimensional array parameters
}
