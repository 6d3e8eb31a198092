using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using VELVETRO.CYVAVIO.Licensing;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.General
{
	public class CWVAboutBox : XtraForm
	{
		private System.ComponentModel.IContainer components;
		private LabelControl lblLicensedToTxt;
		private LabelControl lblVersionTxt;
		private LabelControl lblLicensed;
		private LabelControl lblVersion;
		private TableLayoutPanel tableLayoutPanel1;
		private SimpleButton simpleButton1;
		private LinkLabel llVELVETROSoftware;
		private LinkLabel llEULA;
		private LabelControl lblCopyright;
		private LabelControl labelControl2;
		private LabelControl lblProductID;
		private LinkLabel llNewVersion;
		private LinkLabel llCheckForUpdates;
		private SimpleButton btnDeactivate;

		public CWVAboutBox()
		{
			this.InitializeComponent();
			var t_assemblyToUtilize = Assembly.GetEntryAssembly();
			if (t_assemblyToUtilize == null)
			{
				t_assemblyToUtilize = Assembly.GetExecutingAssembly();
			}
			var t_version = t_assemblyToUtilize.GetName().Version;
			this.lblLicensedToTxt.Text = LicenseHelper.Instance.UserID;
			this.lblProductID.Text = LicenseHelper.Instance.ProductID;
			this.lblVersionTxt.Text = String.Format("{0}.{1} R{2}", CWVSplash.GetAssemblyAttribute<AssemblyTitleAttribute>(a => a.Title), t_version.Minor, t_version.Revision);
			this.lblCopyright.Text = AssemblyCopyright;
			this.btnDeactivate.Visible = LicenseHelper.Instance.IsActivated;
			this.Focus();
			this.SetUpdateLinkVisibility( false );

		}
		
		public void ShowNewVersionAvailable( string _infoLink )
		{
			this.SetUpdateLinkVisibility( true );
			this.llNewVersion.Tag = _infoLink;
		}
		
		private void SetUpdateLinkVisibility( bool newVersionAvailable )
		{
			llNewVersion.Visible = newVersionAvailable;
			llCheckForUpdates.Visible = !newVersionAvailable;
			llNewVersion.Enabled = newVersionAvailable;
			llCheckForUpdates.Enabled = !newVersionAvailable;
		}
		
		public static string AssemblyCopyright
		{
			get
			{
				// Get all Copyright attributes on this assembly
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				// If there aren't any Copyright attributes, return an empty string
				if (attributes.Length == 0)
					return String.Empty;
				// If there is a Copyright attribute, return its value
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		private void simpleButton1_Click( object sender, EventArgs e )
		{
			this.Close();
		}

		private void llVELVETROSoftware_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			System.Diagnostics.Process.Start( "http://www.product-vendor.example/" );
		}

		private void llEULA_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			try
			{
				System.Diagnostics.Process.Start( Application.StartupPath + @"\license agreement.rtf" );
			}
			catch ( Exception ex )
			{
				MessageBox.Show( String.Format( "Error opening license agreement \n{0}", ex.Message ) );
			}
		}

		private void llNewVersion_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			System.Diagnostics.Process.Start( (string)this.llNewVersion.Tag );
		}

		private void CWVAboutBox_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Escape )
			{
				this.Close();
			}
		}
		
		private void ManualCheckForUpdate()
		{
			var version = Assembly.GetEntryAssembly().GetName().Version;
			System.Diagnostics.Process.Start(String.Format("http://www.product-vendor.example/products/currentVersion.jsp?swid=22&rev={0}", version.Revision));
		}
		
		void llCheckForUpdates_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ManualCheckForUpdate();			
		}

		void btnDeactivate_Click(object sender, EventArgs e)
		{
			LicenseHelper.Instance.Deactivate();
			btnDeactivate.Visible = LicenseHelper.Instance.IsActivated;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblLicensedToTxt = new LabelControl();
			this.lblVersionTxt = new LabelControl();
			this.lblLicensed = new LabelControl();
			this.lblVersion = new LabelControl();
			this.simpleButton1 = new SimpleButton();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.llEULA = new LinkLabel();
			this.lblCopyright = new LabelControl();
			this.llVELVETROSoftware = new LinkLabel();
			this.labelControl2 = new LabelControl();
			this.lblProductID = new LabelControl();
			this.llNewVersion = new LinkLabel();
			this.llCheckForUpdates = new LinkLabel();
			this.btnDeactivate = new SimpleButton();
			this.SuspendLayout();
			// 
			// lblLicensedToTxt
			// 
			this.lblLicensedToTxt.Location = new Point(128, 88);
			this.lblLicensedToTxt.Margin = new Padding(5, 5, 5, 5);
			this.lblLicensedToTxt.Name = "lblLicensedToTxt";
			this.lblLicensedToTxt.Size = new Size(128, 23);
			this.lblLicensedToTxt.TabIndex = 21;
			this.lblLicensedToTxt.Text = "Licensed to {0}";
			// 
			// lblVersionTxt
			// 
			this.lblVersionTxt.Location = new Point(128, 21);
			this.lblVersionTxt.Margin = new Padding(5, 5, 5, 5);
			this.lblVersionTxt.Name = "lblVersionTxt";
			this.lblVersionTxt.Size = new Size(58, 23);
			this.lblVersionTxt.TabIndex = 20;
			this.lblVersionTxt.Text = "0.0.0.0";
			// 
			// lblLicensed
			// 
			this.lblLicensed.Location = new Point(15, 88);
			this.lblLicensed.Margin = new Padding(5, 5, 5, 5);
			this.lblLicensed.Name = "lblLicensed";
			this.lblLicensed.Size = new Size(94, 23);
			this.lblLicensed.TabIndex = 19;
			this.lblLicensed.Text = "Licensed to";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new Point(15, 21);
			this.lblVersion.Margin = new Padding(5, 5, 5, 5);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(61, 23);
			this.lblVersion.TabIndex = 18;
			this.lblVersion.Text = "Version";
			// 
			// simpleButton1
			// 
			this.simpleButton1.Location = new Point(443, 708);
			this.simpleButton1.Margin = new Padding(5, 5, 5, 5);
			this.simpleButton1.Name = "simpleButton1";
			this.simpleButton1.Size = new Size(70, 41);
			this.simpleButton1.TabIndex = 22;
			this.simpleButton1.Text = "Ok";
			this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.BackColor = Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Location = new Point(52, 350);
			this.tableLayoutPanel1.Margin = new Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 8;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new Size(0, 0);
			this.tableLayoutPanel1.TabIndex = 23;
			// 
			// llEULA
			// 
			this.llEULA.Anchor = AnchorStyles.Left;
			this.llEULA.AutoSize = true;
			this.llEULA.BackColor = Color.Transparent;
			this.llEULA.Location = new Point(10, 669);
			this.llEULA.Margin = new Padding(5, 0, 5, 0);
			this.llEULA.Name = "llEULA";
			this.llEULA.Size = new Size(350, 24);
			this.llEULA.TabIndex = 25;
			this.llEULA.TabStop = true;
			this.llEULA.Text = "View the End-User License Agreement";
			this.llEULA.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llEULA_LinkClicked);
			// 
			// lblCopyright
			// 
			this.lblCopyright.Anchor = AnchorStyles.Left;
			this.lblCopyright.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.lblCopyright.Location = new Point(15, 708);
			this.lblCopyright.Margin = new Padding(5, 5, 5, 5);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new Size(150, 23);
			this.lblCopyright.TabIndex = 15;
			this.lblCopyright.Text = "Copyright © 2019";
			// 
			// llVELVETROSoftware
			// 
			this.llVELVETROSoftware.Anchor = AnchorStyles.Right;
			this.llVELVETROSoftware.AutoSize = true;
			this.llVELVETROSoftware.BackColor = Color.Transparent;
			this.llVELVETROSoftware.Location = new Point(10, 619);
			this.llVELVETROSoftware.Margin = new Padding(5, 0, 5, 0);
			this.llVELVETROSoftware.Name = "llVELVETROSoftware";
			this.llVELVETROSoftware.Size = new Size(275, 24);
			this.llVELVETROSoftware.TabIndex = 24;
			this.llVELVETROSoftware.TabStop = true;
			this.llVELVETROSoftware.Text = "http://www.product-vendor.example/";
			this.llVELVETROSoftware.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llVELVETROSoftware_LinkClicked);
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new Point(15, 55);
			this.labelControl2.Margin = new Padding(5, 5, 5, 5);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(90, 23);
			this.labelControl2.TabIndex = 18;
			this.labelControl2.Text = "Product ID";
			// 
			// lblProductID
			// 
			this.lblProductID.Location = new Point(128, 55);
			this.lblProductID.Margin = new Padding(5, 5, 5, 5);
			this.lblProductID.Name = "lblProductID";
			this.lblProductID.Size = new Size(65, 23);
			this.lblProductID.TabIndex = 20;
			this.lblProductID.Text = "CYVAVIO00-";
			// 
			// llNewVersion
			// 
			this.llNewVersion.Anchor = AnchorStyles.Left;
			this.llNewVersion.AutoSize = true;
			this.llNewVersion.BackColor = Color.Transparent;
			this.llNewVersion.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.llNewVersion.LinkColor = Color.Red;
			this.llNewVersion.Location = new Point(10, 155);
			this.llNewVersion.Margin = new Padding(5, 0, 5, 0);
			this.llNewVersion.Name = "llNewVersion";
			this.llNewVersion.Padding = new Padding(0, 9, 0, 18);
			this.llNewVersion.Size = new Size(632, 55);
			this.llNewVersion.TabIndex = 25;
			this.llNewVersion.TabStop = true;
			this.llNewVersion.Text = "A new version is available, click here for more details";
			this.llNewVersion.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llNewVersion_LinkClicked);
			// 
			// llCheckForUpdates
			// 
			this.llCheckForUpdates.Anchor = AnchorStyles.Left;
			this.llCheckForUpdates.AutoSize = true;
			this.llCheckForUpdates.BackColor = Color.Transparent;
			this.llCheckForUpdates.Location = new Point(10, 127);
			this.llCheckForUpdates.Margin = new Padding(5, 5, 5, 5);
			this.llCheckForUpdates.Name = "llCheckForUpdates";
			this.llCheckForUpdates.Size = new Size(170, 24);
			this.llCheckForUpdates.TabIndex = 24;
			this.llCheckForUpdates.TabStop = true;
			this.llCheckForUpdates.Text = "Check for updates";
			this.llCheckForUpdates.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llCheckForUpdates_LinkClicked);
			// 
			// btnDeactivate
			// 
			this.btnDeactivate.Location = new Point(811, 12);
			this.btnDeactivate.Name = "btnDeactivate";
			this.btnDeactivate.Size = new Size(131, 40);
			this.btnDeactivate.TabIndex = 26;
			this.btnDeactivate.Text = "De-Activate";
			this.btnDeactivate.Click += new EventHandler(this.btnDeactivate_Click);
			// 
			// CWVAboutBox
			// 
			this.AutoScaleDimensions = new SizeF(10F, 23F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackgroundImageLayoutStore = ImageLayout.Stretch;
			this.BackgroundImageStore = global::VELVETRO.CYVAVIO.UI.Properties.Resources.Crackwise6Splash_1024;
			this.ClientSize = new Size(943, 752);
			this.Controls.Add(this.btnDeactivate);
			this.Controls.Add(this.lblLicensedToTxt);
			this.Controls.Add(this.llEULA);
			this.Controls.Add(this.lblLicensed);
			this.Controls.Add(this.simpleButton1);
			this.Controls.Add(this.lblProductID);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.lblVersionTxt);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.llNewVersion);
			this.Controls.Add(this.llVELVETROSoftware);
			this.Controls.Add(this.llCheckForUpdates);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.lblCopyright);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Margin = new Padding(5, 5, 5, 5);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CWVAboutBox";
			this.Padding = new Padding(15, 16, 15, 16);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.TopMost = true;
			this.KeyDown += new KeyEventHandler(this.CWVAboutBox_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
