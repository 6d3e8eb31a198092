namespace VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls
{
    partial class ViewUCBackwardsFatigueSolverSetting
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblBackwardsFatigueSettings = new System.Windows.Forms.Label();
            this.lblMinRatio = new System.Windows.Forms.Label();
            this.lblMaxRatio = new System.Windows.Forms.Label();
            this.lblNumberOfSteps = new System.Windows.Forms.Label();
            this.txtMinimumAspectRatio = new DevExpress.XtraEditors.TextEdit();
            this.txtMaximumAspectRatio = new DevExpress.XtraEditors.TextEdit();
            this.txtNumberOfSteps = new DevExpress.XtraEditors.TextEdit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lblBackwardsFatigueSettings, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblMinRatio, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblMaxRatio, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblNumberOfSteps, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtMinimumAspectRatio, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtMaximumAspectRatio, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtNumberOfSteps, 1, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(273, 111);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblBackwardsFatigueSettings
            // 
            this.lblBackwardsFatigueSettings.AutoSize = true;
            this.lblBackwardsFatigueSettings.BackColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.SetColumnSpan(this.lblBackwardsFatigueSettings, 3);
            this.lblBackwardsFatigueSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBackwardsFatigueSettings.ForeColor = System.Drawing.Color.White;
            this.lblBackwardsFatigueSettings.Location = new System.Drawing.Point(3, 0);
            this.lblBackwardsFatigueSettings.Name = "lblBackwardsFatigueSettings";
            this.lblBackwardsFatigueSettings.Size = new System.Drawing.Size(267, 13);
            this.lblBackwardsFatigueSettings.TabIndex = 0;
            this.lblBackwardsFatigueSettings.Text = "Backwards Fatigue Settings";
            // 
            // lblMinRatio
            // 
            this.lblMinRatio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMinRatio.AutoSize = true;
            this.lblMinRatio.Location = new System.Drawing.Point(3, 19);
            this.lblMinRatio.Name = "lblMinRatio";
            this.lblMinRatio.Size = new System.Drawing.Size(138, 13);
            this.lblMinRatio.TabIndex = 1;
            this.lblMinRatio.Text = "Minimum Aspect Ratio (a/c)";
            // 
            // lblMaxRatio
            // 
            this.lblMaxRatio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMaxRatio.AutoSize = true;
            this.lblMaxRatio.Location = new System.Drawing.Point(3, 45);
            this.lblMaxRatio.Name = "lblMaxRatio";
            this.lblMaxRatio.Size = new System.Drawing.Size(141, 13);
            this.lblMaxRatio.TabIndex = 2;
            this.lblMaxRatio.Text = "Maximum Aspect Ratio (a/c)";
            // 
            // lblNumberOfSteps
            // 
            this.lblNumberOfSteps.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblNumberOfSteps.AutoSize = true;
            this.lblNumberOfSteps.Location = new System.Drawing.Point(3, 71);
            this.lblNumberOfSteps.Name = "lblNumberOfSteps";
            this.lblNumberOfSteps.Size = new System.Drawing.Size(84, 13);
            this.lblNumberOfSteps.TabIndex = 3;
            this.lblNumberOfSteps.Text = "Number of steps";
            // 
            // txtMinimumAspectRatio
            // 
            this.txtMinimumAspectRatio.Location = new System.Drawing.Point(150, 16);
            this.txtMinimumAspectRatio.Name = "txtMinimumAspectRatio";
            this.txtMinimumAspectRatio.Size = new System.Drawing.Size(100, 20);
            this.txtMinimumAspectRatio.TabIndex = 4;
            // 
            // txtMaximumAspectRatio
            // 
            this.txtMaximumAspectRatio.Location = new System.Drawing.Point(150, 42);
            this.txtMaximumAspectRatio.Name = "txtMaximumAspectRatio";
            this.txtMaximumAspectRatio.Size = new System.Drawing.Size(100, 20);
            this.txtMaximumAspectRatio.TabIndex = 5;
            // 
            // txtNumberOfSteps
            // 
            this.txtNumberOfSteps.Location = new System.Drawing.Point(150, 68);
            this.txtNumberOfSteps.Name = "txtNumberOfSteps";
            this.txtNumberOfSteps.Size = new System.Drawing.Size(100, 20);
            this.txtNumberOfSteps.TabIndex = 6;
            // 
            // ViewUCBackwardsFatigueSolverSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ViewUCBackwardsFatigueSolverSetting";
            this.Size = new System.Drawing.Size(273, 111);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblMinRatio;
        private System.Windows.Forms.Label lblMaxRatio;
        private System.Windows.Forms.Label lblNumberOfSteps;
        private System.Windows.Forms.Label lblBackwardsFatigueSettings;
        private DevExpress.XtraEditors.TextEdit txtMinimumAspectRatio;
        private DevExpress.XtraEditors.TextEdit txtMaximumAspectRatio;
        private DevExpress.XtraEditors.TextEdit txtNumberOfSteps;
    }
}
