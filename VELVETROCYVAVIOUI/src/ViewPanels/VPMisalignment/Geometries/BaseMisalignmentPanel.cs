using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;
using VELVETRO.CYVAVIO.ViewModel.Misalignment;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries {
	public partial class BaseMisalignmentPanel : DevExpress.XtraEditors.XtraUserControl, IViewMisalignmentPanel {
		/// <summary>
		/// Base for the misalignment screen panels. Derived panels fill in SetDataOnScreen and
		/// GetDataFromScreen, register their input controls in ParameterXRef, and assign ViewModel.
		/// </summary>
		public BaseMisalignmentPanel() : base()
		{
			InitializeComponent();
		}

		#region Private Methods
		#region Protected Virtual
		/// <summary>
		/// This method sets the panel data from the base data during the FocusPanel routine.
		/// </summary>
		internal virtual void SetDataOnScreen() {
		}

		/// <summary>
		/// This method gets the panel data from the panel and sets the base data in the LeavePanel routine.
		/// </summary>
		internal virtual void GetDataFromScreen() {
		}

		/// <summary>
		/// This method shows a list of errors as returned by the ViewModel.CheckParameters() method.
		/// </summary>
		/// <param name="err"></param>
		internal virtual void ShowErrorsOnForm(ErrorList err) {
			foreach (ErrorMessage e in err) {
				// Every parameter named in the error list must be registered in ParameterXRef, or
				// the dictionary indexer throws.
				errorProvider1.SetError(ParameterXRef[e.Parameter], e.ErrorStr);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Stores the reference to the remote ViewModel that handles combining data.
		/// </summary>
		internal IVMMisalignment ViewModel { get; set; }
		/// <summary>
		/// Stores the default size of the panel whenever Zoom is clicked.
		/// </summary>
		internal Size BasicPanelSize { get; set; }
		#endregion
		#endregion

		#region Public Overridable Methods
		/// <summary>
		/// This member maps a parameter name from the ViewModel to the actually control that the
		/// value is input on.  It makes the ShowErrorsOnForm method overryde-able but does not 
		/// reuquire any change in non-Low-level panes.
		/// </summary>
		public Dictionary<string, Control> ParameterXRef {
			get {
				// Created on first read, so the getter never returns null, even after null is
				// assigned.
				if (parameterXRef == null) {
					parameterXRef = new Dictionary<string, Control>();
				}
				return parameterXRef;
			}
			set {
				parameterXRef = value; 
			}
		} Dictionary<string, Control> parameterXRef;

		/// <summary>
		/// !!Virtual.  It is done this way (sizer function) to allow overriding.
		/// </summary>
		/// <param name="_mdata">The data to display on the form.</param>
		public virtual void FocusPanel(MisalignmentData _mdata, UnitSystem units) {
			// Data must be set before SetDataOnScreen, which reads it. The Data setter also passes
			// it to the ViewModel.
			Data = _mdata;
			FormHelpers.SetUnitLabelsToScheme(this, units);

			BorderStyle = BorderStyle.FixedSingle;
			SetDataOnScreen();
		}

		/// <summary>
		/// !!Virtual.  Refreshes the panel.  It is done this way in order to allow derived
		/// panels to override it.
		/// </summary>
		public virtual void UpdatePanel() {
			SetDataOnScreen();
		}

		/// <summary>
		/// !!Virtual.  Called when leaving the panel to save the data and show error messages
		/// </summary>
		/// <param name="_mdata">The data being returned.</param>
		/// <returns>False if the parameters on the form have errors, otherwise true.</returns>
		public virtual bool LeavePanel(MisalignmentData _mdata) {
			// If the form is replaced with a basic panel, there is no data to return
			if (_data == null)
				return true;

			// The screen values are copied into the data first, so the ViewModel checks what was
			// just typed.
			GetDataFromScreen();

			// Marks from an earlier leave are removed, even when validation is skipped below.
			errorProvider1.Clear();
			// Disabled data is never validated, so leaving always succeeds.
			if (ViewModel == null || !_data.Enabled)
				return true;

			ErrorList l = ViewModel.CheckParameters();
			// A null or empty list means no errors.
			if (l == null || l.Count == 0)
				return true;

			ShowErrorsOnForm(l);
			return false;
		}

		/// <summary>
		/// Sets the panel data and passes it on to the ViewModel.  Setting the same
		/// data again does nothing.
		/// </summary>
		public MisalignmentData Data {
			get { return _data; }
			set {
				// This is a reference comparison. Passing the same instance neither re-sends it to
				// the ViewModel nor refreshes anything.
				if (_data == value)
					return;
				_data = value;

				if (ViewModel != null)
					ViewModel.Data = _data;
			}
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// This method handles setting the photo size as the image is switched to and from the
		/// zoomed image.  It hides or shows the table layout panel and resizes the panel and
		/// the picture box.
		/// </summary>
		/// <param name="tlp"></param>
		/// <param name="pbx"></param>
		internal void ZoomPictureBox(TableLayoutPanel tlp, PictureBox pbx) {
			SuspendLayout();
			// The size is remembered only while unzoomed, before the entry table is hidden, so
			// unzooming can restore it.
			if (tlp.Visible) {
				this.BasicPanelSize = this.Size;
			}

			tlp.Visible = !tlp.Visible;

			if (tlp.Visible) {
				// Matches the picture box size set in the ViewCruciformAngular designer.
				pbx.Size = new Size(208, 147);
				this.Size = BasicPanelSize;
			} else {
				// When zoomed, the panel and box take the image's pixel size, so pbx.Image must
				// not be null.
				this.Size = pbx.Image.Size;
				pbx.Size = pbx.Image.Size;
			}

			ResumeLayout();
		}

		/// <summary>
		/// Sets the bitmap on the PictureBox and hooks up the mouse click that zooms the
		/// image or opens it in a separate window.
		/// </summary>
		/// <param name="pbx">The picture box</param>
		/// <param name="bmp">The bitmap</param>
		/// <param name="tlp">The entry table layout panel hidden while zoomed</param>
		internal void SetPictureBoxImage(PictureBox pbx, Bitmap bmp, TableLayoutPanel tlp) {
			this._pbx = pbx;
			this._tlpEntry = tlp;
			pbx.Image = bmp;
			// Call this once per picture box, because each call adds another click handler.
			pbx.MouseClick += new MouseEventHandler(pbx_MouseClick);
			this.toolTip1.SetToolTip(pbx, "Left click to Zoom/Unzoom, Right click to open image in new window");
		}

		void pbx_MouseClick(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				ZoomPictureBox(_tlpEntry, _pbx);
			} else if (e.Button == MouseButtons.Right) {
				ShowPictureSeparately();
			}
		}

		private void ShowPictureSeparately() {
			// One window is shared by all panels. A new one is made only when none exists or the
			// last was closed.
			if (imageForm == null || imageForm.IsDisposed)
				imageForm = new ZoomedImageForm(_pbx);

			imageForm.SuspendLayout();
			// The image is replaced each time, so the window shows the image from the panel last
			// right-clicked.
			imageForm.SetImage(_pbx.Image);
			if (!imageForm.Visible) {
				imageForm.Show();
			}
			imageForm.ResumeLayout();
			imageForm.BringToFront();
		}
		#endregion

		#region Private Properties
		/// <summary>
		/// This is the base object reference to the data for the panel.  Note that it is
		/// NOT set on the panel creation (ctor) and is only set in the FocusPanel routine.
		/// Until the Focus routine sets in, the _data could be null, so always check _data
		/// instead of this.Data.
		/// </summary>
		MisalignmentData _data;
		TableLayoutPanel _tlpEntry;
		PictureBox _pbx;
		#endregion

		#region Static Members
		/// <summary>
		/// Static, so the zoom window is shared across every panel instance.
		/// </summary>
		static ZoomedImageForm imageForm = null;
		#endregion
	}
}
