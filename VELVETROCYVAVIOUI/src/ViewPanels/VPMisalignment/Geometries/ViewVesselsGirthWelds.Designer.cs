using System.ComponentModel;
using System.Windows.Forms;

using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.DataClasses;
using VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls;
using VELVETRO.CYVAVIO.ViewModel.Misalignment;
using DevExpress.XtraEditors;
using System;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    partial class ViewVesselsGirthWelds
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblTitle = new Label();
            this.tlpEntry = new TableLayoutPanel();
            this.ulD = new UnitLabel();
            this.ulB2 = new UnitLabel();
            this.ulB1 = new UnitLabel();
            this.ule = new UnitLabel();
            this.lble = new Label();
            this.txte = new TextEdit();
            this.lblB1 = new Label();
            this.txtB1 = new TextEdit();
            this.lblB2 = new Label();
            this.txtB2 = new TextEdit();
            this.gbxNotes = new GroupBox();
            this.lblDNV = new System.Windows.Forms.Label();
            this.lbl7910 = new Label();
            this.tlpStandard = new TableLayoutPanel();
            this.rbBS7910 = new RadioButton();
            this.rbDNV2012 = new RadioButton();
            this.rbDNV = new RadioButton();
            this.txtL = new TextEdit();
            this.lblL = new Label();
            this.ulL = new UnitLabel();
            this.txtD = new TextEdit();
            this.lblD = new Label();
            this.lblPoissonsRatio = new Label();
            this.txtPoissonsRatio = new TextEdit();
            this.tlpResult = new TableLayoutPanel();
            this.pictureBox1 = new PictureBox();
            this.lblResult = new Label();
            this.txtStressRatio = new TextEdit();
            this.lblResultUnits = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpEntry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txte.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2.Properties)).BeginInit();
            this.gbxNotes.SuspendLayout();
            this.tlpStandard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoissonsRatio.Properties)).BeginInit();
            this.tlpResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStressRatio.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblTitle, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tlpEntry, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tlpResult, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1826, 604);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblTitle, 2);
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.Location = new System.Drawing.Point(6, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(1814, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Axial misalignment, girth welds";
            // 
            // tlpEntry
            // 
            this.tlpEntry.AutoSize = true;
            this.tlpEntry.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpEntry.ColumnCount = 7;
            this.tlpEntry.ColumnStyles.Add(new ColumnStyle());
            this.tlpEntry.ColumnStyles.Add(new ColumnStyle());
            this.tlpEntry.ColumnStyles.Add(new ColumnStyle());
            this.tlpEntry.ColumnStyles.Add(new ColumnStyle());
            this.tlpEntry.ColumnStyles.Add(new ColumnStyle());
            this.tlpEntry.ColumnStyles.Add(new ColumnStyle());
            this.tlpEntry.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpEntry.Controls.Add(this.ulD, 2, 3);
            this.tlpEntry.Controls.Add(this.ulB2, 2, 2);
            this.tlpEntry.Controls.Add(this.ulB1, 5, 1);
            this.tlpEntry.Controls.Add(this.ule, 2, 1);
            this.tlpEntry.Controls.Add(this.lble, 0, 1);
            this.tlpEntry.Controls.Add(this.txte, 1, 1);
            this.tlpEntry.Controls.Add(this.lblB1, 3, 1);
            this.tlpEntry.Controls.Add(this.txtB1, 4, 1);
            this.tlpEntry.Controls.Add(this.lblB2, 0, 2);
            this.tlpEntry.Controls.Add(this.txtB2, 1, 2);
            this.tlpEntry.Controls.Add(this.gbxNotes, 0, 6);
            this.tlpEntry.Controls.Add(this.tlpStandard, 0, 0);
            this.tlpEntry.Controls.Add(this.txtL, 4, 3);
            this.tlpEntry.Controls.Add(this.lblL, 3, 3);
            this.tlpEntry.Controls.Add(this.ulL, 5, 3);
            this.tlpEntry.Controls.Add(this.txtD, 1, 3);
            this.tlpEntry.Controls.Add(this.lblD, 0, 3);
            this.tlpEntry.Controls.Add(this.lblPoissonsRatio, 0, 4);
            this.tlpEntry.Controls.Add(this.txtPoissonsRatio, 1, 4);
            this.tlpEntry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpEntry.Location = new System.Drawing.Point(6, 31);
            this.tlpEntry.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tlpEntry.Name = "tlpEntry";
            this.tlpEntry.RowCount = 8;
            this.tlpEntry.RowStyles.Add(new RowStyle());
            this.tlpEntry.RowStyles.Add(new RowStyle());
            this.tlpEntry.RowStyles.Add(new RowStyle());
            this.tlpEntry.RowStyles.Add(new RowStyle());
            this.tlpEntry.RowStyles.Add(new RowStyle());
            this.tlpEntry.RowStyles.Add(new RowStyle());
            this.tlpEntry.RowStyles.Add(new RowStyle());
            this.tlpEntry.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpEntry.Size = new System.Drawing.Size(747, 567);
            this.tlpEntry.TabIndex = 1;
            // 
            // ulD
            // 
            this.ulD.AutoSize = true;
            this.ulD.Dock = DockStyle.Left;
            this.ulD.Location = new System.Drawing.Point(373, 145);
            this.ulD.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ulD.Name = "ulD";
            this.ulD.Size = new System.Drawing.Size(48, 44);
            this.ulD.TabIndex = 28;
            this.ulD.Text = "mm";
            this.ulD.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ulD.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
            this.ulD.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
            // 
            // ulB2
            // 
            this.ulB2.AutoSize = true;
            this.ulB2.Location = new System.Drawing.Point(373, 101);
            this.ulB2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ulB2.Dock = DockStyle.Left;
            this.ulB2.Name = "ulB2";
            this.ulB2.Size = new System.Drawing.Size(48, 44);
            this.ulB2.TabIndex = 20;
            this.ulB2.Text = "mm";
            this.ulB2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ulB2.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
            this.ulB2.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
            // 
            // ulB1
            // 
            this.ulB1.AutoSize = true;
            this.ulB1.Location = new System.Drawing.Point(693, 57);
            this.ulB1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ulB1.Dock = DockStyle.Left;
            this.ulB1.Name = "ulB1";
            this.ulB1.Size = new System.Drawing.Size(48, 44);
            this.ulB1.TabIndex = 16;
            this.ulB1.Text = "mm";
            this.ulB1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ulB1.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
            this.ulB1.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
            // 
            // ule
            // 
            this.ule.AutoSize = true;
            this.ule.Dock = DockStyle.Left;
            this.ule.Location = new System.Drawing.Point(373, 57);
            this.ule.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ule.Name = "ule";
            this.ule.Size = new System.Drawing.Size(48, 44);
            this.ule.TabIndex = 10;
            this.ule.Text = "mm";
            this.ule.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ule.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
            this.ule.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
            // 
            // lble
            // 
            this.lble.Anchor = AnchorStyles.Left;
            this.lble.AutoSize = true;
            this.lble.Location = new System.Drawing.Point(6, 66);
            this.lble.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lble.Name = "lble";
            this.lble.Size = new System.Drawing.Size(23, 25);
            this.lble.TabIndex = 0;
            this.lble.Text = "e";
            // 
            // txte
            // 
            this.txte.Location = new System.Drawing.Point(161, 63);
            this.txte.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txte.Name = "txte";
            this.txte.Size = new System.Drawing.Size(200, 32);
            this.txte.TabIndex = 1;
            // 
            // lblB1
            // 
            this.lblB1.Anchor = AnchorStyles.Left;
            this.lblB1.AutoSize = true;
            this.lblB1.Location = new System.Drawing.Point(433, 66);
            this.lblB1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblB1.Name = "lblB1";
            this.lblB1.Size = new System.Drawing.Size(36, 25);
            this.lblB1.TabIndex = 11;
            this.lblB1.Text = "B1";
            // 
            // txtB1
            // 
            this.txtB1.Location = new System.Drawing.Point(481, 63);
            this.txtB1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtB1.Name = "txtB1";
            this.txtB1.Size = new System.Drawing.Size(200, 32);
            this.txtB1.TabIndex = 12;
            // 
            // lblB2
            // 
            this.lblB2.Anchor = AnchorStyles.Left;
            this.lblB2.AutoSize = true;
            this.lblB2.Location = new System.Drawing.Point(6, 110);
            this.lblB2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblB2.Name = "lblB2";
            this.lblB2.Size = new System.Drawing.Size(36, 25);
            this.lblB2.TabIndex = 14;
            this.lblB2.Text = "B2";
            // 
            // txtB2
            // 
            this.txtB2.Location = new System.Drawing.Point(161, 107);
            this.txtB2.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtB2.Name = "txtB2";
            this.txtB2.Size = new System.Drawing.Size(200, 32);
            this.txtB2.TabIndex = 15;
            // 
            // gbxNotes
            // 
            this.gbxNotes.AutoSize = true;
            this.tlpEntry.SetColumnSpan(this.gbxNotes, 6);
            this.gbxNotes.Controls.Add(this.lblDNV);
            this.gbxNotes.Controls.Add(this.lbl7910);
            this.gbxNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxNotes.Location = new System.Drawing.Point(6, 239);
            this.gbxNotes.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.gbxNotes.Name = "gbxNotes";
            this.gbxNotes.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.gbxNotes.Size = new System.Drawing.Size(735, 138);
            this.gbxNotes.TabIndex = 24;
            this.gbxNotes.TabStop = false;
            this.gbxNotes.Text = "Notes";
            // 
            // lblDNV
            // 
            this.lblDNV.AutoSize = true;
            this.lblDNV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDNV.Location = new System.Drawing.Point(6, 32);
            this.lblDNV.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblDNV.Name = "lblDNV";
            this.lblDNV.Size = new System.Drawing.Size(479, 100);
            this.lblDNV.TabIndex = 2;
            this.lblDNV.Text = "e : total centreline offset due to the difference in \r\n     thickness and to " +
    "misalignment\r\nL : width of girth weld cap.\r\nD : outside diameter";
            // 
            // lbl7910
            // 
            this.lbl7910.AutoSize = true;
            this.lbl7910.Location = new System.Drawing.Point(6, 31);
            this.lbl7910.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbl7910.Name = "lbl7910";
            this.lbl7910.Size = new System.Drawing.Size(523, 50);
            this.lbl7910.TabIndex = 1;
            this.lbl7910.Text = "e is the total centreline offset due to the difference in \r\nthickness and to misa" +
    "lignment\r\n";
            // 
            // tlpStandard
            // 
            this.tlpStandard.AutoSize = true;
            this.tlpStandard.ColumnCount = 3;
            this.tlpEntry.SetColumnSpan(this.tlpStandard, 6);
            this.tlpStandard.ColumnStyles.Add(new ColumnStyle());
            this.tlpStandard.ColumnStyles.Add(new ColumnStyle());
            this.tlpStandard.ColumnStyles.Add(new ColumnStyle());
            this.tlpStandard.Controls.Add(this.rbBS7910, 0, 0);
            this.tlpStandard.Controls.Add(this.rbDNV2012, 2, 0);
            this.tlpStandard.Controls.Add(this.rbDNV, 1, 0);
            this.tlpStandard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpStandard.Location = new System.Drawing.Point(6, 6);
            this.tlpStandard.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tlpStandard.Name = "tlpStandard";
            this.tlpStandard.RowCount = 1;
            this.tlpStandard.RowStyles.Add(new RowStyle());
            this.tlpStandard.Size = new System.Drawing.Size(735, 45);
            this.tlpStandard.TabIndex = 25;
            // 
            // rbBS7910
            // 
            this.rbBS7910.Location = new System.Drawing.Point(6, 6);
            this.rbBS7910.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.rbBS7910.Name = "rbBS7910";
            this.rbBS7910.Size = new System.Drawing.Size(126, 33);
            this.rbBS7910.TabIndex = 0;
            this.rbBS7910.TabStop = true;
            this.rbBS7910.Text = "BS7910";
            this.rbBS7910.UseVisualStyleBackColor = true;
            this.rbBS7910.CheckedChanged += new System.EventHandler(this.CalculationCode_CheckChanged);
            // 
            // rbDNV2012
            // 
            this.rbDNV2012.AutoSize = true;
            this.rbDNV2012.Location = new System.Drawing.Point(385, 6);
            this.rbDNV2012.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.rbDNV2012.Name = "rbDNV2012";
            this.rbDNV2012.Size = new System.Drawing.Size(281, 29);
            this.rbDNV2012.TabIndex = 1;
            this.rbDNV2012.TabStop = true;
            this.rbDNV2012.Text = "DNV-OS-F 101 2012/2013";
            this.rbDNV2012.UseVisualStyleBackColor = true;
            this.rbDNV2012.CheckedChanged += new System.EventHandler(this.CalculationCode_CheckChanged);
            // 
            // rbDNV
            // 
            this.rbDNV.AutoSize = true;
            this.rbDNV.Location = new System.Drawing.Point(144, 6);
            this.rbDNV.Margin = new System.Windows.Forms.Padding(6);
            this.rbDNV.Name = "rbDNV";
            this.rbDNV.Size = new System.Drawing.Size(229, 29);
            this.rbDNV.TabIndex = 1;
            this.rbDNV.TabStop = true;
            this.rbDNV.Text = "DNV-OS-F 101 2010";
            this.rbDNV.UseVisualStyleBackColor = true;
            this.rbDNV.CheckedChanged += new System.EventHandler(this.CalculationCode_CheckChanged);
            // 
            // txtL
            // 
            this.txtL.Location = new System.Drawing.Point(481, 151);
            this.txtL.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtL.Name = "txtL";
            this.txtL.Size = new System.Drawing.Size(200, 32);
            this.txtL.TabIndex = 30;
            // 
            // lblL
            // 
            this.lblL.Anchor = AnchorStyles.Left;
            this.lblL.AutoSize = true;
            this.lblL.Location = new System.Drawing.Point(433, 154);
            this.lblL.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblL.Name = "lblL";
            this.lblL.Size = new System.Drawing.Size(22, 25);
            this.lblL.TabIndex = 29;
            this.lblL.Text = "L";
            // 
            // ulL
            // 
            this.ulL.AutoSize = true;
            this.ulL.Dock = DockStyle.Left;
            this.ulL.Location = new System.Drawing.Point(693, 145);
            this.ulL.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ulL.Name = "ulL";
            this.ulL.Size = new System.Drawing.Size(48, 44);
            this.ulL.TabIndex = 31;
            this.ulL.Text = "mm";
            this.ulL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ulL.Units = VELVETRO.CYVAVIO.Types.UnitType.Length;
            this.ulL.UnitScheme = VELVETRO.CYVAVIO.Types.UnitSystem.SI;
            // 
            // txtD
            // 
            this.txtD.Location = new System.Drawing.Point(161, 151);
            this.txtD.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtD.Name = "txtD";
            this.txtD.Size = new System.Drawing.Size(200, 32);
            this.txtD.TabIndex = 27;
            // 
            // lblD
            // 
            this.lblD.Anchor = AnchorStyles.Left;
            this.lblD.AutoSize = true;
            this.lblD.Location = new System.Drawing.Point(6, 154);
            this.lblD.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblD.Name = "lblD";
            this.lblD.Size = new System.Drawing.Size(26, 25);
            this.lblD.TabIndex = 26;
            this.lblD.Text = "D";
            // 
            // lblPoissonsRatio
            // 
            this.lblPoissonsRatio.Anchor = AnchorStyles.Left;
            this.lblPoissonsRatio.AutoSize = true;
            this.lblPoissonsRatio.Location = new System.Drawing.Point(6, 198);
            this.lblPoissonsRatio.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblPoissonsRatio.Name = "lblPoissonsRatio";
            this.lblPoissonsRatio.Size = new System.Drawing.Size(143, 25);
            this.lblPoissonsRatio.TabIndex = 32;
            this.lblPoissonsRatio.Text = "Poisson\'s ratio";
            // 
            // txtPoissonsRatio
            // 
            this.txtPoissonsRatio.Location = new System.Drawing.Point(161, 195);
            this.txtPoissonsRatio.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtPoissonsRatio.Name = "txtPoissonsRatio";
            this.txtPoissonsRatio.Size = new System.Drawing.Size(200, 32);
            this.txtPoissonsRatio.TabIndex = 33;
            // 
            // tlpResult
            // 
            this.tlpResult.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.tlpResult.AutoSize = true;
            this.tlpResult.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpResult.ColumnCount = 3;
            this.tlpResult.ColumnStyles.Add(new ColumnStyle());
            this.tlpResult.ColumnStyles.Add(new ColumnStyle());
            this.tlpResult.ColumnStyles.Add(new ColumnStyle());
            this.tlpResult.Controls.Add(this.pictureBox1, 0, 0);
            this.tlpResult.Controls.Add(this.lblResult, 0, 1);
            this.tlpResult.Controls.Add(this.txtStressRatio, 1, 1);
            this.tlpResult.Controls.Add(this.lblResultUnits, 2, 1);
            this.tlpResult.Location = new System.Drawing.Point(1378, 31);
            this.tlpResult.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tlpResult.Name = "tlpResult";
            this.tlpResult.RowCount = 3;
            this.tlpResult.RowStyles.Add(new RowStyle());
            this.tlpResult.RowStyles.Add(new RowStyle());
            this.tlpResult.RowStyles.Add(new RowStyle());
            this.tlpResult.Size = new System.Drawing.Size(442, 339);
            this.tlpResult.TabIndex = 2;
            // 
            // pictureBox1
            // 
            this.tlpResult.SetColumnSpan(this.pictureBox1, 3);
            this.pictureBox1.Location = new System.Drawing.Point(6, 6);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(416, 283);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblResult
            // 
            this.lblResult.Anchor = AnchorStyles.Left;
            this.lblResult.AutoSize = true;
            this.lblResult.Location = new System.Drawing.Point(6, 304);
            this.lblResult.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(192, 25);
            this.lblResult.TabIndex = 1;
            this.lblResult.Text = "Current stress ratio";
            // 
            // txtStressRatio
            // 
            this.txtStressRatio.Enabled = false;
            this.txtStressRatio.Location = new System.Drawing.Point(210, 301);
            this.txtStressRatio.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtStressRatio.Name = "txtStressRatio";
            this.txtStressRatio.Size = new System.Drawing.Size(136, 32);
            this.txtStressRatio.TabIndex = 2;
            // 
            // lblResultUnits
            // 
            this.lblResultUnits.Anchor = AnchorStyles.Left;
            this.lblResultUnits.AutoSize = true;
            this.lblResultUnits.Location = new System.Drawing.Point(358, 304);
            this.lblResultUnits.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblResultUnits.Name = "lblResultUnits";
            this.lblResultUnits.Size = new System.Drawing.Size(78, 25);
            this.lblResultUnits.TabIndex = 3;
            this.lblResultUnits.Text = "Pb\'/Pm";
            // 
            // ViewVesselsGirthWelds
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(12, 12, 12, 12);
            this.Name = "ViewVesselsGirthWelds";
            this.Size = new System.Drawing.Size(1826, 604);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tlpEntry.ResumeLayout(false);
            this.tlpEntry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txte.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2.Properties)).EndInit();
            this.gbxNotes.ResumeLayout(false);
            this.gbxNotes.PerformLayout();
            this.tlpStandard.ResumeLayout(false);
            this.tlpStandard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPoissonsRatio.Properties)).EndInit();
            this.tlpResult.ResumeLayout(false);
            this.tlpResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtStressRatio.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private Label lblTitle;
        private TableLayoutPanel tlpEntry;
        private UnitLabel ulB2;
        private UnitLabel ulB1;
        private UnitLabel ule;
        private Label lble;
        private TextEdit txte;
        private Label lblB1;
        private TextEdit txtB1;
        private Label lblB2;
        private TextEdit txtB2;
        private GroupBox gbxNotes;
        private TableLayoutPanel tlpResult;
        private PictureBox pictureBox1;
        private Label lblResult;
        private TextEdit txtStressRatio;
        private Label lblResultUnits;
        private UnitLabel ulD;
        private Label lblD;
        private TextEdit txtD;
        private TableLayoutPanel tlpStandard;
        private RadioButton rbBS7910;
        private RadioButton rbDNV;
        private UnitLabel ulL;
        private Label lblL;
        private TextEdit txtL;
        private Label lblPoissonsRatio;
        private TextEdit txtPoissonsRatio;
        private System.Windows.Forms.Label lbl7910;
        private System.Windows.Forms.Label lblDNV;
        private RadioButton rbDNV2012;
    }
}
