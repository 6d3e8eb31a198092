using System;
using DevExpress.XtraEditors.Controls;
using DialogResult = System.Windows.Forms.DialogResult;
using XtraForm = DevExpress.XtraEditors.XtraForm;
using FormStartPosition = System.Windows.Forms.FormStartPosition;
using SelectionMode = System.Windows.Forms.SelectionMode;
using Size = System.Drawing.Size;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;
using VELVETRO.CYVAVIO.UI.DataClasses;
using Math = System.Math;
using CheckState = System.Windows.Forms.CheckState;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls
{
    /// <summary>
    /// Description of frmPrintOptions.
    /// </summary>
    public partial class frmPrintOptions : XtraForm
    {
        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is commit data.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is commit data; otherwise, <c>false</c>.
        /// </value>
        public Boolean CommitData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the option.
        /// </summary>
        /// <value>
        /// The option.
        /// </value>
        public ReportOption option
        {
            get;
            set;
        }
        #endregion


        #region Underlying form events

        /// <summary>
        /// Initializes a new instance of the <see cref="frmPrintOptions"/> class.
        /// </summary>
        public frmPrintOptions()
        {
            InitializeComponent();
            Icon = Resources.CW5ProgramIcon;
            // Cancel and Reset write this value back to AssessmentCase.ReportOptions. Ok and Save
            // as Default replace it with the value after the screen choices are applied.
            option = AssessmentCase.ReportOptions;
        }


        /// <summary>
        /// Handles the Load event of the frmPrintOptions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void frmPrintOptions_Load(object sender, EventArgs e)
        {
            // The designer adds one item whose value is null. Clearing it leaves only items whose
            // Value is a ReportOption, which the casts in the helper methods require.
            cbxlReportItems.Items.Clear();
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.StressStrainPoints, "Stress strain data points", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.UserDefinedFAD, "User defined FAD data points", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.UserDefinedMkTable, "User defined MK data points", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.CyclicStressSpectra, "Cyclic stress data points", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.ParisLawPoints, "Paris growth law data points", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.FADPlot, "FAD Graph", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.CrackGrowthPlot, "Crack Growth Graph", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.FatigueKIPlot, "Fatigue KI Graph", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.CrackGrowthVsKPlot, "Crack Growth (Log10(da/dN) vs Log10(ΔKIa)) Graph", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.RCurvePlot, "R Curve Graph", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.ProbabilisticDistributionPlots, "Sample probabilistic distributions", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.StressStrainCurvePlot, "Stress Strain Curve Graph", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.WeightFunction, "Weight function", CheckState.Unchecked));
            cbxlReportItems.Items.Add(
                new CheckedListBoxItem(ReportOption.IncludeOmmision, "Include text to indicate the section is intentionally blank", CheckState.Unchecked));
            // Must run after the items are added. The Unchecked states above are only
            // placeholders.
            SetItemValuesOnScreen();

            // Sizes the buttons to their captions once the form exists to supply a Graphics.
            btnCancel.Size = btnCancel.CalcBestFit(btnCancel.CreateGraphics());
            btnOk.Size = btnOk.CalcBestFit(btnOk.CreateGraphics());
            btnReset.Size = btnReset.CalcBestFit(btnReset.CreateGraphics());
            btnSaveDefault.Size = btnSaveDefault.CalcBestFit(btnSaveDefault.CreateGraphics());
            cbxlReportItems.Size = cbxlReportItems.CalcBestSize();
            Refresh();
        }

        #endregion


        #region Form Helper functions

        /// <summary>
        /// Sets the item values on screen.
        /// </summary>
        private void SetItemValuesOnScreen()
        {
            //Populate the left hand side to exclude items.
            foreach (CheckedListBoxItem item in cbxlReportItems.Items)
            {
                // Checked means the section is left out of the report, matching the "Items to
                // exclude" caption.
                if (PrintableHelper.IsSectionDisabled((ReportOption) item.Value))
                {
                    item.CheckState = CheckState.Checked;
                }
                else
                {
                    item.CheckState = CheckState.Unchecked;
                }
            }
        }


        /// <summary>
        /// Gets the item values from screen.
        /// </summary>
        private void GetItemValuesFromScreen()
        {
            // Applies each choice to PrintableHelper at once, not only when Ok is pressed. Cancel
            // and Reset undo this by writing option back.
            foreach (CheckedListBoxItem item in cbxlReportItems.Items)
            {
                // Only Checked excludes a section; any other state, Indeterminate included,
                // includes it.
                if (item.CheckState == CheckState.Checked)
                {
                    PrintableHelper.ExcludeSection((ReportOption) item.Value);
                }
                else
                {
                    PrintableHelper.IncludeSection((ReportOption) item.Value);
                }
            }
        }


        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            GetItemValuesFromScreen();
            DialogResult = DialogResult.OK;
            // Re-read after applying, so option holds the state the user accepted.
            option = AssessmentCase.ReportOptions;
            Close();
        }


        /// <summary>
        /// Handles the TextChanged event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnOk_TextChanged(object sender, EventArgs e)
        {
            // Shared by all four buttons, so sender is always a SimpleButton. Width only grows,
            // while height follows the best fit: a best size of 80x23 on a 100x50 button gives
            // 100x23.
            var button = (DevExpress.XtraEditors.SimpleButton) sender;
            var size = button.CalcBestSize();
            size.Width = Math.Max(size.Width, button.Width);
            button.Size = size;
        }


        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            AssessmentCase.ReportOptions = option;
            DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// Handles the Click event of the btnReset control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            SuspendLayout();
            // Restores the options held in option, then redraws the checks from PrintableHelper.
            AssessmentCase.ReportOptions = option;
            SetItemValuesOnScreen();
            ResumeLayout();
        }


        /// <summary>
        /// Handles the Click event of the btnSaveDefault control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnSaveDefault_Click(object sender, EventArgs e)
        {
            GetItemValuesFromScreen();
            // option is refreshed after saving, so a later Cancel or Reset returns to the saved
            // choices rather than to those at opening.
            PrintableHelper.PersistReportOptions();
            option = AssessmentCase.ReportOptions;
        }
        #endregion
    }
}
