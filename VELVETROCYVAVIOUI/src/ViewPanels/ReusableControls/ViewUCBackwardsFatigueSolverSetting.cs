/*
 * Edits a BackwardsFatigueSolverSettings object through three text boxes and writes it into a
 * printable report. SetData copies the object's minimum and maximum a/c ratios and step count into
 * the boxes, and GetData parses the boxes back into the same object. Print reads the object, not
 * the boxes, so edits are printed only after GetData.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.UI.DataClasses;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls
{
    public partial class ViewUCBackwardsFatigueSolverSetting : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private Fields
        BackwardsFatigueSolverSettings _parameters;
        #endregion

        #region Constructors
        public ViewUCBackwardsFatigueSolverSetting(BackwardsFatigueSolverSettings bfs)
        {
            _parameters = bfs;
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        public void SetData()
        {
            this.SuspendLayout();
            FormHelpers.SetTextBox(this.txtMinimumAspectRatio, _parameters.Minimum_aoverc_Ratio);
            FormHelpers.SetTextBox(this.txtMaximumAspectRatio, _parameters.Maximum_aoverc_Ratio);
            // The step count is cast to Double so it uses the same setter as the ratios. GetData
            // reads it back as an integer with intFromTextBox.
            FormHelpers.SetTextBox(this.txtNumberOfSteps, (Double)_parameters.NumberOfSteps);
            this.ResumeLayout();
        }

        public void GetData()
        {
            this._parameters.Minimum_aoverc_Ratio = FormHelpers.FromTextBox(this.txtMinimumAspectRatio);
            this._parameters.Maximum_aoverc_Ratio = FormHelpers.FromTextBox(this.txtMaximumAspectRatio);
            this._parameters.NumberOfSteps = FormHelpers.intFromTextBox(this.txtNumberOfSteps);
        }

        public void Print(List<PrintableCell> cells, ref int row)
        {
            // A hidden control adds no rows and leaves row unchanged.
            if (!Visible)
                return;

            // Each added row moves the caller's row on by one through ref. A visible control adds
            // four rows: this heading and three triplets.
            cells.Add(new PrintableCell(row++, 0, "Flaw details", this.lblBackwardsFatigueSettings.Text, 1.0f, Renderer.Heading2));

            //We add a third column in case there are units for the measement.
            cells.AddRange(PrintableHelper.AddTriplet(row++, "Backwards Fatigue Settings", this.lblMinRatio.Text, _parameters.Minimum_aoverc_Ratio, String.Empty));
            cells.AddRange(PrintableHelper.AddTriplet(row++, "Backwards Fatigue Settings", this.lblMaxRatio.Text, _parameters.Maximum_aoverc_Ratio, String.Empty));
            cells.AddRange(PrintableHelper.AddTriplet(row++, "Backwards Fatigue Settings", this.lblNumberOfSteps.Text, _parameters.NumberOfSteps , String.Empty));
        }
        #endregion
    }
}
