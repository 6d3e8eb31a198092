using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using VELVETRO.CYVAVIO.Licensing;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.General
{
	public class CWVSplash : SplashScreen
	{
		private System.ComponentModel.IContainer components;
		private MarqueeProgressBarControl marqueeProgressBarControl1;
		private LabelControl lblCopyright;
		private LabelControl labelControl2;
		private LabelControl lblVersion;
		private LabelControl lblLicensed;
		private LabelControl lblLicensedToTxt;
		private LabelControl lblVersionTxt;
		private PictureBox pictureBox1;

		/// <summary>
		/// Fetches the single T attribute from the executing assembly and returns whatever the
		/// selector extracts from it.
		/// </summary>
		public static string GetAssemblyAttribute<T>(Func<T, string> value) where T : Attribute
		{
			T attribute = (T) Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(T));
			return value.Invoke(attribute);
		}

		public CWVSplash()
		{
			// Must run first so the labels exist before their text is set below.
			InitializeComponent();
            var t_version = Assembly.GetExecutingAssembly().GetName().Version;
            this.lblLicensedToTxt.Text = LicenseHelper.Instance.UserID;
            this.lblVersionTxt.Text = String.Format("{0}.{1} R{2}", GetAssemblyAttribute<AssemblyTitleAttribute>(a => a.Title), t_version.Minor, t_version.Revision);
            this.lblCopyright.Text = GetAssemblyAttribute<AssemblyCopyrightAttribute>(a => a.Copyright);
        }

		#region Overrides

		/// <summary>
		/// Passes every command straight to the base splash screen without handling any here.
		/// </summary>
		public override void ProcessCommand(Enum cmd, object arg) {
			base.ProcessCommand(cmd, arg);
		}
		#endregion	

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.marqueeProgressBarControl1 = new MarqueeProgressBarControl();
			this.lblCopyright = new LabelControl();
			this.labelControl2 = new LabelControl();
			this.lblVersion = new LabelControl();
			this.lblLicensed = new LabelControl();
			this.lblLicensedToTxt = new LabelControl();
			this.lblVersionTxt = new LabelControl();
			this.pictureBox1 = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// marqueeProgressBarControl1
			// 
			this.marqueeProgressBarControl1.EditValue = 0;
			this.marqueeProgressBarControl1.Location = new Point(16, 261);
			this.marqueeProgressBarControl1.Name = "marqueeProgressBarControl1";
			this.marqueeProgressBarControl1.Size = new Size(224, 11);
			this.marqueeProgressBarControl1.TabIndex = 5;
			// 
			// lblCopyright
			// 
			this.lblCopyright.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.lblCopyright.Location = new Point(12, 295);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new Size(87, 13);
			this.lblCopyright.TabIndex = 6;
			this.lblCopyright.Text = "Copyright © 2019";
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new Point(16, 242);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new Size(50, 13);
			this.labelControl2.TabIndex = 7;
			this.labelControl2.Text = "Starting...";
			// 
			// lblVersion
			// 
			this.lblVersion.Location = new Point(12, 12);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new Size(35, 13);
			this.lblVersion.TabIndex = 11;
			this.lblVersion.Text = "Version";
			// 
			// lblLicensed
			// 
			this.lblLicensed.Location = new Point(12, 31);
			this.lblLicensed.Name = "lblLicensed";
			this.lblLicensed.Size = new Size(54, 13);
			this.lblLicensed.TabIndex = 12;
			this.lblLicensed.Text = "Licensed to";
			// 
			// lblLicensedToTxt
			// 
			this.lblLicensedToTxt.Location = new Point(100, 31);
			this.lblLicensedToTxt.Name = "lblLicensedToTxt";
			this.lblLicensedToTxt.Size = new Size(73, 13);
			this.lblLicensedToTxt.TabIndex = 14;
			this.lblLicensedToTxt.Text = "Licensed to {0}";
			// 
			// lblVersionTxt
			// 
			this.lblVersionTxt.Location = new Point(100, 12);
			this.lblVersionTxt.Name = "lblVersionTxt";
			this.lblVersionTxt.Size = new Size(36, 13);
			this.lblVersionTxt.TabIndex = 13;
			this.lblVersionTxt.Text = "0.0.0.0";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.Image = global::VELVETRO.CYVAVIO.UI.Properties.Resources.Crackwise6Splash_450;
			this.pictureBox1.Location = new Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(450, 320);
			this.pictureBox1.TabIndex = 15;
			this.pictureBox1.TabStop = false;
			// 
			// CWVSplash
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(450, 320);
			this.Controls.Add(this.lblLicensedToTxt);
			this.Controls.Add(this.lblVersionTxt);
			this.Controls.Add(this.lblLicensed);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.lblCopyright);
			this.Controls.Add(this.marqueeProgressBarControl1);
			this.Controls.Add(this.pictureBox1);
			this.Name = "CWVSplash";
			this.Text = "Form1";
			((System.ComponentModel.ISupportInitialize)(this.marqueeProgressBarControl1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
