/*
 * Lets the user enter lab stress-strain points and material values, runs a reducer calculation,
 * plots the lab and reduced points, and saves the inputs to the current assessment case. The
 * constructor reads the saved data from the case's ToolkitData dictionary as XML, creating a
 * default entry first if none exists. On Load the controls are filled from that data, validated,
 * and then calculated and plotted. Every validation copies the screen values back into _tkData
 * through GetDataFromScreen. Every close path runs the FormClosing handler, which writes _tkData
 * back to the case as XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Common.Logging;
using DevExpress.XtraGrid.Views.Grid;
using NationalInstruments.UI;
using VELVETRO.CYVAVIO.Calculations.Toolkit;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.Toolkits
{
    public partial class TKStressStrainReducer : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared logger; used for the startup message and for exceptions caught while pasting.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("TKStressStrainReducer");

        /// <summary>
        ///     The Stress Strain Reducer toolkit object.
        /// </summary>
        public StressStrainReducer Ssr
        {
            get { return _ssr; }
        }

        /// <summary>
        ///     The data for the Stress Strain Reducer toolkit.
        /// </summary>
        public StressStrainReducerData TkData
        {
            get { return _tkData; }
        }

        /// <summary>
        ///     The identifier used so that it can be identified when put into the ToolkitData dictionary stored in the Assessment Case.
        /// </summary>
        public const string XMLIdentifier = "StressStrainReducer";

        /// <summary>
        ///     The Stress Strain reducer toolkit object
        /// </summary>
        private readonly StressStrainReducer _ssr;

        /// <summary>
        ///     The data
        /// </summary>
        private StressStrainReducerData _tkData;

        /// <summary>
        /// The grid's data source. Pasting, deleting and SetScreenData all change this list, and
        /// GetDataFromScreen copies its contents into the lab data. PopulateData replaces it with a
        /// new list, so anything that holds the old instance goes stale.
        /// </summary>
        private BindingList<StressStrainPoint> _stressStrainInput;

        /// <summary>
        ///     The controls to be validated.
        /// </summary>
        private readonly Control[] _toValidate;

        /// <summary>
        /// Holds the ToolkitData dictionary where this form's data is stored under XMLIdentifier.
        /// It is read in ReadXml and written in WriteXml.
        /// </summary>
        private readonly AssessmentCase _currentCase;

        private readonly UnitSystem _scheme;

        /// <summary>
        /// Initializes a new instance of the Stress Strain Reducer form.
        /// </summary>
        /// <param name="bdm">The current case.</param>
        /// <param name="matprops">The current case's material properties.</param>
        public TKStressStrainReducer(BasicDataModel bdm, MaterialProperties matprops)
            : this(bdm)
        {
            // Material values are applied only when the saved Young's modulus is zero, which is
            // the case for a freshly created default entry. A saved nonzero modulus is kept, and a
            // null matprops leaves the saved data untouched.
            if (_tkData.YoungsModulus == 0 && matprops != null)
            {
                InitialiseDataFromUnderlyingModel(matprops);
            }
        }

        /// <summary>
        /// Initializes a new instance of the Stress Strain Reducer form.
        /// </summary>
        /// <param name="bdm">The current case.</param>
        public TKStressStrainReducer(BasicDataModel bdm)
        {
            // This must be set before ReadXml, because ReadXml reads and may add to this case's
            // ToolkitData.
            _currentCase = bdm.CurrentAssessment;
            _scheme = _currentCase.UnitSystem;
            ReadXml();
            _currentCase = bdm.CurrentAssessment;

            log.Info("Stress strain reducer");

            // The reducer is built from the data that ReadXml just loaded, so ReadXml has to run
            // first.
            _ssr = new StressStrainReducer(TkData);
            _stressStrainInput = new BindingList<StressStrainPoint>();

            // The designer controls only exist after this call, so _toValidate and PopulateData
            // must come after it.
            InitializeComponent();
            Icon = Properties.Resources.CW5ProgramIcon;
            // ValidControls checks these controls in this order. The grid is included so that
            // errors on the lab data show against it.
            _toValidate = new Control[] { txtE, txtPoints, txtScalingYield, txtYield, gridStressStrain };

            PopulateData();
        }

        /// <summary>
        /// Rebinding to an empty list makes the grid generate columns from the point type. Captions
        /// and field names are then set by index, so the binding must produce at least two columns.
        /// </summary>
        private void PopulateData()
        {
            SuspendLayout();
            _stressStrainInput = new BindingList<StressStrainPoint>();
            gridViewStressStrain.Columns.Clear();
            gridStressStrain.DataSource = _stressStrainInput;
            gridViewStressStrain.Columns[0].Caption = "Strain %";
            gridViewStressStrain.Columns[0].FieldName = "Strain";
            gridViewStressStrain.Columns[1].Caption = "Stress MPa";
            gridViewStressStrain.Columns[1].FieldName = "Stress";
            gridViewStressStrain.BestFitColumns();
            ResumeLayout();
        }

        /// <summary>
        ///     Initialises the data from underlying model.
        /// </summary>
        /// <param name="material">The material.</param>
        private void InitialiseDataFromUnderlyingModel(MaterialProperties material)
        {
            // The point count defaults to 100 and the scaling yield to 0; only the modulus and
            // yield strength come from the material.
            _tkData.YoungsModulus = material.YoungsModulus;
            _tkData.YieldStrength = material.YieldStrength;
            _tkData.NumberOfPoints = 100;
            _tkData.ScalingYield = 0;
        }

        private void ReadXml()
        {
            _tkData = new StressStrainReducerData();
            var xmlString = string.Empty;
            // If the case has no entry yet, a default object is serialized and stored first, so
            // the read below always finds the key. In both cases _tkData ends up as the
            // deserialized copy, not the object created above.
            if (!_currentCase.ToolkitData.ContainsKey(XMLIdentifier))
            {
                XmlObjectSerializer<StressStrainReducerData>.WriteToXml(_tkData, ref xmlString);
                _currentCase.ToolkitData.Add(XMLIdentifier, xmlString);
            }
            _tkData = XmlObjectSerializer<StressStrainReducerData>.ReadFromXml(_currentCase.ToolkitData[XMLIdentifier]);
        }

        private void WriteXml()
        {
            var xmlString = string.Empty;
            XmlObjectSerializer<StressStrainReducerData>.WriteToXml(_tkData, ref xmlString);
            // The indexer either replaces the existing entry or adds a new one.
            _currentCase.ToolkitData[XMLIdentifier] = xmlString;
        }

        /// <summary>
        ///     Writes data from Stress Strain Reducer toolkit to the form
        /// </summary>
        protected void SetScreenData()
        {
            // The graph's export menu is attached here rather than in the designer setup.
            sgStressStrain.ContextMenuStrip = ctxStressStrainGraph;
            SuspendLayout();
            txtE.SetTextBox(TkData.YoungsModulus);
            txtYield.SetTextBox(TkData.YieldStrength);
            txtPoints.SetTextBox(_tkData.NumberOfPoints);
            txtScalingYield.SetTextBox(_tkData.ScalingYield);
            // The bound list is cleared and refilled rather than replaced, so the grid stays
            // attached to it and shows the saved points.
            _stressStrainInput.Clear();
            _tkData.StressStrainDataFromLab.ForEach(_stressStrainInput.Add);
            ResumeLayout();
        }

        /// <summary>
        ///     Writes data from the form into the Stress Strain Reducer toolkit object
        /// </summary>
        protected void GetDataFromScreen()
        {
            SuspendLayout();

            // Every field is overwritten from its text box. Because ValidateControl calls this
            // method, any validation also commits the screen values.
            _tkData.YoungsModulus = txtE.FromTextBox();
            _tkData.YieldStrength = txtYield.FromTextBox();
            _tkData.NumberOfPoints = txtPoints.intFromTextBox();
            _tkData.ScalingYield = txtScalingYield.FromTextBox();
            // The lab data is replaced by the list's current contents, in grid order.
            _tkData.StressStrainDataFromLab.Clear();
            foreach (var stressStrainPoint in _stressStrainInput)
            {
                _tkData.StressStrainDataFromLab.Add(stressStrainPoint);
            }
            ResumeLayout();
        }

        /// <summary>
        /// Paste values into data grid view.
        /// </summary>
        /// <param name="toPaste"></param>
        public void PasteToGrid(string toPaste)
        {
            // support for comma decimal separator
            char[] separators;
            // With a comma decimal separator, a comma cannot also separate fields, so only tabs
            // split a line. For example, "0,5\t200" gives the fields "0,5" and "200".
            if (System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.Equals(","))
            {
                separators = new char[] { '\t' };
            }
            else
            {
                separators = new char[] { '\t', ',' };
            }

            // Lines are split on Environment.NewLine and blank lines are dropped. Pasted points
            // are appended to the existing rows, not used in place of them.
            foreach (string statement in toPaste.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = statement.Split(separators);
                // Both values start at 0, so a line with only one field gets 0 for the second
                // value. Fields after the second are skipped by the bound check below.
                double[] doubles = new double[2];
                for (int i = 0; i < fields.Length; i++)
                {
                    if (fields.Length > i && doubles.Length > i)
                    {
                        // Text that does not parse under the current culture becomes 0 instead of
                        // rejecting the line.
                        if (!Double.TryParse(fields[i], out doubles[i]))
                        {
                            doubles[i] = 0;
                        }
                    }
                }
                // The first field (the Strain column's position) is passed as the second
                // constructor argument and the second field as the first. For example, the line
                // "0.2\t210" passes 210 and 0.2.
                _stressStrainInput.Add(new StressStrainPoint(doubles[1], doubles[0]));
            }
        }

        private void PasteDataToGrid()
        {
            // Only plain text on the clipboard is handled; anything else does nothing.
            if (!Clipboard.ContainsText(TextDataFormat.Text))
            {
                return;
            }

            try
            {
                gridStressStrain.SuspendLayout();
                // The grid is unbound while rows are appended. The finally block rebinds it and
                // restores the captions whether the paste succeeded or threw.
                gridStressStrain.DataSource = null;
                PasteToGrid(Clipboard.GetText(TextDataFormat.Text));
                return;
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so rows already added before the failure
                // remain.
                log.Error("Paste to grid caused exception", exception);
                return;
            }
            finally
            {
                gridViewStressStrain.Columns.Clear();
                gridStressStrain.DataSource = _stressStrainInput;
                gridViewStressStrain.Columns[0].Caption = "Strain %";
                gridViewStressStrain.Columns[0].FieldName = "Strain";
                gridViewStressStrain.Columns[1].Caption = "Stress MPa";
                gridViewStressStrain.Columns[1].FieldName = "Stress";
                gridStressStrain.ResumeLayout();
            }
        }

        private void dgvStressStrain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A) //SELECT ALL
            {
                gridViewStressStrain.SelectAll();
                return;
            }

            // Ctrl+V and Shift+Insert both paste. SuppressKeyPress stops the grid from handling
            // the key press itself.
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.V) ||
                (e.Modifiers == Keys.Shift && e.KeyCode == Keys.Insert))
            {
                this.PasteDataToGrid();
                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            if (e.Modifiers == Keys.None && e.KeyCode == Keys.Delete)
            {
                // Delete is marked handled only when DeleteFromGrid reports that it removed rows.
                e.Handled = this.DeleteFromGrid();
            }
        }

        private bool DeleteFromGrid()
        {
            var handled = false;
            gridStressStrain.SuspendLayout();
            // When the selection count is at least the list size, the whole list is cleared
            // without mapping each selected row.
            if (gridViewStressStrain.SelectedRowsCount >= _stressStrainInput.Count)
            { // Removing all anyway
                _stressStrainInput.Clear();
                handled = true;
            }
            else
            {
                try
                {
                    var rowIndexToBeDeleted = new List<int>();
                    for (int i = 0; i < gridViewStressStrain.SelectedRowsCount; i++)
                    {
                        // Selected view rows are converted to data-source indexes, so the removals
                        // act on the bound list positions.
                        rowIndexToBeDeleted.Add(gridViewStressStrain.GetDataSourceRowIndex(gridViewStressStrain.GetSelectedRows()[i]));
                    }

                    gridStressStrain.DataSource = null;
                    // Indices are removed largest first, so each removal leaves the indices still
                    // to be removed unchanged; for example, indices 1 and 3 are removed as 3, then
                    // 1.
                    rowIndexToBeDeleted.Sort((x, y) => y.CompareTo(x));
                    for (int i = 0; i < rowIndexToBeDeleted.Count; i++)
                    {
                        // Removal is skipped once the loop position reaches the list's current
                        // size.
                        if (_stressStrainInput.Count > i)
                        {
                            _stressStrainInput.RemoveAt(rowIndexToBeDeleted[i]);
                        }
                    }
                    handled = true;
                }
                finally
                {
                    // The grid is rebound even if collecting or removing throws. There is no
                    // catch, so any exception still reaches the key handler.
                    gridStressStrain.DataSource = _stressStrainInput;
                }
            }

            gridStressStrain.ResumeLayout();
            return handled;
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteDataToGrid();
        }

        private void PlotResults()
        {
            spLabData.ClearData();
            // Lab points are plotted sorted by strain, and the capacity is set to the point count
            // so every point is kept.
            var labData = _tkData.OrderedByStrain().ToList();
            var labStrain = new double[labData.Count];
            var labStress = new double[labData.Count];
            for (var i = 0; i < labData.Count; i++)
            {
                labStrain[i] = labData[i].Strain;
                labStress[i] = labData[i].Stress;
            }
            spLabData.HistoryCapacity = labStrain.Length;
            spLabData.PlotXY(labStrain, labStress);


            spReducedData.ClearData();
            // The reduced plot's capacity comes from NumberOfPoints, while its arrays are sized
            // from the reduced list itself, which is plotted in stored order.
            spReducedData.HistoryCapacity = _tkData.NumberOfPoints;
            labStrain = new double[_tkData.ReducedStressStrainData.Count];
            labStress = new double[_tkData.ReducedStressStrainData.Count];
            for (var i = 0; i < _tkData.ReducedStressStrainData.Count; i++)
            {
                labStrain[i] = _tkData.ReducedStressStrainData[i].Strain;
                labStress[i] = _tkData.ReducedStressStrainData[i].Stress;
            }
            spReducedData.PlotXY(labStrain, labStress);
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            // Calculation runs only when every enabled control passes validation.
            if (!ValidControls(_toValidate))
            {
                return;
            }
            _ssr.Calculate();
            PlotResults();
        }

        /// <summary>
        ///     Validates the controls.
        /// </summary>
        /// <param name="controlsToValidate">The controls to validate.</param>
        /// <returns></returns>
        private bool ValidControls(Control[] controlsToValidate)
        {
            var retVal = true;
            foreach (var myCtrl in controlsToValidate)
            {
                // Every enabled control is checked, even after a failure, so each invalid control
                // gets its own error icon. Disabled controls count as valid.
                if (myCtrl.Enabled && !ValidateControl(myCtrl, myCtrl.Name)) { retVal = false; }
            }
            return retVal;
        }

        /// <summary>
        /// Handles the Validating event of a text box control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs" /> instance containing the event data.</param>
        private void txt_Validating(object sender, CancelEventArgs e)
        {
            var ctrl = sender as Control;
            if (ctrl == null) { return; }
            // The result is ignored and e.Cancel is never set, so focus can leave a box that holds
            // an invalid value.
            ValidateControl(ctrl, ctrl.Name);
        }
        private void gridViewStressStrain_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Grid edits are validated against the grid control itself, whose name selects the
            // lab-data error below.
            var ctrl = (sender as GridView)?.GridControl;
            if (ctrl == null) { return; }
            ValidateControl(ctrl, ctrl.Name);
        }

        /// <summary>
        ///     Validates the control.
        /// </summary>
        /// <param name="ctl">The control to validate.</param>
        /// <param name="name">The identifying name of the control.</param>
        /// <returns></returns>
        public bool ValidateControl(Control ctl, string name)
        {
            // The whole parameter set is checked, not just this control. If there are no errors
            // anywhere, all error icons are cleared and the method returns true.
            GetDataFromScreen();
            ErrorList errors = _ssr.CheckParameters();
            if (0 == errors.Count)
            {
                errorProvider1.Clear();
                return true;
            }

            ErrorMessage error = null;
            // Each control name maps to one parameter name. A name not listed gets no error and
            // counts as valid. For example, with only NumberOfPoints wrong, validating txtE
            // returns true and validating txtPoints returns false.
            switch (name)
            {
                case "txtE":
                    error = errors.HasError("YoungsModulus");
                    break;
                case "txtYield":
                    error = errors.HasError("YieldStrength");
                    break;
                case "txtScalingYield":
                    error = errors.HasError("ScalingYield");
                    break;
                case "txtPoints":
                    error = errors.HasError("NumberOfPoints");
                    break;
                case "gridStressStrain":
                    error = errors.HasError("StressStrainData");
                    break;
            }
            //clear old error
            errorProvider1.SetError(ctl, string.Empty);
            if (error != null)
            {
                errorProvider1.SetError(ctl, error.ErrorStr);
            }
            // The result is read back from the error provider, so it is true only when no error
            // text is set on this control.
            return string.IsNullOrEmpty(errorProvider1.GetError(ctl)); //set to valid	
        }

        private void ZoomChart(NationalInstruments.UI.WindowsForms.ScatterGraph sgStressStrain)
        {
            //optimise pannel layout and change parent of chart
            SuspendLayout();
            // The first call hides the layout panel and moves the graph straight onto the form,
            // where its Fill dock makes it take the whole client area. The next call moves it back
            // and shows the panel again.
            if (tableLayoutPanel1.Visible)
            {
                tableLayoutPanel1.Dock = DockStyle.None;
                tableLayoutPanel1.Controls.Remove(sgStressStrain);
                tableLayoutPanel1.Visible = false;
                Controls.Add(sgStressStrain);
            }
            else
            {
                Controls.Remove(sgStressStrain);
                tableLayoutPanel1.Dock = DockStyle.Fill;
                tableLayoutPanel1.Controls.Add(sgStressStrain);
                tableLayoutPanel1.Visible = true;
            }
            ResumeLayout();
        }

        private void sgStressStrain_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the graph toggles between the full-form view and the normal layout.
            ZoomChart(sgStressStrain);
        }

        private void exportReducedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var result = new System.Text.StringBuilder();
            // With no reduced points, the clipboard gets a single message line instead of a table.
            if (_tkData.ReducedStressStrainData.Count == 0)
            {
                result.AppendLine("No reduced data");
            }
            else
            {
                result.AppendFormat("Strain (%)\tStress (MPa)").AppendLine();
                foreach (var stressStrainPoint in this._tkData.ReducedStressStrainData)
                {
                    // The format string swaps the arguments so each line puts strain before
                    // stress, separated by a tab, matching the header. Numbers use the current
                    // culture's format.
                    result.AppendFormat("{1}\t{0}", stressStrainPoint.Stress, stressStrainPoint.Strain).AppendLine();
                }
            }
            Clipboard.SetText(result.ToString());
            // The message box type depends on the static ResultLevel setting; either way the same
            // text is shown.
            if (AssessmentCase.ResultLevel == ResultLevel.Info)
            {
                MessageBox.Show("Data is now on clipboard");
                return;
            }
            DevExpress.XtraEditors.XtraMessageBox.Show("Data is now on clipboard");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            // Close still raises FormClosing, whose handler writes the screen values back to the
            // case even on Cancel.
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!ValidControls(_toValidate))
            {
                return;
            }
            // The reducer is recalculated before saving, so the stored data includes results from
            // the current inputs.
            _ssr.Calculate();
            // This raises the FormClosing handlers once with null arguments, before DialogResult
            // is set. Close then raises FormClosing again, so the data is saved twice.
            OnFormClosing(null);
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void gridStressStrain_Load(object sender, EventArgs e)
        {
            gridViewStressStrain.SetupEditableGrid();
        }

        private void TKStressStrainReducer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close path copies the screen into _tkData and then serializes it into the
            // case.
            GetDataFromScreen();
            WriteXml();
        }

        private void TKStressStrainReducer_Load(object sender, EventArgs e)
        {
            SetScreenData();
            // A calculation runs on open only when the saved inputs are valid.
            if (ValidControls(_toValidate))
            {
                _ssr.Calculate();
                PlotResults();
            }
            // Error icons are cleared after the initial check, so the form opens without any
            // showing, even when the data is invalid.
            errorProvider1.Clear();
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var handler = sender as ToolStripMenuItem;
            if (handler == null) { return; }
            // The sender is checked against this item, so only the grid's Select All menu entry
            // selects every row.
            if (handler == selectAllToolStripMenuItem)
            { //Select all rows in the grid
                gridViewStressStrain.SelectAll();
            }
        }
    }
}
