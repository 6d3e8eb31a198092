/*
 * Lays out a misalignment case panel from a list of inputs that a derived constructor adds one by
 * one, each with a getter and a setter on MisalignmentData. The same list drives the panel's other
 * jobs: SetDataOnScreen fills the boxes from Data, GetDataFromScreen writes them back, and
 * PrintCells turns them into report rows in screen order. The pinned-ends check box is optional,
 * and every use of it is skipped while it is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.DataClasses;
using VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// A misalignment case panel laid out from its list of inputs: title, two inputs a row with
    /// their units, the diagram and the computed stress ratio. Each input is registered in
    /// ParameterXRef under its MisalignmentData name.
    /// </summary>
    public class InputMisalignmentPanel : BaseMisalignmentPanel, IPrintablePanel
    {
        /// <summary>
        /// One entry row: its three cells on screen plus the accessors that bind its box to a
        /// MisalignmentData field.
        /// </summary>
        private class Input
        {
            public Label Label;
            public TextEdit Text;
            public UnitLabel Unit;
            public Func<MisalignmentData, double> Get;
            public Action<MisalignmentData, double> Set;
        }

        private readonly List<Input> _inputs = new List<Input>();
        private readonly Label lblTitle = new Label { AutoSize = true, Dock = DockStyle.Fill, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        /// <summary>
        /// Six columns hold two inputs a row, each input taking a label, a box and a unit.
        /// </summary>
        private readonly TableLayoutPanel tlpEntry = new TableLayoutPanel { AutoSize = true, ColumnCount = 6, Dock = DockStyle.Fill };
        private readonly PictureBox pictureBox1 = new PictureBox { Size = new Size(208, 147), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label lblResult = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = "Current stress ratio" };
        /// <summary>
        /// Disabled because the ratio is an output: it is filled from Data.Result and never read
        /// back.
        /// </summary>
        private readonly TextEdit txtStressRatio = new TextEdit { Enabled = false };
        private CheckBox cbxPinnedEnds;

        protected InputMisalignmentPanel(string title, Bitmap diagram)
        {
            lblTitle.Text = title;
            var tlpResult = new TableLayoutPanel { AutoSize = true, ColumnCount = 3, Dock = DockStyle.Fill };
            tlpResult.Controls.Add(pictureBox1, 0, 0);
            tlpResult.SetColumnSpan(pictureBox1, 3);
            tlpResult.Controls.Add(lblResult, 0, 1);
            tlpResult.Controls.Add(txtStressRatio, 1, 1);
            tlpResult.Controls.Add(new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = "Pb'/Pm" }, 2, 1);
            var layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Dock = DockStyle.Fill };
            // The title spans both columns; below it the entries sit on the left and the diagram
            // with the ratio on the right.
            layout.Controls.Add(lblTitle, 0, 0);
            layout.SetColumnSpan(lblTitle, 2);
            layout.Controls.Add(tlpEntry, 0, 1);
            layout.Controls.Add(tlpResult, 1, 1);
            Controls.Add(layout);
            AutoSize = true;
            SetPictureBoxImage(pictureBox1, diagram, tlpEntry);
        }

        /// <summary>
        /// Adds an input box for one value of the case; its position follows the order of calls.
        /// </summary>
        protected void AddInput(string parameter, string label, UnitType units, Func<MisalignmentData, double> get, Action<MisalignmentData, double> set)
        {
            var input = new Input
            {
                Label = new Label { AutoSize = true, Anchor = AnchorStyles.Left, Text = label },
                Text = new TextEdit { Name = "txt" + parameter, Dock = DockStyle.Fill },
                Unit = new UnitLabel { AutoSize = true, Anchor = AnchorStyles.Left, Units = units },
                Get = get,
                Set = set
            };
            // Even-numbered inputs go to the left half and odd ones to the right. For the three
            // inputs of ViewCruciformRoot: e lands at column 0 row 0, B at column 3 row 0, and h
            // at column 0 row 1.
            int col = _inputs.Count % 2 * 3, row = _inputs.Count / 2;
            tlpEntry.Controls.Add(input.Label, col, row);
            tlpEntry.Controls.Add(input.Text, col + 1, row);
            tlpEntry.Controls.Add(input.Unit, col + 2, row);
            _inputs.Add(input);
            // The box is registered under the parameter name, and its Name is "txt" followed by
            // that name.
            ParameterXRef.Add(parameter, input.Text);
        }

        /// <summary>
        /// Adds the choice between pinned and fixed ends, below the inputs.
        /// </summary>
        protected void AddPinnedEnds()
        {
            cbxPinnedEnds = new CheckBox { AutoSize = true, Text = "Pinned ends" };
            // Goes on the first row below the last input: 3 inputs give row (3+1)/2 = 2, and 2
            // inputs give row 1. The row comes from the inputs added so far, so inputs added
            // afterwards are placed as if the check box were absent.
            tlpEntry.Controls.Add(cbxPinnedEnds, 0, (_inputs.Count + 1) / 2);
            // Spans the three columns of one input.
            tlpEntry.SetColumnSpan(cbxPinnedEnds, 3);
        }

        internal override void SetDataOnScreen()
        {
            foreach (Input input in _inputs)
            {
                // Values are written in the current culture, and GetDataFromScreen reads them back
                // the same way.
                FormHelpers.SetTextBox(input.Text, input.Get(Data));
            }
            if (cbxPinnedEnds != null)
            {
                cbxPinnedEnds.Checked = Data.PinnedEnds;
            }
            FormHelpers.SetTextBox(txtStressRatio, Data.Result);
        }

        internal override void GetDataFromScreen()
        {
            foreach (Input input in _inputs)
            {
                // Text that is not a number is stored as 0, with no warning.
                input.Set(Data, FormHelpers.FromTextBox(input.Text));
            }
            if (cbxPinnedEnds != null)
            {
                Data.PinnedEnds = cbxPinnedEnds.Checked;
            }
        }

        public PrintableCell[] PrintCells()
        {
            List<PrintableCell> ret = new List<PrintableCell>();
            int row = 0;
            ret.Add(new PrintableCell(row++, 0, "Misalignment", lblTitle.Text, 1.0F, Renderer.Heading1));
            // Pairs the inputs as the screen does, and an odd last input gets a row of its own.
            // With three inputs, row 1 holds e and B and row 2 holds h.
            for (int i = 0; i < _inputs.Count; i += 2)
            {
                Input a = _inputs[i];
                if (i + 1 < _inputs.Count)
                {
                    Input b = _inputs[i + 1];
                    // Values come from Data, not from the boxes, so text not yet taken in by
                    // GetDataFromScreen is not printed; the unit text is whatever the label shows
                    // in its current unit scheme.
                    ret.AddRange(PrintableHelper.AddHexlet(row++, "Misalignment", a.Label.Text, a.Get(Data), a.Unit.Text, b.Label.Text, b.Get(Data), b.Unit.Text));
                }
                else
                {
                    ret.AddRange(PrintableHelper.AddTriplet(row++, "Misalignment", a.Label.Text, a.Get(Data), a.Unit.Text));
                }
            }
            if (cbxPinnedEnds != null)
            {
                ret.AddRange(PrintableHelper.AddCouplet(row++, "Misalignment", cbxPinnedEnds.Text, Data.PinnedEnds ? "Yes" : "No"));
            }
            ret.AddRange(PrintableHelper.AddCouplet(row++, "Misalignment", lblResult.Text, Data.Result, 0.2f));
            return ret.ToArray();
        }
    }
}
