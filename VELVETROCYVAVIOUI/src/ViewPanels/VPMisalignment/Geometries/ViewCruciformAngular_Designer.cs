/*
 * Builds the panel's controls. An outer two-column table puts the title across the top, the entry
 * grid on the left and the picture with the read-only stress ratio on the right. The entry grid
 * gives each label, text box and unit label its own column, and the notes group spans six columns
 * below them.
 */
namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries {
	partial class ViewCruciformAngular {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.lblTitle = new System.Windows.Forms.Label();
			this.tlpEntry = new System.Windows.Forms.TableLayoutPanel();
			this.txtKappa = new DevExpress.XtraEditors.TextEdit();
			this.lblKappa = new System.Windows.Forms.Label();
			this.ull2 = new VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls.UnitLabel();
			this.ull1 = new VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls.UnitLabel();
			this.ulB = new VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls.UnitLabel();
			this.ulalpha = new VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls.UnitLabel();
			this.lblalpha = new System.Windows.Forms.Label();
			this.txtalpha = new DevExpress.XtraEditors.TextEdit();
			this.lblB = new System.Windows.Forms.Label();
			this.txtB = new DevExpress.XtraEditors.TextEdit();
			this.txtl2 = new DevExpress.XtraEditors.TextEdit();
			this.lbll2 = new System.Windows.Forms.Label();
			this.lbll1 = new System.Windows.Forms.Label();
			this.txtl1 = new DevExpress.XtraEditors.TextEdit();
			this.gbxNotes = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tlpResult = new System.Windows.Forms.TableLayoutPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblResult = new System.Windows.Forms.Label();
			this.txtStressRatio = new DevExpress.XtraEditors.TextEdit();
			this.lblResultUnits = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			this.tlpEntry.SuspendLayout();
			this.gbxNotes.SuspendLayout();
			this.tlpResult.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.lblTitle, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tlpEntry, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tlpResult, 1, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(600, 203);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.lblTitle, 2);
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblTitle.Location = new System.Drawing.Point(3, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(594, 13);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Angular misalignment, cruciform";
			// 
			// tlpEntry
			// 
			this.tlpEntry.AutoSize = true;
			this.tlpEntry.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpEntry.ColumnCount = 7;
			this.tlpEntry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpEntry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpEntry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpEntry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpEntry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpEntry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpEntry.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpEntry.Controls.Add(this.txtKappa, 0, 2);
			this.tlpEntry.Controls.Add(this.lblKappa, 0, 2);
			this.tlpEntry.Controls.Add(this.ull2, 5, 1);
			this.tlpEntry.Controls.Add(this.ull1, 2, 1);
			this.tlpEntry.Controls.Add(this.ulB, 5, 0);
			this.tlpEntry.Controls.Add(this.ulalpha, 2, 0);
			this.tlpEntry.Controls.Add(this.lblalpha, 0, 0);
			this.tlpEntry.Controls.Add(this.txtalpha, 1, 0);
			this.tlpEntry.Controls.Add(this.lblB, 3, 0);
			this.tlpEntry.Controls.Add(this.txtB, 4, 0);
			this.tlpEntry.Controls.Add(this.txtl2, 4, 1);
			this.tlpEntry.Controls.Add(this.lbll2, 3, 1);
			this.tlpEntry.Controls.Add(this.lbll1, 0, 1);
			this.tlpEntry.Controls.Add(this.txtl1, 1, 1);
			this.tlpEntry.Controls.Add(this.gbxNotes, 0, 3);
			this.tlpEntry.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpEntry.Location = new System.Drawing.Point(3, 16);
			this.tlpEntry.Name = "tlpEntry";
			this.tlpEntry.RowCount = 5;
			this.tlpEntry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpEntry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpEntry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpEntry.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpEntry.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpEntry.Size = new System.Drawing.Size(338, 184);
			this.tlpEntry.TabIndex = 1;
			// 
			// txtKappa
			// 
			this.txtKappa.Location = new System.Drawing.Point(47, 55);
            this.txtKappa.Name = "txtKappa";
			this.txtKappa.Size = new System.Drawing.Size(100, 20);
			this.txtKappa.TabIndex = 27;
			// 
			// lblKappa
			// 
			this.lblKappa.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblKappa.AutoSize = true;
			this.lblKappa.Location = new System.Drawing.Point(3, 58);
			this.lblKappa.Name = "lblKappa";
			this.lblKappa.Size = new System.Drawing.Size(38, 13);
			this.lblKappa.TabIndex = 26;
			this.lblKappa.Text = "Kappa";
			// 
			// ull2
			// 
			this.ull2.AutoSize = true;
			this.ull2.Dock = System.Windows.Forms.DockStyle.Left;
			this.ull2.Location = new System.Drawing.Point(309, 26);
			this.ull2.Name = "ull2";
			this.ull2.Size = new System.Drawing.Size(23, 26);
			this.ull2.TabIndex = 25;
			this.ull2.Text = "mm";
			this.ull2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ull2.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
			this.ull2.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
			// 
			// ull1
			// 
			this.ull1.AutoSize = true;
			this.ull1.Dock = System.Windows.Forms.DockStyle.Left;
			this.ull1.Location = new System.Drawing.Point(153, 26);
			this.ull1.Name = "ull1";
			this.ull1.Size = new System.Drawing.Size(23, 26);
			this.ull1.TabIndex = 20;
			this.ull1.Text = "mm";
			this.ull1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ull1.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
			this.ull1.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
			// 
			// ulB
			// 
			this.ulB.AutoSize = true;
			this.ulB.Dock = System.Windows.Forms.DockStyle.Left;
			this.ulB.Location = new System.Drawing.Point(309, 0);
			this.ulB.Name = "ulB";
			this.ulB.Size = new System.Drawing.Size(23, 26);
			this.ulB.TabIndex = 16;
			this.ulB.Text = "mm";
			this.ulB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ulB.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
			this.ulB.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
			// 
			// ulalpha
			// 
			this.ulalpha.AutoSize = true;
			this.ulalpha.Dock = System.Windows.Forms.DockStyle.Left;
			this.ulalpha.Location = new System.Drawing.Point(153, 0);
			this.ulalpha.Name = "ulalpha";
			this.ulalpha.Size = new System.Drawing.Size(11, 26);
			this.ulalpha.TabIndex = 10;
			this.ulalpha.Text = "°";
			this.ulalpha.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ulalpha.Units = VELVETRO.CYVAVIO.Types.UnitType.Degrees;
			this.ulalpha.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
			// 
			// lblalpha
			// 
			this.lblalpha.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblalpha.AutoSize = true;
			this.lblalpha.Location = new System.Drawing.Point(3, 6);
			this.lblalpha.Name = "lblalpha";
			this.lblalpha.Size = new System.Drawing.Size(14, 13);
			this.lblalpha.TabIndex = 0;
			this.lblalpha.Text = "ɑ";
			// 
			// txtalpha
			// 
			this.txtalpha.Location = new System.Drawing.Point(47, 3);
			this.txtalpha.Name = "txtalpha";
			this.txtalpha.Size = new System.Drawing.Size(100, 20);
			this.txtalpha.TabIndex = 1;
			// 
			// lblB
			// 
			this.lblB.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblB.AutoSize = true;
			this.lblB.Location = new System.Drawing.Point(182, 6);
			this.lblB.Name = "lblB";
			this.lblB.Size = new System.Drawing.Size(14, 13);
			this.lblB.TabIndex = 11;
			this.lblB.Text = "B";
			// 
			// txtB
			// 
			this.txtB.Location = new System.Drawing.Point(203, 3);
			this.txtB.Name = "txtB";
			this.txtB.Size = new System.Drawing.Size(100, 20);
			this.txtB.TabIndex = 12;
			// 
			// txtl2
			// 
			this.txtl2.Location = new System.Drawing.Point(203, 29);
			this.txtl2.Name = "txtl2";
			this.txtl2.Size = new System.Drawing.Size(100, 20);
			this.txtl2.TabIndex = 19;
			// 
			// lbll2
			// 
			this.lbll2.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbll2.AutoSize = true;
			this.lbll2.Location = new System.Drawing.Point(182, 32);
			this.lbll2.Name = "lbll2";
			this.lbll2.Size = new System.Drawing.Size(15, 13);
			this.lbll2.TabIndex = 17;
			this.lbll2.Text = "l2";
			// 
			// lbll1
			// 
			this.lbll1.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lbll1.AutoSize = true;
			this.lbll1.Location = new System.Drawing.Point(3, 32);
			this.lbll1.Name = "lbll1";
			this.lbll1.Size = new System.Drawing.Size(15, 13);
			this.lbll1.TabIndex = 14;
			this.lbll1.Text = "l1";
			// 
			// txtl1
			// 
			this.txtl1.Location = new System.Drawing.Point(47, 29);
            this.txtl1.Name = "txtl1";
			this.txtl1.Size = new System.Drawing.Size(100, 20);
			this.txtl1.TabIndex = 15;
			// 
			// gbxNotes
			// 
			this.gbxNotes.AutoSize = true;
			this.tlpEntry.SetColumnSpan(this.gbxNotes, 6);
			this.gbxNotes.Controls.Add(this.label1);
			this.gbxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbxNotes.Location = new System.Drawing.Point(3, 81);
			this.gbxNotes.Name = "gbxNotes";
			this.gbxNotes.Size = new System.Drawing.Size(332, 45);
			this.gbxNotes.TabIndex = 24;
			this.gbxNotes.TabStop = false;
			this.gbxNotes.Text = "Notes";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(3, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(326, 26);
			this.label1.TabIndex = 0;
			this.label1.Text = "Kappa is a factor depending on restraint, as shown in figure.  Refers\r\nto FATIGUE" +
    " failure in plate from weld toe.";
			// 
			// tlpResult
			// 
			this.tlpResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpResult.AutoSize = true;
			this.tlpResult.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpResult.ColumnCount = 3;
			this.tlpResult.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpResult.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpResult.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpResult.Controls.Add(this.pictureBox1, 0, 0);
			this.tlpResult.Controls.Add(this.lblResult, 0, 1);
			this.tlpResult.Controls.Add(this.txtStressRatio, 1, 1);
			this.tlpResult.Controls.Add(this.lblResultUnits, 2, 1);
			this.tlpResult.Location = new System.Drawing.Point(375, 16);
			this.tlpResult.Name = "tlpResult";
			this.tlpResult.RowCount = 3;
			this.tlpResult.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpResult.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpResult.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpResult.Size = new System.Drawing.Size(222, 179);
			this.tlpResult.TabIndex = 2;
			// 
			// pictureBox1
			// 
			this.tlpResult.SetColumnSpan(this.pictureBox1, 3);
			this.pictureBox1.Location = new System.Drawing.Point(3, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(208, 147);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// lblResult
			// 
			this.lblResult.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblResult.AutoSize = true;
			this.lblResult.Location = new System.Drawing.Point(3, 159);
			this.lblResult.Name = "lblResult";
			this.lblResult.Size = new System.Drawing.Size(94, 13);
			this.lblResult.TabIndex = 1;
			this.lblResult.Text = "Current stress ratio";
			// 
			// txtStressRatio
			// 
            this.txtStressRatio.Name = "txtStressRatio";
			this.txtStressRatio.Enabled = false;
			this.txtStressRatio.Location = new System.Drawing.Point(103, 156);
			this.txtStressRatio.Size = new System.Drawing.Size(68, 20);
			this.txtStressRatio.TabIndex = 2;
			// 
			// lblResultUnits
			// 
			this.lblResultUnits.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblResultUnits.AutoSize = true;
			this.lblResultUnits.Location = new System.Drawing.Point(177, 159);
			this.lblResultUnits.Name = "lblResultUnits";
			this.lblResultUnits.Size = new System.Drawing.Size(42, 13);
			this.lblResultUnits.TabIndex = 3;
			this.lblResultUnits.Text = "Pb\'/Pm";
			// 
			// ViewCruciformAngular
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ViewCruciformAngular";
			this.Size = new System.Drawing.Size(600, 203);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tlpEntry.ResumeLayout(false);
			this.tlpEntry.PerformLayout();
			this.gbxNotes.ResumeLayout(false);
			this.gbxNotes.PerformLayout();
			this.tlpResult.ResumeLayout(false);
			this.tlpResult.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label lblTitle;
		/// <summary>
		/// Grid that the base class hides and shows when the picture is zoomed.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tlpEntry;
		private ReusableControls.UnitLabel ull1;
		private ReusableControls.UnitLabel ulB;
		private ReusableControls.UnitLabel ulalpha;
		private System.Windows.Forms.Label lblalpha;
		private DevExpress.XtraEditors.TextEdit txtalpha;
		private System.Windows.Forms.Label lblB;
		private DevExpress.XtraEditors.TextEdit txtB;
		private DevExpress.XtraEditors.TextEdit txtl2;
		private System.Windows.Forms.Label lbll2;
		private System.Windows.Forms.Label lbll1;
		private DevExpress.XtraEditors.TextEdit txtl1;
		private System.Windows.Forms.GroupBox gbxNotes;
		private System.Windows.Forms.TableLayoutPanel tlpResult;
		/// <summary>
		/// The designed size of 208×147 is the size ZoomPictureBox restores on unzoom, so a change
		/// here must also be made there.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblResult;
		/// <summary>
		/// Disabled here, so the user cannot edit the result.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit txtStressRatio;
		private System.Windows.Forms.Label lblResultUnits;
		private DevExpress.XtraEditors.TextEdit txtKappa;
		private System.Windows.Forms.Label lblKappa;
		private ReusableControls.UnitLabel ull2;
		private System.Windows.Forms.Label label1;
	}
}
