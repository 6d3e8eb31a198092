/*
 * Panel for entering the inputs for angular misalignment of a cruciform joint (alpha, B, l1, l2,
 * Kappa) and showing the computed stress ratio. The constructor loads the picture, creates the
 * ViewModel and builds the map from parameter name to text box that the base class uses to place
 * validation errors. The base FocusPanel stores the data and then calls SetDataOnScreen, while
 * LeavePanel calls GetDataFromScreen before the ViewModel checks the parameters. PrintCells lays
 * out the same values as printable rows.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;
using VELVETRO.CYVAVIO.UI.DataClasses;
using VELVETRO.CYVAVIO.ViewModel.Misalignment;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries {
	public partial class ViewCruciformAngular : BaseMisalignmentPanel, IPrintablePanel  {
		public ViewCruciformAngular()
			: base() {
			InitializeComponent();

			SetPictureBoxImage(pictureBox1, Resources.Misalignment_Cruciform_Angular, tlpEntry);
			gbxNotes.Padding = new Padding(3, 3, 10, 15);

			// Data is still null at this point; the Data setter passes the real object to this
			// ViewModel once FocusPanel assigns it.
			ViewModel = new VMMisalignmentCruciformAngular(Data);

			InitParameterXRef();
		}

		private void InitParameterXRef() {
			// The two arrays are paired by index. Each name must match a parameter name the
			// ViewModel reports, or the dictionary lookup in ShowErrorsOnForm throws
			// KeyNotFoundException.
			Control[] cont = new Control[] { txtalpha, txtB, txtl1, txtl2, txtKappa };
			string[] parms = new string[] { "alpha", "B", "l1", "l2", "Kappa" };
			ParameterXRef = new Dictionary<string, Control>();
			for (int i = 0; i < parms.Length; i++) {
				ParameterXRef.Add(parms[i], cont[i]);
			}
		}

		internal override void SetDataOnScreen() {
			FormHelpers.SetTextBox(txtalpha, Data.alpha);
			FormHelpers.SetTextBox(txtB, Data.B);
			FormHelpers.SetTextBox(txtl1, Data.l1);
			FormHelpers.SetTextBox(txtl2, Data.l2);
			FormHelpers.SetTextBox(txtKappa, Data.Kappa);
			FormHelpers.SetTextBox(txtStressRatio, Data.Result);
		}

		/// <summary>
		/// Result is not read back because txtStressRatio is disabled and only displays the
		/// computed value.
		/// </summary>
		internal override void GetDataFromScreen() {
			Data.alpha = FormHelpers.FromTextBox(txtalpha);
			Data.B = FormHelpers.FromTextBox(txtB);
			Data.l1 = FormHelpers.FromTextBox(txtl1);
			Data.l2 = FormHelpers.FromTextBox(txtl2);
			Data.Kappa = FormHelpers.FromTextBox(txtKappa);
		}

		/// <summary>
		/// Row 0 is the heading. Each hexlet row after it holds two label/value/unit groups: alpha
		/// and B, then l1 and l2, then Kappa and the result, where the last two have no unit text.
		/// </summary>
		public PrintableCell[] PrintCells() {
			List<PrintableCell> ret = new List<PrintableCell>();
			int row = 0;

			ret.Add(new PrintableCell(row++, 0, "Misalignment", this.lblTitle.Text, 1.0F,  Renderer.Heading1));
			ret.AddRange(PrintableHelper.AddHexlet(row++, "Misalignment", lblalpha.Text,  Data.alpha, ulalpha.Text, lblB.Text, Data.B, ulB.Text));	
			ret.AddRange(PrintableHelper.AddHexlet(row++, "Misalignment", lbll1.Text, Data.l1, ull1.Text,  lbll2.Text, Data.l2, ull2.Text ));		
			ret.AddRange(PrintableHelper.AddHexlet(row++, "Misalignment", lblKappa.Text, Data.Kappa, string.Empty, lblResult.Text, Data.Result, string.Empty));	

			return ret.ToArray();		
		}
	}
}
