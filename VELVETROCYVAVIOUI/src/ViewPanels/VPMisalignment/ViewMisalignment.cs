/*
 * Hosts an editor for weld misalignment cases of three geometry kinds (flat plates, vessels,
 * cruciform joints), each case shown as its own sub-panel. FocusPanel deep-clones the assessment's
 * misalignment container, fills in any missing case data, hands each sub-panel its data and then
 * shows the geometry stored in the clone. Radio-button and checkbox handlers write the geometry
 * choice and the on/off state of each case into that clone and show or hide the matching
 * sub-panels. Calculate collects input from the visible geometry's sub-panels, runs
 * MisalignmentCalculator and writes the results back. LeavePanel copies the clone back into the
 * assessment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Common.Logging;

using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.DataClasses;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment
{
    public partial class ViewMisalignment : XtraUserControl, IViewPanel, IPrintablePanel
    {
        #region Feilds
        /// <summary>
        /// Maps each case type to its sub-panel; the same dictionary is returned by
        /// MisalignmentPanels.
        /// </summary>
        Dictionary<MisalignmentType, IViewMisalignmentPanel> mpanels;
        /// <summary>
        /// Maps each case checkbox to its case type, so the shared checkbox handler and
        /// ToggleControls can find the sub-panel for a sender.
        /// </summary>
        Dictionary<CheckBox, MisalignmentType> cbxXref;
        /// <summary>
        /// Working copy of the assessment's misalignment data; it stays null until FocusPanel runs,
        /// and LeavePanel treats null as nothing to save.
        /// </summary>
        private MisalignmentContainer _mcontainer = null;
        /// <summary>
        /// Taken from the assessment geometry in FocusPanel; SetDataOnScreen uses it only to show
        /// or hide lblPbWarning.
        /// </summary>
        private bool _mismatch = false;

        private static readonly ILog log = LogManager.GetLogger("ViewMisalignment");
        #endregion

        public Dictionary<MisalignmentType, IViewMisalignmentPanel> MisalignmentPanels { get { return mpanels; } }

        /// <summary>
        /// InitializeComponent must run first so the radio buttons, checkboxes and buttons exist
        /// before they are relabelled, cross-referenced and resized.
        /// </summary>
        public ViewMisalignment()
        {
            InitializeComponent();
            // The designer gives the radio buttons resource keys as placeholder text; these lines
            // replace them with the strings from the CommonStrings resources in the assembly that
            // holds MisalignmentContainer.
            System.Resources.ResourceManager strs = new System.Resources.ResourceManager("VELVETRO.CYVAVIO.CommonStrings", typeof(MisalignmentContainer).Assembly);

            rbCruciform.Text = strs.GetString("STR_MisalignmentCruciform");
            rbFlatPlates.Text = strs.GetString("STR_MisalignmentFlatPlate");
            rbVessels.Text = strs.GetString("STR_MisalignmentVessels");

            // The dictionaries built here must exist before the first FocusPanel, because
            // InitializeMisalignmentPanels and every handler index into them.
            CreatePanels();
            // Set correct sizes
            AutoSizeButton(btnFlatPlateCalculate);
            // Each Calculate button is fitted to its text after the resource strings are set.
            AutoSizeButton(btnVesselsCalculate);
            AutoSizeButton(btnCruciformCalculate);
        }

        /// <summary>
        /// Create the Panels, Dicts and Cross-Refs
        /// </summary>
        private void CreatePanels()
        {
            // Ten sub-panels and ten checkboxes are registered, and tlpMPanels has ten rows in the
            // designer. Adding the same key twice would throw an ArgumentException.
            SuspendLayout();
            // Create the Panels
            mpanels = new Dictionary<MisalignmentType, IViewMisalignmentPanel>();
            cbxXref = new Dictionary<CheckBox, MisalignmentType>();

            mpanels.Add(MisalignmentType.FlatPlate_SameThickness, new ViewFlatPlateSameThickness());
            mpanels.Add(MisalignmentType.FlatPlate_DifferentThickness, new ViewFlatPlateDifferentThickness());
            mpanels.Add(MisalignmentType.FlatPlate_Angular, new ViewFlatPlateAngular());

            mpanels.Add(MisalignmentType.Vessel_SeamWelds, new ViewVesselsSeamWelds());
            mpanels.Add(MisalignmentType.Vessel_GirthWelds, new ViewVesselsGirthWelds());
            mpanels.Add(MisalignmentType.Vessel_Angular, new ViewVesselsAngular());
            mpanels.Add(MisalignmentType.Vessel_Ovality, new ViewVesselsOvality());

            mpanels.Add(MisalignmentType.Cruciform_Toe, new ViewCruciformToe());
            mpanels.Add(MisalignmentType.Cruciform_Root, new ViewCruciformRoot());
            mpanels.Add(MisalignmentType.Cruciform_Angular, new ViewCruciformAngular());


            // Each checkbox maps to the same case type that keys its sub-panel in mpanels, so a
            // checkbox lookup in cbxXref followed by mpanels always finds a panel.
            cbxXref.Add(cbxFlatPlateSameThickness, MisalignmentType.FlatPlate_SameThickness);
            cbxXref.Add(cbxFlatPlateDifferentThickness, MisalignmentType.FlatPlate_DifferentThickness);
            cbxXref.Add(cbxFlatPlateAngular, MisalignmentType.FlatPlate_Angular);

            cbxXref.Add(cbxVesselsSeamWelds, MisalignmentType.Vessel_SeamWelds);
            cbxXref.Add(cbxVesselsGirthWelds, MisalignmentType.Vessel_GirthWelds);
            cbxXref.Add(cbxVesselsAngular, MisalignmentType.Vessel_Angular);
            cbxXref.Add(cbxVesselsOvality, MisalignmentType.Vessel_Ovality);

            cbxXref.Add(cbxCruciformToe, MisalignmentType.Cruciform_Toe);
            cbxXref.Add(cbxCruciformRoot, MisalignmentType.Cruciform_Root);
            cbxXref.Add(cbxCruciformAngular, MisalignmentType.Cruciform_Angular);
            ResumeLayout();
        }

        /// <summary>
        /// Add each Panel to the working panel, from the builds or from the running version of the Misalignment data
        /// </summary>
        private void InitializeMisalignmentPanels(UnitSystem units)
        {
            // Called on each FocusPanel. The rows in tlpMPanels follow the order in which mpanels
            // enumerates its keys, starting at row 0.
            tlpMPanels.SuspendLayout();
            int i = 0;
            foreach (MisalignmentType mt in mpanels.Keys)
            {
                // After this step every case type has an entry, so later indexers such as
                // Misalignment[mtype] in GetDataFromScreen and UpdateCalculatedDataOnScreen do not
                // fail on a missing key.
                if (!_mcontainer.Misalignment.ContainsKey(mt))
                {
                    _mcontainer.Misalignment.Add(mt, new MisalignmentData());
                }
                mpanels[mt].FocusPanel(_mcontainer.Misalignment[mt], units);

                Control cntrl = mpanels[mt] as Control;
                cntrl.Dock = DockStyle.Fill;
                // Each sub-panel starts hidden; it becomes visible only through the checkbox
                // handler or ToggleControls.
                cntrl.Visible = false;
                tlpMPanels.Controls.Add(cntrl, 0, i);
                i++;
            }
            MisalignmentCalculator mmcalc = new MisalignmentCalculator(_mcontainer);

            // Writing Checked raises cbxMisalignmentCase_CheckedChanged only when the value
            // changes; that handler then updates the case flag and the sub-panel's visibility.
            foreach (KeyValuePair<CheckBox, MisalignmentType> pairing in cbxXref)
            {
                if (_mcontainer.Misalignment.ContainsKey(pairing.Value))
                {
                    pairing.Key.Checked = _mcontainer.IsMisalignmentCaseOn(pairing.Value);
                }
            }
            tlpMPanels.ResumeLayout();
        }

        public string PanelName { get; set; }
        public VELVETRO.CYVAVIO.ViewModel.IViewModel ViewModel { get { throw new NotSupportedException(); } }

        #region Interface
        /// <summary>
        /// The order matters: the clone must exist before InitializeMisalignmentPanels reads it,
        /// and _mismatch must be set before SetDataOnScreen shows or hides the warning.
        /// </summary>
        public void FocusPanel(string FromPanel, BasicDataModel bdm)
        {
            SuspendLayout();
            // Edits go to a deep clone, so the assessment is not changed until LeavePanel stores
            // the result.
            _mcontainer = bdm.CurrentAssessment.Misalignment.DeepClone();
            InitializeMisalignmentPanels(bdm.CurrentAssessment.UnitSystem);

            if (bdm != null && bdm.CurrentAssessment != null && bdm.CurrentAssessment.Geometry != null)
                _mismatch = bdm.CurrentAssessment.Geometry.UseMismatch;

            SetDataOnScreen();

            ResumeLayout();
        }

        /// <summary>
        /// The view always allows leaving. The result of GetDataFromScreen is not checked, so case
        /// data is saved even when some sub-panel input was rejected.
        /// </summary>
        public bool LeavePanel(string ToPanel, BasicDataModel bdm)
        {
            // Don't even try to enter data.
            if (_mcontainer == null)
                return true;

            GetDataFromScreen();
            // A second clone is stored so the view's working copy stays separate from the model
            // after leaving.
            bdm.CurrentAssessment.Misalignment = _mcontainer.DeepClone();
            return true;
        }

        /// <summary>
        /// All three radio buttons and group tables are cleared first, and then only the stored
        /// geometry is turned on. Setting that radio button from false to true raises
        /// rb_GeometryCheckedChanged, which rebuilds the sub-panel visibility. If the geometry is
        /// none of the three, every group stays hidden and no total is written.
        /// </summary>
        private void SetDataOnScreen()
        {
            SuspendLayout();
            // Reset screen
            rbFlatPlates.Checked = tlpFlatPlates.Visible = false;
            rbVessels.Checked = tlpVessels.Visible = false;
            rbCruciform.Checked = tlpCruciform.Visible = false;

            lblPbWarning.Visible = _mismatch;

            switch (_mcontainer.MisalignmentGeometry)
            {
                case MisalignmentGeometryType.FlatPlates:
                    rbFlatPlates.Checked = tlpFlatPlates.Visible = true;
                    FormHelpers.SetTextBox(txtFlatPlateTotal, _mcontainer.OverallMisalignmentFactor);
                    break;
                case MisalignmentGeometryType.Vessels:
                    rbVessels.Checked = tlpVessels.Visible = true;
                    FormHelpers.SetTextBox(txtVesselsTotal, _mcontainer.OverallMisalignmentFactor);
                    break;
                case MisalignmentGeometryType.Cruciform:
                    rbCruciform.Checked = tlpCruciform.Visible = true;
                    FormHelpers.SetTextBox(txtCruciformTotal, _mcontainer.OverallMisalignmentFactor);
                    break;
            }
            ResumeLayout();
        }


        /// <summary>
        /// Reads input only for the cases of the current geometry. It returns false when the
        /// geometry is not set to one of the three kinds, or when an enabled case's sub-panel
        /// rejects its input. A rejected case that is disabled does not make the result false. For
        /// example, if flat-plate angular is enabled and its panel's LeavePanel returns false, its
        /// Result becomes 0 and the method returns false.
        /// </summary>
        private bool GetDataFromScreen()
        {

            bool dataChecked = true;
            List<MisalignmentType> typeSet = null;
            if (_mcontainer.MisalignmentGeometry == MisalignmentGeometryType.FlatPlates)
            {
                typeSet = new List<MisalignmentType> {
                    MisalignmentType.FlatPlate_Angular,
                    MisalignmentType.FlatPlate_DifferentThickness,
                    MisalignmentType.FlatPlate_SameThickness
                };
            }
            else if (_mcontainer.MisalignmentGeometry == MisalignmentGeometryType.Vessels)
            {
                typeSet = new List<MisalignmentType> {
                    MisalignmentType.Vessel_Angular,
                    MisalignmentType.Vessel_GirthWelds,
                    MisalignmentType.Vessel_Ovality,
                    MisalignmentType.Vessel_SeamWelds
                };
            }
            else if (_mcontainer.MisalignmentGeometry == MisalignmentGeometryType.Cruciform)
            {
                typeSet = new List<MisalignmentType> {
                    MisalignmentType.Cruciform_Angular,
                    MisalignmentType.Cruciform_Root,
                    MisalignmentType.Cruciform_Toe
                };
            }
            if (typeSet == null)
                return false;

            foreach (MisalignmentType mtype in typeSet)
            {
                // The type is stamped on each entry before the sub-panel fills it, because entries
                // created in InitializeMisalignmentPanels start as a bare MisalignmentData.
                _mcontainer.Misalignment[mtype].MisalignmentType = mtype;
                if (!mpanels[mtype].LeavePanel(_mcontainer.Misalignment[mtype]))
                {
                    if (_mcontainer.Misalignment[mtype].Enabled)
                    {
                        _mcontainer.Misalignment[mtype].Result = 0;
                        dataChecked = false;
                    }
                }
            }
            return dataChecked;
        }
        #endregion

        /// <summary>
        /// Only sub-panels that are visible and have their case turned on are printed. Each panel
        /// numbers its rows from 0, so they are shifted to follow the previous panel. For example,
        /// a first panel with rows 0 to 2 moves the next start to 3, and a second panel with rows 0
        /// to 1 lands on rows 3 to 4. The total couplet then goes at row 5.
        /// </summary>
        public PrintableCell[] PrintCells()
        {
            List<PrintableCell> pcells = new List<PrintableCell>();
            int maxRow = 0;
            int zoomedImageStarting = 0;
            // Add all the Panels into the PrintableCells.
            foreach (KeyValuePair<MisalignmentType, IViewMisalignmentPanel> kvp in mpanels)
            {
                if ((kvp.Value as Control).Visible && _mcontainer.IsMisalignmentCaseOn(kvp.Key))
                {
                    // Management of rows, to calculate the starting point of the zoomed images.
                    foreach (PrintableCell pc in ((IPrintablePanel)kvp.Value).PrintCells())
                    {
                        pc.Row += zoomedImageStarting;
                        pcells.Add(pc);
                    }
                    // The next start is taken from the row of the last cell added, so it assumes
                    // each panel lists its cells in row order.
                    if (pcells.Count > 0)
                        zoomedImageStarting = pcells[pcells.Count - 1].Row + 1;
                }
            }
            // Then add the Total.
            if (pcells.Count > 0)
            {
                maxRow = pcells[pcells.Count - 1].Row + 1;
                // The flat-plate label text is used whichever geometry is active; the three total
                // labels have the same text in the designer.
                pcells.AddRange(PrintableHelper.AddCouplet(maxRow, "Misalignment", lblFlatPlateTotal.Text, _mcontainer.OverallMisalignmentFactor, 0.2f));
            }

            return pcells.ToArray();
        }

        #region Commands
        /// <summary>
        /// This happens when the Geometry RadioButtons change.
        /// </summary>
        private void rb_GeometryCheckedChanged(object sender, EventArgs e)
        {
            // Unchecking a radio button also raises this event; only the newly checked button does
            // any work.
            RadioButton rb = sender as RadioButton;
            if (rb == null)
                return;

            if (rb.Checked)
            {
                log.DebugFormat("RadioButton Geometry Check Changed : {0}", rb.Name);

                // Clear all the Panels.
                tlpBase.SuspendLayout();

                CheckBox[] fcbxs = new CheckBox[] { cbxFlatPlateAngular, cbxFlatPlateDifferentThickness, cbxFlatPlateSameThickness };
                CheckBox[] vcbxs = new CheckBox[] { cbxVesselsAngular, cbxVesselsGirthWelds, cbxVesselsOvality, cbxVesselsSeamWelds };
                CheckBox[] ccbxs = new CheckBox[] { cbxCruciformToe, cbxCruciformRoot, cbxCruciformAngular };

                // Every sub-panel is hidden first, and ToggleControls then shows again only the
                // checked cases of the selected geometry.
                foreach (KeyValuePair<MisalignmentType, IViewMisalignmentPanel> kvp in mpanels)
                {
                    (kvp.Value as Control).Visible = false;
                }

                if (rb == rbFlatPlates)
                    _mcontainer.MisalignmentGeometry = MisalignmentGeometryType.FlatPlates;
                else if (rb == rbVessels)
                    _mcontainer.MisalignmentGeometry = MisalignmentGeometryType.Vessels;
                else if (rb == rbCruciform)
                    _mcontainer.MisalignmentGeometry = MisalignmentGeometryType.Cruciform;

                ToggleControls(tlpFlatPlates, fcbxs, rb == rbFlatPlates);
                ToggleControls(tlpVessels, vcbxs, rb == rbVessels);
                ToggleControls(tlpCruciform, ccbxs, rb == rbCruciform);

                tlpBase.ResumeLayout();
            }
        }

        /// <summary>
        /// Makes each case's on/off flag match its checkbox, then shows a sub-panel only when its
        /// case is on and its group is the selected one. CBXs[0] is read for logging, so the array
        /// must not be empty.
        /// </summary>
        private void ToggleControls(TableLayoutPanel tlp, CheckBox[] CBXs, bool on)
        {
            log.DebugFormat("ToggleControls {0} {1} {2}", tlp.Name, CBXs[0].Name, on);
            tlp.Visible = on;
            foreach (CheckBox cbx in CBXs)
            {
                MisalignmentType mtype = cbxXref[cbx];
                Control cntrl = mpanels[mtype] as Control;
                if (cbx.Checked)
                {
                    _mcontainer.TurnMisalignmentCaseOn(mtype);
                }
                else
                {
                    _mcontainer.TurnMisalignmentCaseOff(mtype);
                }
                cntrl.Visible = _mcontainer.IsMisalignmentCaseOn(mtype) && on;
            }
        }

        /// <summary>
        /// This is the event handler called when the checkboxes are clicked.
        /// 
        /// Turns the relevant misalignment type on, shows the relevant control.
        /// </summary>
        private void cbxMisalignmentCase_CheckedChanged(object sender, EventArgs e)
        {
            // The shared handler for all ten case checkboxes; the sender must be registered in
            // cbxXref, or the lookup below throws.
            CheckBox cbx = sender as CheckBox;

            log.DebugFormat("CheckChanged : {0} {1}", cbx.Name, cbx.Checked);



            // The two axial flat-plate cases exclude each other: while one is checked, the other
            // is disabled, but its checked state is left as it is.
            SuspendLayout();
            MisalignmentType type = cbxXref[cbx];
            Control cntrl = mpanels[type] as Control;
            // Toggle mutually exclusive cases
            if (cbx == cbxFlatPlateDifferentThickness)
                cbxFlatPlateSameThickness.Enabled = !cbx.Checked;
            else if (cbx == cbxFlatPlateSameThickness)
                cbxFlatPlateDifferentThickness.Enabled = !cbx.Checked;

            if (cbx.Checked)
            {
                _mcontainer.TurnMisalignmentCaseOn(type);
            }
            else
            {
                _mcontainer.TurnMisalignmentCaseOff(type);
            }
            // Visibility follows the container's case flag after the change rather than the
            // checkbox itself.
            cntrl.Visible = _mcontainer.IsMisalignmentCaseOn(type);
            ResumeLayout();
        }

        /// <summary>
        /// All ten per-case result boxes are refreshed, but only the total box of the clicked group
        /// is written here.
        /// </summary>
        private void UpdateCalculatedDataOnScreen(SimpleButton btn)
        {
            FormHelpers.SetTextBox(txtFlatPlateSameThickness, _mcontainer.Misalignment[MisalignmentType.FlatPlate_SameThickness].Result);
            FormHelpers.SetTextBox(txtFlatPlateDifferentThickness, _mcontainer.Misalignment[MisalignmentType.FlatPlate_DifferentThickness].Result);
            FormHelpers.SetTextBox(txtFlatPlateAngular, _mcontainer.Misalignment[MisalignmentType.FlatPlate_Angular].Result);

            FormHelpers.SetTextBox(txtVesselsSeamWelds, _mcontainer.Misalignment[MisalignmentType.Vessel_SeamWelds].Result);
            FormHelpers.SetTextBox(txtVesselsGirthWelds, _mcontainer.Misalignment[MisalignmentType.Vessel_GirthWelds].Result);
            FormHelpers.SetTextBox(txtVesselsAngular, _mcontainer.Misalignment[MisalignmentType.Vessel_Angular].Result);
            FormHelpers.SetTextBox(txtVesselsOvality, _mcontainer.Misalignment[MisalignmentType.Vessel_Ovality].Result);

            FormHelpers.SetTextBox(txtCruciformToe, _mcontainer.Misalignment[MisalignmentType.Cruciform_Toe].Result);
            FormHelpers.SetTextBox(txtCruciformRoot, _mcontainer.Misalignment[MisalignmentType.Cruciform_Root].Result);
            FormHelpers.SetTextBox(txtCruciformAngular, _mcontainer.Misalignment[MisalignmentType.Cruciform_Angular].Result);

            if (btn == btnFlatPlateCalculate)
                FormHelpers.SetTextBox(txtFlatPlateTotal, _mcontainer.OverallMisalignmentFactor);
            else if (btn == btnVesselsCalculate)
                FormHelpers.SetTextBox(txtVesselsTotal, _mcontainer.OverallMisalignmentFactor);
            else if (btn == btnCruciformCalculate)
                FormHelpers.SetTextBox(txtCruciformTotal, _mcontainer.OverallMisalignmentFactor);

            // Allow the Graphs to update if necessary
            foreach (MisalignmentType mtype in mpanels.Keys)
            {
                // Every sub-panel is refreshed, including hidden ones.
                mpanels[mtype].UpdatePanel();
            }
            // SetDataOnScreen writes the active geometry's total again and re-runs the geometry
            // handler, which reapplies sub-panel visibility.
            SetDataOnScreen();
        }

        /// <summary>
        /// The calculator wraps the working container, so Calculate updates _mcontainer in place.
        /// When screen input fails the check, the overall factor is set to 0 instead, and the
        /// per-case results keep whatever GetDataFromScreen left.
        /// </summary>
        private void btnCalculate_Click(object sender, EventArgs e)
        {
            MisalignmentCalculator mc = new MisalignmentCalculator(_mcontainer);

            SimpleButton btn = sender as SimpleButton;
            if (btn == null)
                return;

            if (GetDataFromScreen())
            {
                mc.Calculate();
            }
            else
            {
                _mcontainer.OverallMisalignmentFactor = 0.0;
            }
            UpdateCalculatedDataOnScreen(btn);
        }

        /// <summary>
        /// CalcBestSize gives the size the button needs for its text. The width never drops below
        /// the designer width, while the height is taken from the best size.
        /// </summary>
        private void AutoSizeButton(DevExpress.XtraEditors.SimpleButton button)
        {
            Size sz = button.CalcBestSize();
            sz.Width = Math.Max(sz.Width, button.Width);
            button.Size = sz;
        }

        #endregion
    }
}
