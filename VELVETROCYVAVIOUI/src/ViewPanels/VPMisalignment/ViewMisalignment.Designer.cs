namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment
{
    partial class ViewMisalignment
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
            this.tlpBase = new System.Windows.Forms.TableLayoutPanel();
            this.tlpGeometryType = new System.Windows.Forms.TableLayoutPanel();
            this.rbFlatPlates = new System.Windows.Forms.RadioButton();
            this.rbVessels = new System.Windows.Forms.RadioButton();
            this.rbCruciform = new System.Windows.Forms.RadioButton();
            this.lblPbWarning = new System.Windows.Forms.Label();
            this.tlpFlatPlates = new System.Windows.Forms.TableLayoutPanel();
            this.lblFlatPlates = new System.Windows.Forms.Label();
            this.cbxFlatPlateSameThickness = new System.Windows.Forms.CheckBox();
            this.cbxFlatPlateDifferentThickness = new System.Windows.Forms.CheckBox();
            this.cbxFlatPlateAngular = new System.Windows.Forms.CheckBox();
            this.txtFlatPlateSameThickness = new DevExpress.XtraEditors.TextEdit();
            this.txtFlatPlateDifferentThickness = new DevExpress.XtraEditors.TextEdit();
            this.txtFlatPlateAngular = new DevExpress.XtraEditors.TextEdit();
            this.lblFlatPlateTotal = new System.Windows.Forms.Label();
            this.txtFlatPlateTotal = new DevExpress.XtraEditors.TextEdit();
            this.btnFlatPlateCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.tlpVessels = new System.Windows.Forms.TableLayoutPanel();
            this.lblVessels = new System.Windows.Forms.Label();
            this.cbxVesselsSeamWelds = new System.Windows.Forms.CheckBox();
            this.cbxVesselsGirthWelds = new System.Windows.Forms.CheckBox();
            this.cbxVesselsAngular = new System.Windows.Forms.CheckBox();
            this.cbxVesselsOvality = new System.Windows.Forms.CheckBox();
            this.txtVesselsSeamWelds = new DevExpress.XtraEditors.TextEdit();
            this.txtVesselsGirthWelds = new DevExpress.XtraEditors.TextEdit();
            this.txtVesselsAngular = new DevExpress.XtraEditors.TextEdit();
            this.txtVesselsOvality = new DevExpress.XtraEditors.TextEdit();
            this.lblVesselsTotal = new System.Windows.Forms.Label();
            this.txtVesselsTotal = new DevExpress.XtraEditors.TextEdit();
            this.btnVesselsCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.tlpCruciform = new System.Windows.Forms.TableLayoutPanel();
            this.lblCruciform = new System.Windows.Forms.Label();
            this.cbxCruciformToe = new System.Windows.Forms.CheckBox();
            this.cbxCruciformRoot = new System.Windows.Forms.CheckBox();
            this.cbxCruciformAngular = new System.Windows.Forms.CheckBox();
            this.txtCruciformToe = new DevExpress.XtraEditors.TextEdit();
            this.txtCruciformRoot = new DevExpress.XtraEditors.TextEdit();
            this.txtCruciformAngular = new DevExpress.XtraEditors.TextEdit();
            this.lblCruciformTotal = new System.Windows.Forms.Label();
            this.txtCruciformTotal = new DevExpress.XtraEditors.TextEdit();
            this.btnCruciformCalculate = new DevExpress.XtraEditors.SimpleButton();
            this.tlpMPanels = new System.Windows.Forms.TableLayoutPanel();
            this.pnlZoomedImage = new System.Windows.Forms.Panel();
            this.tlpBase.SuspendLayout();
            this.tlpGeometryType.SuspendLayout();
            this.tlpFlatPlates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateSameThickness.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateDifferentThickness.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateAngular.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateTotal.Properties)).BeginInit();
            this.tlpVessels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsSeamWelds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsGirthWelds.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsAngular.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsOvality.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsTotal.Properties)).BeginInit();
            this.tlpCruciform.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformToe.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformRoot.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformAngular.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformTotal.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpBase
            // 
            this.tlpBase.AutoScroll = true;
            this.tlpBase.AutoSize = true;
            this.tlpBase.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpBase.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpBase.ColumnCount = 1;
            this.tlpBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBase.Controls.Add(this.tlpGeometryType, 0, 0);
            this.tlpBase.Controls.Add(this.tlpFlatPlates, 0, 1);
            this.tlpBase.Controls.Add(this.tlpVessels, 0, 2);
            this.tlpBase.Controls.Add(this.tlpCruciform, 0, 3);
            this.tlpBase.Controls.Add(this.tlpMPanels, 0, 5);
            this.tlpBase.Controls.Add(this.pnlZoomedImage, 0, 6);
            this.tlpBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBase.Location = new System.Drawing.Point(0, 0);
            this.tlpBase.Margin = new System.Windows.Forms.Padding(6);
            this.tlpBase.Name = "tlpBase";
            this.tlpBase.RowCount = 7;
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBase.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpBase.Size = new System.Drawing.Size(1004, 1337);
            this.tlpBase.TabIndex = 0;
            // 
            // tlpGeometryType
            // 
            this.tlpGeometryType.AutoSize = true;
            this.tlpGeometryType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpGeometryType.ColumnCount = 4;
            this.tlpGeometryType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpGeometryType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpGeometryType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpGeometryType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpGeometryType.Controls.Add(this.rbFlatPlates, 0, 0);
            this.tlpGeometryType.Controls.Add(this.rbVessels, 1, 0);
            this.tlpGeometryType.Controls.Add(this.rbCruciform, 2, 0);
            this.tlpGeometryType.Controls.Add(this.lblPbWarning, 0, 2);
            this.tlpGeometryType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpGeometryType.Location = new System.Drawing.Point(7, 7);
            this.tlpGeometryType.Margin = new System.Windows.Forms.Padding(6);
            this.tlpGeometryType.Name = "tlpGeometryType";
            this.tlpGeometryType.RowCount = 4;
            this.tlpGeometryType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpGeometryType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGeometryType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpGeometryType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpGeometryType.Size = new System.Drawing.Size(990, 87);
            this.tlpGeometryType.TabIndex = 1;
            // 
            // rbFlatPlates
            // 
            this.rbFlatPlates.AutoSize = true;
            this.rbFlatPlates.Location = new System.Drawing.Point(6, 6);
            this.rbFlatPlates.Margin = new System.Windows.Forms.Padding(6);
            this.rbFlatPlates.Name = "rbFlatPlates";
            this.rbFlatPlates.Size = new System.Drawing.Size(294, 29);
            this.rbFlatPlates.TabIndex = 0;
            this.rbFlatPlates.TabStop = true;
            this.rbFlatPlates.Text = "STR_MisalignmentFlatPlate";
            this.rbFlatPlates.UseVisualStyleBackColor = true;
            this.rbFlatPlates.CheckedChanged += new System.EventHandler(this.rb_GeometryCheckedChanged);
            // 
            // rbVessels
            // 
            this.rbVessels.AutoSize = true;
            this.rbVessels.Location = new System.Drawing.Point(312, 6);
            this.rbVessels.Margin = new System.Windows.Forms.Padding(6);
            this.rbVessels.Name = "rbVessels";
            this.rbVessels.Size = new System.Drawing.Size(281, 29);
            this.rbVessels.TabIndex = 1;
            this.rbVessels.TabStop = true;
            this.rbVessels.Text = "STR_MisalignmentVessels";
            this.rbVessels.UseVisualStyleBackColor = true;
            this.rbVessels.CheckedChanged += new System.EventHandler(this.rb_GeometryCheckedChanged);
            // 
            // rbCruciform
            // 
            this.rbCruciform.AutoSize = true;
            this.rbCruciform.Location = new System.Drawing.Point(605, 6);
            this.rbCruciform.Margin = new System.Windows.Forms.Padding(6);
            this.rbCruciform.Name = "rbCruciform";
            this.rbCruciform.Size = new System.Drawing.Size(306, 29);
            this.rbCruciform.TabIndex = 2;
            this.rbCruciform.TabStop = true;
            this.rbCruciform.Text = "STR_MisalignmentCruciform";
            this.rbCruciform.UseVisualStyleBackColor = true;
            this.rbCruciform.CheckedChanged += new System.EventHandler(this.rb_GeometryCheckedChanged);
            // 
            // lblPbWarning
            // 
            this.lblPbWarning.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPbWarning.AutoSize = true;
            this.tlpGeometryType.SetColumnSpan(this.lblPbWarning, 4);
            this.lblPbWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPbWarning.Location = new System.Drawing.Point(6, 51);
            this.lblPbWarning.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblPbWarning.Name = "lblPbWarning";
            this.lblPbWarning.Size = new System.Drawing.Size(334, 26);
            this.lblPbWarning.TabIndex = 3;
            this.lblPbWarning.Text = "Note : Pb\' will be added to Pm";
            this.lblPbWarning.Visible = false;
            // 
            // tlpFlatPlates
            // 
            this.tlpFlatPlates.AutoSize = true;
            this.tlpFlatPlates.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpFlatPlates.ColumnCount = 5;
            this.tlpFlatPlates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpFlatPlates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFlatPlates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFlatPlates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpFlatPlates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFlatPlates.Controls.Add(this.lblFlatPlates, 0, 0);
            this.tlpFlatPlates.Controls.Add(this.cbxFlatPlateSameThickness, 1, 1);
            this.tlpFlatPlates.Controls.Add(this.cbxFlatPlateDifferentThickness, 1, 2);
            this.tlpFlatPlates.Controls.Add(this.cbxFlatPlateAngular, 1, 3);
            this.tlpFlatPlates.Controls.Add(this.txtFlatPlateSameThickness, 2, 1);
            this.tlpFlatPlates.Controls.Add(this.txtFlatPlateDifferentThickness, 2, 2);
            this.tlpFlatPlates.Controls.Add(this.txtFlatPlateAngular, 2, 3);
            this.tlpFlatPlates.Controls.Add(this.lblFlatPlateTotal, 1, 4);
            this.tlpFlatPlates.Controls.Add(this.btnFlatPlateCalculate, 4, 4);
            this.tlpFlatPlates.Controls.Add(this.txtFlatPlateTotal, 2, 4);
            this.tlpFlatPlates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFlatPlates.Location = new System.Drawing.Point(7, 107);
            this.tlpFlatPlates.Margin = new System.Windows.Forms.Padding(6);
            this.tlpFlatPlates.Name = "tlpFlatPlates";
            this.tlpFlatPlates.RowCount = 5;
            this.tlpFlatPlates.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFlatPlates.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFlatPlates.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFlatPlates.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFlatPlates.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFlatPlates.Size = new System.Drawing.Size(990, 213);
            this.tlpFlatPlates.TabIndex = 2;
            // 
            // lblFlatPlates
            // 
            this.lblFlatPlates.AutoSize = true;
            this.tlpFlatPlates.SetColumnSpan(this.lblFlatPlates, 5);
            this.lblFlatPlates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFlatPlates.Location = new System.Drawing.Point(6, 0);
            this.lblFlatPlates.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblFlatPlates.Name = "lblFlatPlates";
            this.lblFlatPlates.Size = new System.Drawing.Size(978, 25);
            this.lblFlatPlates.TabIndex = 2;
            this.lblFlatPlates.Text = "Flat Plates";
            // 
            // cbxFlatPlateSameThickness
            // 
            this.cbxFlatPlateSameThickness.AutoSize = true;
            this.cbxFlatPlateSameThickness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxFlatPlateSameThickness.Location = new System.Drawing.Point(46, 31);
            this.cbxFlatPlateSameThickness.Margin = new System.Windows.Forms.Padding(6);
            this.cbxFlatPlateSameThickness.Name = "cbxFlatPlateSameThickness";
            this.cbxFlatPlateSameThickness.Size = new System.Drawing.Size(510, 32);
            this.cbxFlatPlateSameThickness.TabIndex = 0;
            this.cbxFlatPlateSameThickness.Text = "Axial misalignment, flat plates, same thickness";
            this.cbxFlatPlateSameThickness.UseVisualStyleBackColor = true;
            this.cbxFlatPlateSameThickness.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // cbxFlatPlateDifferentThickness
            // 
            this.cbxFlatPlateDifferentThickness.AutoSize = true;
            this.cbxFlatPlateDifferentThickness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxFlatPlateDifferentThickness.Location = new System.Drawing.Point(46, 75);
            this.cbxFlatPlateDifferentThickness.Margin = new System.Windows.Forms.Padding(6);
            this.cbxFlatPlateDifferentThickness.Name = "cbxFlatPlateDifferentThickness";
            this.cbxFlatPlateDifferentThickness.Size = new System.Drawing.Size(510, 32);
            this.cbxFlatPlateDifferentThickness.TabIndex = 1;
            this.cbxFlatPlateDifferentThickness.Text = "Axial misalignment, flat plates, different thickness";
            this.cbxFlatPlateDifferentThickness.UseVisualStyleBackColor = true;
            this.cbxFlatPlateDifferentThickness.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // cbxFlatPlateAngular
            // 
            this.cbxFlatPlateAngular.AutoSize = true;
            this.cbxFlatPlateAngular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbxFlatPlateAngular.Location = new System.Drawing.Point(46, 119);
            this.cbxFlatPlateAngular.Margin = new System.Windows.Forms.Padding(6);
            this.cbxFlatPlateAngular.Name = "cbxFlatPlateAngular";
            this.cbxFlatPlateAngular.Size = new System.Drawing.Size(510, 32);
            this.cbxFlatPlateAngular.TabIndex = 2;
            this.cbxFlatPlateAngular.Text = "Angular misalignment, flat plates";
            this.cbxFlatPlateAngular.UseVisualStyleBackColor = true;
            this.cbxFlatPlateAngular.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // txtFlatPlateSameThickness
            // 
            this.txtFlatPlateSameThickness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFlatPlateSameThickness.Enabled = false;
            this.txtFlatPlateSameThickness.Location = new System.Drawing.Point(568, 31);
            this.txtFlatPlateSameThickness.Margin = new System.Windows.Forms.Padding(6);
            this.txtFlatPlateSameThickness.Name = "txtFlatPlateSameThickness";
            this.txtFlatPlateSameThickness.Size = new System.Drawing.Size(120, 32);
            this.txtFlatPlateSameThickness.TabIndex = 3;
            // 
            // txtFlatPlateDifferentThickness
            // 
            this.txtFlatPlateDifferentThickness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFlatPlateDifferentThickness.Enabled = false;
            this.txtFlatPlateDifferentThickness.Location = new System.Drawing.Point(568, 75);
            this.txtFlatPlateDifferentThickness.Margin = new System.Windows.Forms.Padding(6);
            this.txtFlatPlateDifferentThickness.Name = "txtFlatPlateDifferentThickness";
            this.txtFlatPlateDifferentThickness.Size = new System.Drawing.Size(120, 32);
            this.txtFlatPlateDifferentThickness.TabIndex = 4;
            // 
            // txtFlatPlateAngular
            // 
            this.txtFlatPlateAngular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFlatPlateAngular.Enabled = false;
            this.txtFlatPlateAngular.Location = new System.Drawing.Point(568, 119);
            this.txtFlatPlateAngular.Margin = new System.Windows.Forms.Padding(6);
            this.txtFlatPlateAngular.Name = "txtFlatPlateAngular";
            this.txtFlatPlateAngular.Size = new System.Drawing.Size(120, 32);
            this.txtFlatPlateAngular.TabIndex = 5;
            // 
            // lblFlatPlateTotal
            // 
            this.lblFlatPlateTotal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblFlatPlateTotal.AutoSize = true;
            this.lblFlatPlateTotal.Location = new System.Drawing.Point(46, 172);
            this.lblFlatPlateTotal.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblFlatPlateTotal.Name = "lblFlatPlateTotal";
            this.lblFlatPlateTotal.Size = new System.Drawing.Size(167, 25);
            this.lblFlatPlateTotal.TabIndex = 6;
            this.lblFlatPlateTotal.Text = "Total stress ratio";
            // 
            // txtFlatPlateTotal
            // 
            this.txtFlatPlateTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFlatPlateTotal.Location = new System.Drawing.Point(568, 163);
            this.txtFlatPlateTotal.Margin = new System.Windows.Forms.Padding(6);
            this.txtFlatPlateTotal.Name = "txtFlatPlateTotal";
            this.txtFlatPlateTotal.Size = new System.Drawing.Size(120, 32);
            this.txtFlatPlateTotal.TabIndex = 7;
            // 
            // btnFlatPlateCalculate
            // 
            this.btnFlatPlateCalculate.Location = new System.Drawing.Point(800, 163);
            this.btnFlatPlateCalculate.Margin = new System.Windows.Forms.Padding(6);
            this.btnFlatPlateCalculate.Name = "btnFlatPlateCalculate";
            this.btnFlatPlateCalculate.Size = new System.Drawing.Size(52, 44);
            this.btnFlatPlateCalculate.TabIndex = 8;
            this.btnFlatPlateCalculate.Text = "Calculate";
            this.btnFlatPlateCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // tlpVessels
            // 
            this.tlpVessels.AutoSize = true;
            this.tlpVessels.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpVessels.ColumnCount = 5;
            this.tlpVessels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpVessels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpVessels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpVessels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpVessels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpVessels.Controls.Add(this.lblVessels, 0, 0);
            this.tlpVessels.Controls.Add(this.cbxVesselsSeamWelds, 1, 1);
            this.tlpVessels.Controls.Add(this.cbxVesselsGirthWelds, 1, 2);
            this.tlpVessels.Controls.Add(this.cbxVesselsAngular, 1, 3);
            this.tlpVessels.Controls.Add(this.cbxVesselsOvality, 1, 4);
            this.tlpVessels.Controls.Add(this.txtVesselsSeamWelds, 2, 1);
            this.tlpVessels.Controls.Add(this.txtVesselsGirthWelds, 2, 2);
            this.tlpVessels.Controls.Add(this.txtVesselsAngular, 2, 3);
            this.tlpVessels.Controls.Add(this.txtVesselsOvality, 2, 4);
            this.tlpVessels.Controls.Add(this.lblVesselsTotal, 1, 5);
            this.tlpVessels.Controls.Add(this.txtVesselsTotal, 2, 5);
            this.tlpVessels.Controls.Add(this.btnVesselsCalculate, 4, 5);
            this.tlpVessels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpVessels.Location = new System.Drawing.Point(7, 333);
            this.tlpVessels.Margin = new System.Windows.Forms.Padding(6);
            this.tlpVessels.Name = "tlpVessels";
            this.tlpVessels.RowCount = 6;
            this.tlpVessels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tlpVessels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpVessels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpVessels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpVessels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpVessels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpVessels.Size = new System.Drawing.Size(990, 270);
            this.tlpVessels.TabIndex = 2;
            // 
            // lblVessels
            // 
            this.lblVessels.AutoSize = true;
            this.tlpVessels.SetColumnSpan(this.lblVessels, 5);
            this.lblVessels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVessels.Location = new System.Drawing.Point(6, 0);
            this.lblVessels.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblVessels.Name = "lblVessels";
            this.lblVessels.Size = new System.Drawing.Size(978, 38);
            this.lblVessels.TabIndex = 4;
            this.lblVessels.Text = "Vessels";
            // 
            // cbxVesselsSeamWelds
            // 
            this.cbxVesselsSeamWelds.AutoSize = true;
            this.cbxVesselsSeamWelds.Location = new System.Drawing.Point(46, 44);
            this.cbxVesselsSeamWelds.Margin = new System.Windows.Forms.Padding(6);
            this.cbxVesselsSeamWelds.Name = "cbxVesselsSeamWelds";
            this.cbxVesselsSeamWelds.Size = new System.Drawing.Size(458, 29);
            this.cbxVesselsSeamWelds.TabIndex = 0;
            this.cbxVesselsSeamWelds.Text = "Axial misalignment, longitudinal seam welds";
            this.cbxVesselsSeamWelds.UseVisualStyleBackColor = true;
            this.cbxVesselsSeamWelds.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // cbxVesselsGirthWelds
            // 
            this.cbxVesselsGirthWelds.AutoSize = true;
            this.cbxVesselsGirthWelds.Location = new System.Drawing.Point(46, 88);
            this.cbxVesselsGirthWelds.Margin = new System.Windows.Forms.Padding(6);
            this.cbxVesselsGirthWelds.Name = "cbxVesselsGirthWelds";
            this.cbxVesselsGirthWelds.Size = new System.Drawing.Size(337, 29);
            this.cbxVesselsGirthWelds.TabIndex = 1;
            this.cbxVesselsGirthWelds.Text = "Axial misalignment, girth welds";
            this.cbxVesselsGirthWelds.UseVisualStyleBackColor = true;
            this.cbxVesselsGirthWelds.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // cbxVesselsAngular
            // 
            this.cbxVesselsAngular.AutoSize = true;
            this.cbxVesselsAngular.Location = new System.Drawing.Point(46, 132);
            this.cbxVesselsAngular.Margin = new System.Windows.Forms.Padding(6);
            this.cbxVesselsAngular.Name = "cbxVesselsAngular";
            this.cbxVesselsAngular.Size = new System.Drawing.Size(326, 29);
            this.cbxVesselsAngular.TabIndex = 2;
            this.cbxVesselsAngular.Text = "Angular misalignment, vessels";
            this.cbxVesselsAngular.UseVisualStyleBackColor = true;
            this.cbxVesselsAngular.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // cbxVesselsOvality
            // 
            this.cbxVesselsOvality.AutoSize = true;
            this.cbxVesselsOvality.Location = new System.Drawing.Point(46, 176);
            this.cbxVesselsOvality.Margin = new System.Windows.Forms.Padding(6);
            this.cbxVesselsOvality.Name = "cbxVesselsOvality";
            this.cbxVesselsOvality.Size = new System.Drawing.Size(107, 29);
            this.cbxVesselsOvality.TabIndex = 3;
            this.cbxVesselsOvality.Text = "Ovality";
            this.cbxVesselsOvality.UseVisualStyleBackColor = true;
            this.cbxVesselsOvality.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // txtVesselsSeamWelds
            // 
            this.txtVesselsSeamWelds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtVesselsSeamWelds.Enabled = false;
            this.txtVesselsSeamWelds.Location = new System.Drawing.Point(516, 44);
            this.txtVesselsSeamWelds.Margin = new System.Windows.Forms.Padding(6);
            this.txtVesselsSeamWelds.Name = "txtVesselsSeamWelds";
            this.txtVesselsSeamWelds.Size = new System.Drawing.Size(122, 32);
            this.txtVesselsSeamWelds.TabIndex = 5;
            // 
            // txtVesselsGirthWelds
            // 
            this.txtVesselsGirthWelds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtVesselsGirthWelds.Enabled = false;
            this.txtVesselsGirthWelds.Location = new System.Drawing.Point(516, 88);
            this.txtVesselsGirthWelds.Margin = new System.Windows.Forms.Padding(6);
            this.txtVesselsGirthWelds.Name = "txtVesselsGirthWelds";
            this.txtVesselsGirthWelds.Size = new System.Drawing.Size(122, 32);
            this.txtVesselsGirthWelds.TabIndex = 6;
            // 
            // txtVesselsAngular
            // 
            this.txtVesselsAngular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtVesselsAngular.Enabled = false;
            this.txtVesselsAngular.Location = new System.Drawing.Point(516, 132);
            this.txtVesselsAngular.Margin = new System.Windows.Forms.Padding(6);
            this.txtVesselsAngular.Name = "txtVesselsAngular";
            this.txtVesselsAngular.Size = new System.Drawing.Size(122, 32);
            this.txtVesselsAngular.TabIndex = 7;
            // 
            // txtVesselsOvality
            // 
            this.txtVesselsOvality.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtVesselsOvality.Enabled = false;
            this.txtVesselsOvality.Location = new System.Drawing.Point(516, 176);
            this.txtVesselsOvality.Margin = new System.Windows.Forms.Padding(6);
            this.txtVesselsOvality.Name = "txtVesselsOvality";
            this.txtVesselsOvality.Size = new System.Drawing.Size(122, 32);
            this.txtVesselsOvality.TabIndex = 8;
            // 
            // lblVesselsTotal
            // 
            this.lblVesselsTotal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblVesselsTotal.AutoSize = true;
            this.lblVesselsTotal.Location = new System.Drawing.Point(46, 229);
            this.lblVesselsTotal.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblVesselsTotal.Name = "lblVesselsTotal";
            this.lblVesselsTotal.Size = new System.Drawing.Size(167, 25);
            this.lblVesselsTotal.TabIndex = 9;
            this.lblVesselsTotal.Text = "Total stress ratio";
            // 
            // txtVesselsTotal
            // 
            this.txtVesselsTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtVesselsTotal.Location = new System.Drawing.Point(516, 220);
            this.txtVesselsTotal.Margin = new System.Windows.Forms.Padding(6);
            this.txtVesselsTotal.Name = "txtVesselsTotal";
            this.txtVesselsTotal.Size = new System.Drawing.Size(122, 32);
            this.txtVesselsTotal.TabIndex = 10;
            // 
            // btnVesselsCalculate
            // 
            this.btnVesselsCalculate.Location = new System.Drawing.Point(750, 220);
            this.btnVesselsCalculate.Margin = new System.Windows.Forms.Padding(6);
            this.btnVesselsCalculate.Name = "btnVesselsCalculate";
            this.btnVesselsCalculate.Size = new System.Drawing.Size(72, 44);
            this.btnVesselsCalculate.TabIndex = 11;
            this.btnVesselsCalculate.Text = "Calculate";
            this.btnVesselsCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // tlpCruciform
            // 
            this.tlpCruciform.AutoSize = true;
            this.tlpCruciform.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpCruciform.ColumnCount = 5;
            this.tlpCruciform.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tlpCruciform.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCruciform.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCruciform.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.tlpCruciform.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCruciform.Controls.Add(this.lblCruciform, 0, 0);
            this.tlpCruciform.Controls.Add(this.cbxCruciformToe, 1, 1);
            this.tlpCruciform.Controls.Add(this.cbxCruciformRoot, 1, 2);
            this.tlpCruciform.Controls.Add(this.cbxCruciformAngular, 1, 3);
            this.tlpCruciform.Controls.Add(this.txtCruciformToe, 2, 1);
            this.tlpCruciform.Controls.Add(this.txtCruciformRoot, 2, 2);
            this.tlpCruciform.Controls.Add(this.txtCruciformAngular, 2, 3);
            this.tlpCruciform.Controls.Add(this.lblCruciformTotal, 1, 4);
            this.tlpCruciform.Controls.Add(this.txtCruciformTotal, 2, 4);
            this.tlpCruciform.Controls.Add(this.btnCruciformCalculate, 4, 4);
            this.tlpCruciform.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCruciform.Location = new System.Drawing.Point(7, 616);
            this.tlpCruciform.Margin = new System.Windows.Forms.Padding(6);
            this.tlpCruciform.Name = "tlpCruciform";
            this.tlpCruciform.RowCount = 5;
            this.tlpCruciform.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.tlpCruciform.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCruciform.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCruciform.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCruciform.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCruciform.Size = new System.Drawing.Size(990, 226);
            this.tlpCruciform.TabIndex = 2;
            // 
            // lblCruciform
            // 
            this.lblCruciform.AutoSize = true;
            this.tlpCruciform.SetColumnSpan(this.lblCruciform, 5);
            this.lblCruciform.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCruciform.Location = new System.Drawing.Point(6, 0);
            this.lblCruciform.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblCruciform.Name = "lblCruciform";
            this.lblCruciform.Size = new System.Drawing.Size(978, 38);
            this.lblCruciform.TabIndex = 3;
            this.lblCruciform.Text = "Cruciform Joints";
            // 
            // cbxCruciformToe
            // 
            this.cbxCruciformToe.AutoSize = true;
            this.cbxCruciformToe.Location = new System.Drawing.Point(46, 44);
            this.cbxCruciformToe.Margin = new System.Windows.Forms.Padding(6);
            this.cbxCruciformToe.Name = "cbxCruciformToe";
            this.cbxCruciformToe.Size = new System.Drawing.Size(396, 29);
            this.cbxCruciformToe.TabIndex = 0;
            this.cbxCruciformToe.Text = "Axial misalignment, butt or fillet (toe)";
            this.cbxCruciformToe.UseVisualStyleBackColor = true;
            this.cbxCruciformToe.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // cbxCruciformRoot
            // 
            this.cbxCruciformRoot.AutoSize = true;
            this.cbxCruciformRoot.Location = new System.Drawing.Point(46, 88);
            this.cbxCruciformRoot.Margin = new System.Windows.Forms.Padding(6);
            this.cbxCruciformRoot.Name = "cbxCruciformRoot";
            this.cbxCruciformRoot.Size = new System.Drawing.Size(326, 29);
            this.cbxCruciformRoot.TabIndex = 1;
            this.cbxCruciformRoot.Text = "Axial misalignment, fillet(root)";
            this.cbxCruciformRoot.UseVisualStyleBackColor = true;
            this.cbxCruciformRoot.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // cbxCruciformAngular
            // 
            this.cbxCruciformAngular.AutoSize = true;
            this.cbxCruciformAngular.Location = new System.Drawing.Point(46, 132);
            this.cbxCruciformAngular.Margin = new System.Windows.Forms.Padding(6);
            this.cbxCruciformAngular.Name = "cbxCruciformAngular";
            this.cbxCruciformAngular.Size = new System.Drawing.Size(249, 29);
            this.cbxCruciformAngular.TabIndex = 2;
            this.cbxCruciformAngular.Text = "Angular misalignment";
            this.cbxCruciformAngular.UseVisualStyleBackColor = true;
            this.cbxCruciformAngular.CheckedChanged += new System.EventHandler(this.cbxMisalignmentCase_CheckedChanged);
            // 
            // txtCruciformToe
            // 
            this.txtCruciformToe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCruciformToe.Enabled = false;
            this.txtCruciformToe.Location = new System.Drawing.Point(454, 44);
            this.txtCruciformToe.Margin = new System.Windows.Forms.Padding(6);
            this.txtCruciformToe.Name = "txtCruciformToe";
            this.txtCruciformToe.Size = new System.Drawing.Size(122, 32);
            this.txtCruciformToe.TabIndex = 3;
            // 
            // txtCruciformRoot
            // 
            this.txtCruciformRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCruciformRoot.Enabled = false;
            this.txtCruciformRoot.Location = new System.Drawing.Point(454, 88);
            this.txtCruciformRoot.Margin = new System.Windows.Forms.Padding(6);
            this.txtCruciformRoot.Name = "txtCruciformRoot";
            this.txtCruciformRoot.Size = new System.Drawing.Size(122, 32);
            this.txtCruciformRoot.TabIndex = 4;
            // 
            // txtCruciformAngular
            // 
            this.txtCruciformAngular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCruciformAngular.Enabled = false;
            this.txtCruciformAngular.Location = new System.Drawing.Point(454, 132);
            this.txtCruciformAngular.Margin = new System.Windows.Forms.Padding(6);
            this.txtCruciformAngular.Name = "txtCruciformAngular";
            this.txtCruciformAngular.Size = new System.Drawing.Size(122, 32);
            this.txtCruciformAngular.TabIndex = 5;
            // 
            // lblCruciformTotal
            // 
            this.lblCruciformTotal.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCruciformTotal.AutoSize = true;
            this.lblCruciformTotal.Location = new System.Drawing.Point(46, 185);
            this.lblCruciformTotal.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblCruciformTotal.Name = "lblCruciformTotal";
            this.lblCruciformTotal.Size = new System.Drawing.Size(167, 25);
            this.lblCruciformTotal.TabIndex = 8;
            this.lblCruciformTotal.Text = "Total stress ratio";
            // 
            // txtCruciformTotal
            // 
            this.txtCruciformTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCruciformTotal.Location = new System.Drawing.Point(454, 176);
            this.txtCruciformTotal.Margin = new System.Windows.Forms.Padding(6);
            this.txtCruciformTotal.Name = "txtCruciformTotal";
            this.txtCruciformTotal.Size = new System.Drawing.Size(122, 32);
            this.txtCruciformTotal.TabIndex = 9;
            // 
            // btnCruciformCalculate
            // 
            this.btnCruciformCalculate.Location = new System.Drawing.Point(689, 176);
            this.btnCruciformCalculate.Margin = new System.Windows.Forms.Padding(6);
            this.btnCruciformCalculate.Name = "btnCruciformCalculate";
            this.btnCruciformCalculate.Size = new System.Drawing.Size(36, 44);
            this.btnCruciformCalculate.TabIndex = 10;
            this.btnCruciformCalculate.Text = "Calculate";
            this.btnCruciformCalculate.Click += new System.EventHandler(this.btnCalculate_Click);
            // 
            // tlpMPanels
            // 
            this.tlpMPanels.AutoSize = true;
            this.tlpMPanels.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMPanels.ColumnCount = 1;
            this.tlpMPanels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMPanels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMPanels.Location = new System.Drawing.Point(7, 856);
            this.tlpMPanels.Margin = new System.Windows.Forms.Padding(6);
            this.tlpMPanels.Name = "tlpMPanels";
            this.tlpMPanels.RowCount = 10;
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMPanels.Size = new System.Drawing.Size(990, 1);
            this.tlpMPanels.TabIndex = 3;
            // 
            // pnlZoomedImage
            // 
            this.pnlZoomedImage.AutoSize = true;
            this.pnlZoomedImage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlZoomedImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlZoomedImage.Location = new System.Drawing.Point(7, 869);
            this.pnlZoomedImage.Margin = new System.Windows.Forms.Padding(6);
            this.pnlZoomedImage.Name = "pnlZoomedImage";
            this.pnlZoomedImage.Size = new System.Drawing.Size(990, 461);
            this.pnlZoomedImage.TabIndex = 4;
            // 
            // ViewMisalignment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpBase);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ViewMisalignment";
            this.Size = new System.Drawing.Size(1004, 1337);
            this.tlpBase.ResumeLayout(false);
            this.tlpBase.PerformLayout();
            this.tlpGeometryType.ResumeLayout(false);
            this.tlpGeometryType.PerformLayout();
            this.tlpFlatPlates.ResumeLayout(false);
            this.tlpFlatPlates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateSameThickness.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateDifferentThickness.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateAngular.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFlatPlateTotal.Properties)).EndInit();
            this.tlpVessels.ResumeLayout(false);
            this.tlpVessels.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsSeamWelds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsGirthWelds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsAngular.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsOvality.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVesselsTotal.Properties)).EndInit();
            this.tlpCruciform.ResumeLayout(false);
            this.tlpCruciform.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformToe.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformRoot.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformAngular.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCruciformTotal.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpBase;
        private System.Windows.Forms.TableLayoutPanel tlpCruciform;
        private System.Windows.Forms.CheckBox cbxCruciformToe;
        private System.Windows.Forms.CheckBox cbxCruciformRoot;
        private System.Windows.Forms.CheckBox cbxCruciformAngular;
        private System.Windows.Forms.TableLayoutPanel tlpFlatPlates;
        private System.Windows.Forms.CheckBox cbxFlatPlateSameThickness;
        private System.Windows.Forms.CheckBox cbxFlatPlateDifferentThickness;
        private System.Windows.Forms.CheckBox cbxFlatPlateAngular;
        private System.Windows.Forms.TableLayoutPanel tlpVessels;
        private System.Windows.Forms.CheckBox cbxVesselsSeamWelds;
        private System.Windows.Forms.CheckBox cbxVesselsGirthWelds;
        private System.Windows.Forms.CheckBox cbxVesselsAngular;
        private System.Windows.Forms.CheckBox cbxVesselsOvality;
        private System.Windows.Forms.TableLayoutPanel tlpGeometryType;
        private System.Windows.Forms.RadioButton rbFlatPlates;
        private System.Windows.Forms.RadioButton rbVessels;
        private System.Windows.Forms.RadioButton rbCruciform;
        private System.Windows.Forms.Label lblFlatPlates;
        private System.Windows.Forms.Label lblVessels;
        private System.Windows.Forms.Label lblCruciform;
        private DevExpress.XtraEditors.TextEdit txtFlatPlateSameThickness;
        private DevExpress.XtraEditors.TextEdit txtFlatPlateDifferentThickness;
        private DevExpress.XtraEditors.TextEdit txtFlatPlateAngular;
        private DevExpress.XtraEditors.TextEdit txtVesselsSeamWelds;
        private DevExpress.XtraEditors.TextEdit txtVesselsGirthWelds;
        private DevExpress.XtraEditors.TextEdit txtVesselsAngular;
        private DevExpress.XtraEditors.TextEdit txtVesselsOvality;
        private DevExpress.XtraEditors.TextEdit txtCruciformToe;
        private DevExpress.XtraEditors.TextEdit txtCruciformRoot;
        private DevExpress.XtraEditors.TextEdit txtCruciformAngular;
        private System.Windows.Forms.TableLayoutPanel tlpMPanels;
        private System.Windows.Forms.Label lblFlatPlateTotal;
        private DevExpress.XtraEditors.TextEdit txtFlatPlateTotal;
        private DevExpress.XtraEditors.TextEdit txtVesselsTotal;
        private System.Windows.Forms.Label lblVesselsTotal;
        private DevExpress.XtraEditors.TextEdit txtCruciformTotal;
        private System.Windows.Forms.Label lblCruciformTotal;
        private DevExpress.XtraEditors.SimpleButton btnFlatPlateCalculate;
        private DevExpress.XtraEditors.SimpleButton btnVesselsCalculate;
        private DevExpress.XtraEditors.SimpleButton btnCruciformCalculate;
        private System.Windows.Forms.Panel pnlZoomedImage;
        private System.Windows.Forms.Label lblPbWarning;
    }
}
