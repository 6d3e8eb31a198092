/*
 * Edits the axial misalignment inputs for vessel girth welds under BS7910 or one of two DNV
 * editions. The constructor builds the controls, creates the view model over Data and maps
 * parameter names to their text edits. SetDataOnScreen copies Data into the controls and
 * GetDataFromScreen reads it back. Choosing a code radio button updates the DNV flags at once and
 * switches which inputs and notes are visible. PrintCells emits rows that match the inputs the
 * selected code uses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VELVETRO.CYVAVIO.UI.DataClasses;
using VELVETRO.CYVAVIO.ViewModel.Misalignment;

using static VELVETRO.CYVAVIO.UI.DataClasses.PrintableHelper;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    public partial class ViewVesselsGirthWelds : BaseMisalignmentPanel, IPrintablePanel
    {
        public ViewVesselsGirthWelds()
        {
            // Must run first, because the following lines use pictureBox1, tlpEntry and gbxNotes,
            // which it creates.
            InitializeComponent();
            SetPictureBoxImage(this.pictureBox1, UI.Properties.Resources.Miaslignment_Vessel_GirthWelds, this.tlpEntry);
            this.gbxNotes.Padding = new Padding(3, 3, 10, 15);
            this.ViewModel = new VMMisalignmentVesselsGirth(this.Data);

            this.InitParameterXRef();
        }

        private void InitParameterXRef()
        {
            // This array and the one below are paired by index, so a new parameter needs an entry
            // at the same position in both.
            Control[] controls = new Control[]
            {
                txte, txtB1, txtB2, txtD, txtL, txtPoissonsRatio
            };

            string[] parameters = new string[]
            {
                "e", "B1", "B2", "D", "L", "PoissonsRatio"
            };

            ParameterXRef = new Dictionary<string, Control>();

            // Dictionary.Add throws if the same name appears twice in the list.
            for (int ii=0; ii<parameters.Length; ii++)
            {
                ParameterXRef.Add(parameters[ii], controls[ii]);
            }
        }

        internal override void SetDataOnScreen()
        {
            // Setting Checked can raise CalculationCode_CheckChanged, which resets both DNV flags
            // to match whichever button ends up checked.
            rbDNV.Checked = Data.DNV;
            rbDNV2012.Checked = Data.DNV2012;
            rbBS7910.Checked = !Data.DNV && !Data.DNV2012;
            FormHelpers.SetTextBox(this.txte, this.Data.e);
            FormHelpers.SetTextBox(this.txtB1, this.Data.B1);
            FormHelpers.SetTextBox(this.txtB2, this.Data.B2);
            FormHelpers.SetTextBox(this.txtD, this.Data.D);
            FormHelpers.SetTextBox(this.txtL, this.Data.L);
            FormHelpers.SetTextBox(this.txtPoissonsRatio, this.Data.PoissionsRatio);
            FormHelpers.SetTextBox(this.txtStressRatio, this.Data.Result);

            // Called directly because the handler does not run when a button's Checked value is
            // unchanged, which would leave the visibility stale.
            SetCodeSpecificLayout();
        }

        internal override void GetDataFromScreen()
        {
            // BS7910 has no flag of its own; it is implied when both DNV flags are false. The
            // result is not read back, since txtStressRatio is disabled.
            Data.DNV = rbDNV.Checked;
            Data.DNV2012 = rbDNV2012.Checked;
            Data.e = FormHelpers.FromTextBox(this.txte);
            Data.B1 = FormHelpers.FromTextBox(this.txtB1);
            Data.B2 = FormHelpers.FromTextBox(this.txtB2);
            Data.D = FormHelpers.FromTextBox(this.txtD);
            Data.L = FormHelpers.FromTextBox(this.txtL);
            Data.PoissionsRatio = FormHelpers.FromTextBox(this.txtPoissonsRatio);
        }

        /// <summary>
        /// Shared by all three code buttons. It also fires for the button being unchecked, so only
        /// the newly checked one changes the flags; switching DNV to BS7910 ignores rbDNV's event
        /// and then clears both flags for rbBS7910.
        /// </summary>
        private void CalculationCode_CheckChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            if (rb == null)
                return;
            if (!rb.Checked)
                return;
            
            this.Data.DNV = false;
            this.Data.DNV2012 = false;
            if (rb == this.rbDNV)
                this.Data.DNV = true;
            else if (rb == this.rbDNV2012)
                this.Data.DNV2012 = true;
            this.SetCodeSpecificLayout();
        }

        /// <summary>
        /// Either DNV edition shows D, L and the DNV note; BS7910 shows Poisson's ratio and its
        /// note instead, while e, B1 and B2 stay visible for all codes.
        /// </summary>
        private void SetCodeSpecificLayout()
        {
            this.SuspendLayout();

            Control[] controls = new Control[] { txtL, txtD, lblD, lblL, ulL, ulD, this.lblDNV };
            Control[] bs7910 = new Control[] { txtPoissonsRatio, this.lblPoissonsRatio, lbl7910 };

            foreach (Control control in controls)
                control.Visible = this.Data.DNV | this.Data.DNV2012;

            foreach (Control control in bs7910)
                control.Visible = !(this.Data.DNV | this.Data.DNV2012);

            this.ResumeLayout();
        }



        #region IPrintablePanel Members

        /// <summary>
        /// Rows: 0 title, 1 code name, 2 e and B1. For DNV, row 3 is B2 and D and row 4 is L and
        /// the result; for BS7910, row 3 is B2 and Poisson's ratio and row 4 is the result alone.
        /// </summary>
        public PrintableCell[] PrintCells()
        {
            List<PrintableCell> cells = new List<PrintableCell>();
            int currentRow = 0;



            cells.Add(new PrintableCell(currentRow++, 0, "Misalignment", this.lblTitle.Text, 1f, Renderer.Heading1));
            if(this.Data.DNV)
                cells.Add(new PrintableCell(currentRow++, 0,"Misalignment", this.rbDNV.Text, Renderer.String));
            else if (this.Data.DNV2012)
                cells.Add(new PrintableCell(currentRow++, 0, "Misalignment", this.rbDNV2012.Text, Renderer.String));
            else
                cells.Add(new PrintableCell(currentRow++, 0, "Misalignment", this.rbBS7910.Text, Renderer.String));
                cells.AddRange(AddHexlet(currentRow++, "Misalignment",
                this.lble.Text, this.Data.e, this.ule.Text,
                this.lblB1.Text, this.Data.B1, this.ulB1.Text));
            if (this.Data.DNV||this.Data.DNV2012)
            {
                cells.AddRange(AddHexlet(currentRow++, "Misalignment",
                    this.lblB2.Text, this.Data.B2, this.ulB2.Text,
                    this.lblD.Text, this.Data.D, this.ulD.Text));
                cells.AddRange(AddHexlet(currentRow++, "Misalignment",
                    this.lblL.Text, this.Data.L, this.ulL.Text,
                    this.lblResult.Text, this.Data.Result, string.Empty));
            }
            else
            {
                cells.AddRange(AddHexlet(currentRow++, "Misalignment",
                    this.lblB2.Text, this.Data.B2, this.ulB2.Text,
                    this.lblPoissonsRatio.Text, this.Data.PoissionsRatio, string.Empty));
                cells.AddRange(AddCouplet(currentRow++, "Misalignment",
                    this.lblResult.Text, this.Data.Result, 0.2f));
            }

            return cells.ToArray();
        }

        #endregion

    }
}
