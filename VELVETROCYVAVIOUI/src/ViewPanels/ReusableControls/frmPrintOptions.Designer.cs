namespace VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls
{
    partial class frmPrintOptions
    {
        #region Private variables

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Private methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpLayout = new System.Windows.Forms.TableLayoutPanel();
            this.gbxOptions = new System.Windows.Forms.GroupBox();
            this.cbxlReportItems = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.tlpOkCancel = new System.Windows.Forms.TableLayoutPanel();
            this.btnReset = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveDefault = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.tlpLayout.SuspendLayout();
            this.gbxOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbxlReportItems)).BeginInit();
            this.tlpOkCancel.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpLayout
            // 
            this.tlpLayout.ColumnCount = 1;
            this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLayout.Controls.Add(this.pnlContent, 0, 0);
            this.tlpLayout.Controls.Add(this.tlpOkCancel, 0, 1);
            this.tlpLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLayout.Location = new System.Drawing.Point(0, 0);
            this.tlpLayout.Name = "tlpLayout";
            this.tlpLayout.RowCount = 2;
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpLayout.Size = new System.Drawing.Size(516, 511);
            this.tlpLayout.TabIndex = 0;
            // 
            // gbxOptions
            // 
            this.gbxOptions.AutoSize = true;
            this.gbxOptions.Controls.Add(this.cbxlReportItems);
            this.gbxOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxOptions.Location = new System.Drawing.Point(0, 0);
            this.gbxOptions.Name = "gbxOptions";
            this.gbxOptions.Size = new System.Drawing.Size(510, 443);
            this.gbxOptions.TabIndex = 0;
            this.gbxOptions.TabStop = false;
            this.gbxOptions.Text = "Items to exclude from report";
            // 
            // cbxlReportItems
            // 
            this.cbxlReportItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxlReportItems.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null)});
            this.cbxlReportItems.Location = new System.Drawing.Point(3, 29);
            this.cbxlReportItems.Name = "cbxlReportItems";
            this.cbxlReportItems.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.cbxlReportItems.Size = new System.Drawing.Size(504, 411);
            this.cbxlReportItems.TabIndex = 0;
            // 
            // tlpOkCancel
            // 
            this.tlpOkCancel.AutoSize = true;
            this.tlpOkCancel.ColumnCount = 5;
            this.tlpOkCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpOkCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpOkCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOkCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpOkCancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpOkCancel.Controls.Add(this.btnReset, 1, 0);
            this.tlpOkCancel.Controls.Add(this.btnOk, 3, 0);
            this.tlpOkCancel.Controls.Add(this.btnSaveDefault, 0, 0);
            this.tlpOkCancel.Controls.Add(this.btnCancel, 4, 0);
            this.tlpOkCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpOkCancel.Location = new System.Drawing.Point(3, 452);
            this.tlpOkCancel.Name = "tlpOkCancel";
            this.tlpOkCancel.RowCount = 1;
            this.tlpOkCancel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpOkCancel.Size = new System.Drawing.Size(510, 56);
            this.tlpOkCancel.TabIndex = 1;
            // 
            // btnReset
            // 
            this.btnReset.AutoWidthInLayoutControl = true;
            this.btnReset.Location = new System.Drawing.Point(109, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(100, 50);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "Reset";
            this.btnReset.TextChanged += new System.EventHandler(this.btnOk_TextChanged);
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // btnOk
            // 
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Location = new System.Drawing.Point(301, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 50);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Ok";
            this.btnOk.TextChanged += new System.EventHandler(this.btnOk_TextChanged);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnSaveDefault
            // 
            this.btnSaveDefault.AutoWidthInLayoutControl = true;
            this.btnSaveDefault.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnSaveDefault.Location = new System.Drawing.Point(3, 3);
            this.btnSaveDefault.Name = "btnSaveDefault";
            this.btnSaveDefault.Size = new System.Drawing.Size(100, 50);
            this.btnSaveDefault.TabIndex = 0;
            this.btnSaveDefault.Text = "Save as Default";
            this.btnSaveDefault.TextChanged += new System.EventHandler(this.btnOk_TextChanged);
            this.btnSaveDefault.Click += new System.EventHandler(this.btnSaveDefault_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.Location = new System.Drawing.Point(407, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 50);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextChanged += new System.EventHandler(this.btnOk_TextChanged);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlContent
            // 
            this.pnlContent.AutoScroll = true;
            this.pnlContent.AutoSize = true;
            this.pnlContent.Controls.Add(this.gbxOptions);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(3, 3);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(510, 443);
            this.pnlContent.TabIndex = 2;
            // 
            // frmPrintOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(516, 511);
            this.Controls.Add(this.tlpLayout);
            this.MinimizeBox = false;
            this.Name = "frmPrintOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Options";
            this.Load += new System.EventHandler(this.frmPrintOptions_Load);
            this.tlpLayout.ResumeLayout(false);
            this.tlpLayout.PerformLayout();
            this.gbxOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbxlReportItems)).EndInit();
            this.tlpOkCancel.ResumeLayout(false);
            this.pnlContent.ResumeLayout(false);
            this.pnlContent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Private Fields

        private System.Windows.Forms.TableLayoutPanel tlpLayout;
        private System.Windows.Forms.GroupBox gbxOptions;
        private DevExpress.XtraEditors.CheckedListBoxControl cbxlReportItems;
        private System.Windows.Forms.TableLayoutPanel tlpOkCancel;
        private DevExpress.XtraEditors.SimpleButton btnReset;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnSaveDefault;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Panel pnlContent;
        #endregion
    }
}
