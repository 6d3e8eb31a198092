using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls;

namespace VELVETRO.CYVAVIO.UI
{
    /// <summary>
    /// Moves numbers between the model and the text boxes of the forms, and sets the unit labels.
    /// </summary>
    public static class FormHelpers
    {
        /// <summary>
        /// Shows the value in the box, in the current culture.
        /// </summary>
        public static void SetTextBox(this Control tb, double value)
        {
            tb.Text = value.ToString();
        }

        /// <summary>
        /// Reads the box as a number in the current culture; text that is no number gives 0.
        /// </summary>
        public static double FromTextBox(this Control tb)
        {
            double value;
            return double.TryParse(tb.Text, out value) ? value : 0;
        }

        /// <summary>
        /// Reads the box as a whole number, rounding a decimal entry.
        /// </summary>
        public static int intFromTextBox(this Control tb)
        {
            return (int)Math.Round(FromTextBox(tb));
        }

        /// <summary>
        /// Puts every unit label on the control, at any depth, into the given unit system.
        /// </summary>
        public static void SetUnitLabelsToScheme(this Control parent, UnitSystem units)
        {
            foreach (Control c in parent.Controls)
            {
                UnitLabel ul = c as UnitLabel;
                if (ul != null)
                {
                    ul.UnitScheme = units;
                }
                SetUnitLabelsToScheme(c, units);
            }
        }

        /// <summary>
        /// Lets the user type, add and delete rows and select several at once.
        /// </summary>
        public static void SetupEditableGrid(this GridView gv)
        {
            gv.OptionsBehavior.Editable = true;
            gv.OptionsBehavior.ReadOnly = false;
            gv.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
            gv.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
            gv.OptionsSelection.MultiSelect = true;
            gv.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
        }
    }
}
