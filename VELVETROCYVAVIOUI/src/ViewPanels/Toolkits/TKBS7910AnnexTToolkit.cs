using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVETRO.CYVAVIO.Calculations.Toolkit;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;
using MathNet.Numerics;
using VELVETRO.CYVAVIO.UI;
using DevExpress.XtraEditors;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.Toolkits
{
    /// <summary>
    /// Form for displaying BS7910 Annex T NDT methodology.
    /// </summary>
    public class TKBS7910AnnexTToolkit : XtraForm
    {
        /// <summary>
        /// XML identifier.
        /// </summary>
        private const string XMLIdentifier = "BS7910AnnexT";

        /// <summary>
        /// Instance of the toolkit.
        /// </summary>
        private readonly BS7910AnnexT _tk;

        /// <summary>
        /// Instance of the toolkit data.
        /// </summary>
        private BS7910AnnexTToolkitData _tkdata;

        /// <summary>
        /// Current case.
        /// </summary>
        private readonly AssessmentCase _currentCase;

        /// <summary>
        /// Unit system being used for the form.
        /// </summary>
        private readonly UnitSystem _scheme;
        /// <summary>
        /// Required variable for the designer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Layouts for the screen.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpLayout;
        /// <summary>
        /// Button for closing the form.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnOk;
        /// <summary>
        /// Group box for defect type.
        /// </summary>
        private System.Windows.Forms.GroupBox gbxDefectType;
        /// <summary>
        /// Layout for the defect type group box.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpDefectType;
        /// <summary>
        /// Radio button for embedded defects.
        /// </summary>
        private System.Windows.Forms.RadioButton rbEmbedded;
        /// <summary>
        /// Radio button for back surface.
        /// </summary>
        private System.Windows.Forms.RadioButton rbBackSurface;
        /// <summary>
        /// Radio button for near surface.
        /// </summary>
        private System.Windows.Forms.RadioButton rbNearSurface;
        /// <summary>
        /// Group box for NDT method.
        /// </summary>
        private System.Windows.Forms.GroupBox gbxNDTMethod;
        /// <summary>
        /// Layout for NDT method selection.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpNDTMethod;
        /// <summary>
        /// Conventional UT radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbConventionalUT;
        /// <summary>
        /// Focused phased array UT radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbFocusedPhasedArray;
        /// <summary>
        /// Zonal AUT radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbZonalAUT;
        /// <summary>
        /// TOFD radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbTOFD;
        /// <summary>
        /// RT radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbRT;
        /// <summary>
        /// MPI machined radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbMPIMachined;
        /// <summary>
        /// MPI as welded with local dressing.
        /// </summary>
        private System.Windows.Forms.RadioButton rbMPIAsWeldedLocalDressing;
        /// <summary>
        /// MPI as welded with poor profile.
        /// </summary>
        private System.Windows.Forms.RadioButton rbMPIAsWeldedPoorProfile;
        /// <summary>
        /// PT for castings.
        /// </summary>
        private System.Windows.Forms.RadioButton rbPTCasting;
        /// <summary>
        /// PT for machined.
        /// </summary>
        private System.Windows.Forms.RadioButton rbPTMachined;
        /// <summary>
        /// Pt for as welded.
        /// </summary>
        private System.Windows.Forms.RadioButton rbPTAsWelded;
        /// <summary>
        /// ET.
        /// </summary>
        private System.Windows.Forms.RadioButton rbET;
        /// <summary>
        /// ACFM.
        /// </summary>
        private System.Windows.Forms.RadioButton rbACFM;
        /// <summary>
        /// Results layouts.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpResults;

        /// <summary>
        /// Material group box.
        /// </summary>
        private System.Windows.Forms.GroupBox gxMaterial;
        /// <summary>
        /// Material Layout.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpMaterial;
        /// <summary>
        /// Ferritic steel material.
        /// </summary>
        private System.Windows.Forms.RadioButton rbFineGrainedSteels;
        /// <summary>
        /// Austenitic steel material.
        /// </summary>
        private System.Windows.Forms.RadioButton rbAusteniticSteels;
        /// <summary>
        /// Aluminium material.
        /// </summary>
        private System.Windows.Forms.RadioButton rbAluminiumAlloys;
        /// <summary>
        /// Other metallic material.
        /// </summary>
        private System.Windows.Forms.RadioButton rbOtherMetallicMaterials;
        /// <summary>
        /// Wall thickness group box.
        /// </summary>
        private System.Windows.Forms.GroupBox gbxWallThickness;
        /// <summary>
        /// Wall thickness layout.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpWallThickness;
        /// <summary>
        /// Wall thickness radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rb1025;
        /// <summary>
        /// Wall thickness radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton rbUnlimited;

        /// <summary>
        /// Constructor for the form.
        /// </summary>
        /// <param name="bdm">Reference to the basic data model.</param>
        public TKBS7910AnnexTToolkit(BasicDataModel bdm)
        {
            _currentCase = bdm.CurrentAssessment;
            _scheme = _currentCase.UnitSystem;

            // ReadXml must run first: it fills _tkdata, which the calculation object below is
            // built on.
            ReadXml();
            _tk = new BS7910AnnexT(_tkdata);
            _tkdata.UnitScheme = _currentCase.UnitSystem;

            // Required for Windows Form Designer support.
            this.InitializeComponent();
            this.SetUnitLabelsToScheme(_scheme);
            this.Icon = Resources.CW5ProgramIcon;
            // InitializeComponent has to run before this, because LayoutScreen sets the state of
            // the controls it creates.
            LayoutScreen();
        }

        /// <summary>
        /// Method to read the toolkit data from the XML dictionary.
        /// </summary>
        private void ReadXml()
        {
            // On first use for this case, the default settings are serialized and stored under
            // XMLIdentifier, so the read below always finds an entry. The working copy is always
            // deserialized from the dictionary, so edits reach the case only when WriteXml runs.
            _tkdata = new BS7910AnnexTToolkitData();
            string xml = string.Empty;

            if (!_currentCase.ToolkitData.ContainsKey(XMLIdentifier))
            {
                XmlObjectSerializer<BS7910AnnexTToolkitData>.WriteToXml(_tkdata, ref xml);
                _currentCase.ToolkitData.Add(XMLIdentifier, xml);
            }
            _tkdata = XmlObjectSerializer<BS7910AnnexTToolkitData>.ReadFromXml(_currentCase.ToolkitData[XMLIdentifier]);
        }

        /// <summary>
        /// Method to write the toolkit data to the Xml dictionary.
        /// </summary>
        private void WriteXml()
        {
            string xml = string.Empty;

            XmlObjectSerializer<BS7910AnnexTToolkitData>.WriteToXml(_tkdata, ref xml);
            // The indexer replaces the entry stored by ReadXml, or adds one if it is missing.
            _currentCase.ToolkitData[XMLIdentifier] = xml;
        }

        /// <summary>
        /// Method to set the results displayed on the screen.
        /// </summary>
        private void SetResults()
        {
            // Passing None gives the row labels, and passing the chosen method gives the values.
            // Each label gets one read-only box in column 1. If the method returns null, every box
            // is left empty. Otherwise the values array must be at least as long as the labels
            // array.
            string[] names = _tk.GetResultStrings(_tkdata.FlawType, AnnexTNDTMethod.TableDescriptor);
            string[] results = _tk.GetResultStrings(_tkdata.FlawType, _tkdata.NDTMethod);
            tlpResults.SuspendLayout();
            // The rows are rebuilt from scratch on every layout pass, so the row count follows the
            // current flaw type.
            tlpResults.Controls.Clear();
            for (int i = 0; i < names.Length; i++)
            {
                tlpResults.Controls.Add(new Label() { Text = names[i], Anchor = AnchorStyles.Left, AutoSize = true }, 0, i);
                string resultString = string.Empty;
                if (results != null)
                {
                    resultString = results[i];
                }
                TextEdit tb = new TextEdit() { Text = resultString, Anchor = AnchorStyles.Left, Dock = DockStyle.Fill, AutoSize = true };
                tb.Properties.ReadOnly = true;
                tlpResults.Controls.Add(tb, 1, i);
            }
            tlpResults.ResumeLayout();
        }

        /// <summary>
        /// Method to layout the screen, so that only relevant methods are enabled.
        /// </summary>
        private void LayoutScreen()
        {
            // Setting Checked on a radio button below raises CheckedChanged when its state
            // actually changes. The handlers then record the value and call LayoutScreen again.
            // The nested call stops once the stored values match the buttons, because unchanged
            // buttons raise no event.
            SuspendLayout();

            tlpNDTMethod.SuspendLayout();
            rbFineGrainedSteels.Checked = _tkdata.Material == AnnexTMaterial.FineGrainedSteels;
            rbAusteniticSteels.Checked = _tkdata.Material == AnnexTMaterial.AusteniticSteels;
            rbAluminiumAlloys.Checked = _tkdata.Material == AnnexTMaterial.AluminiumAlloys;
            rbOtherMetallicMaterials.Checked = _tkdata.Material == AnnexTMaterial.OtherMetallicAlloys;

            rbEmbedded.Checked = _tkdata.FlawType == AnnexTFlawType.SubSurface;
            rbBackSurface.Checked = _tkdata.FlawType == AnnexTFlawType.BackSurface;
            rbNearSurface.Checked = _tkdata.FlawType == AnnexTFlawType.AccessibleSurface;

            // Austenitic and other metallic materials, and flaws away from the accessible surface,
            // always show the 10-25 mm option. If this changes the button,
            // WallThickness_CheckedChanged stores From10To25, so the saved data follows the screen.
            rb1025.Checked = _tkdata.WallThickness == AnnexTWallThickness.limited_10to25mm || _tkdata.Material == AnnexTMaterial.AusteniticSteels || _tkdata.Material == AnnexTMaterial.OtherMetallicAlloys
                || _tkdata.FlawType != AnnexTFlawType.AccessibleSurface;
            rbUnlimited.Checked = _tkdata.WallThickness == AnnexTWallThickness.unlimited;

            // No limit can be chosen only for fine grained ferritic steel or aluminium with an
            // accessible-surface flaw.
            rbUnlimited.Enabled = (_tkdata.Material == AnnexTMaterial.FineGrainedSteels || _tkdata.Material == AnnexTMaterial.AluminiumAlloys)
                && _tkdata.FlawType == AnnexTFlawType.AccessibleSurface;

            // make sure that a visible method is selected.
            if (!_tk.MethodVisible(_tkdata.NDTMethod))
            {
                // Enum.GetValues returns the values in ascending order, so the first visible one
                // wins. If none is visible, the stored method is kept.
                foreach (AnnexTNDTMethod m in Enum.GetValues(typeof(AnnexTNDTMethod)))
                {
                    if (_tk.MethodVisible(m))
                    {
                        _tkdata.NDTMethod = m;
                        break;
                    }
                }
            }
            // This must come after the fallback above, so that exactly the replacement method is
            // shown as checked.
            rbConventionalUT.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.ConventionalUT;
            rbFocusedPhasedArray.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.FocussedPhasedArray;
            rbZonalAUT.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.ZonalAUT;
            rbTOFD.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.TOFD;
            rbRT.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.RT;
            rbMPIMachined.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.MPI_Machined;
            rbMPIAsWeldedLocalDressing.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.MPI_AsWelded_LocalDressing;
            rbMPIAsWeldedPoorProfile.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.MPI_AsWelded_PoorProfile;
            rbPTCasting.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.PT_Casting;
            rbPTMachined.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.PT_Machined;
            rbPTAsWelded.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.PT_AsWelded;
            rbET.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.ET;
            rbACFM.Checked = _tkdata.NDTMethod == AnnexTNDTMethod.ACFM;

            // Enabled is set together with Visible, so a hidden method cannot take focus or be
            // chosen by keyboard.
            rbConventionalUT.Enabled = rbConventionalUT.Visible = _tk.MethodVisible(AnnexTNDTMethod.ConventionalUT);
            rbFocusedPhasedArray.Enabled = rbFocusedPhasedArray.Visible = _tk.MethodVisible(AnnexTNDTMethod.FocussedPhasedArray);
            rbZonalAUT.Enabled = rbZonalAUT.Visible = _tk.MethodVisible(AnnexTNDTMethod.ZonalAUT);
            rbTOFD.Enabled = rbTOFD.Visible = _tk.MethodVisible(AnnexTNDTMethod.TOFD);
            rbRT.Enabled = rbRT.Visible = _tk.MethodVisible(AnnexTNDTMethod.RT);
            rbMPIMachined.Enabled = rbMPIMachined.Visible = _tk.MethodVisible(AnnexTNDTMethod.MPI_Machined);
            rbMPIAsWeldedLocalDressing.Enabled = rbMPIAsWeldedLocalDressing.Visible = _tk.MethodVisible(AnnexTNDTMethod.MPI_AsWelded_LocalDressing);
            rbMPIAsWeldedPoorProfile.Enabled = rbMPIAsWeldedPoorProfile.Visible = _tk.MethodVisible(AnnexTNDTMethod.MPI_AsWelded_PoorProfile);
            rbPTCasting.Enabled = rbPTCasting.Visible = _tk.MethodVisible(AnnexTNDTMethod.PT_Casting);
            rbPTMachined.Enabled = rbPTMachined.Visible = _tk.MethodVisible(AnnexTNDTMethod.PT_Machined);
            rbPTAsWelded.Enabled = rbPTAsWelded.Visible = _tk.MethodVisible(AnnexTNDTMethod.PT_AsWelded);
            rbET.Enabled = rbET.Visible = _tk.MethodVisible(AnnexTNDTMethod.ET);
            rbACFM.Enabled = rbACFM.Visible = _tk.MethodVisible(AnnexTNDTMethod.ACFM);

            // The results depend on the method settled above, so they are refreshed after it.
            SetResults();
            tlpNDTMethod.ResumeLayout();

            ResumeLayout();
        }

        /// <summary>
        /// Clicked handler for OK button.
        /// </summary>
        /// <param name="sender">Reference tot he button.</param>
        /// <param name="e">Event arguments.</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the OK button saves. Closing the form any other way leaves the stored settings
            // as they were before it opened.
            WriteXml();
            this.Close();
        }

        /// <summary>
        /// Event handler for when a method is selected.
        /// </summary>
        /// <param name="sender">Reference to the radio button.</param>
        /// <param name="e">Event arguments.</param>
        private void Method_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            // Changing the selection raises CheckedChanged on both the button being cleared and
            // the one being set. Only the newly checked button should update the data and trigger
            // a relayout.
            if (!rb.Checked) return;

            if (rb == rbConventionalUT)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.ConventionalUT;
            }
            else if (rb == rbFocusedPhasedArray)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.FocussedPhasedArray;
            }
            else if (rb == rbZonalAUT)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.ZonalAUT;
            }
            else if (rb == rbTOFD)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.TOFD;
            }
            else if (rb == rbRT)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.RT;
            }
            else if (rb == rbMPIMachined)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.MPI_Machined;
            }
            else if (rb == rbMPIAsWeldedLocalDressing)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.MPI_AsWelded_LocalDressing;
            }
            else if (rb == rbMPIAsWeldedPoorProfile)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.MPI_AsWelded_PoorProfile;
            }
            else if (rb == rbPTCasting)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.PT_Casting;
            }
            else if (rb == rbPTMachined)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.PT_Machined;
            }
            else if (rb == rbPTAsWelded)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.PT_AsWelded;
            }
            else if (rb == rbET)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.ET;
            }
            else if (rb == rbACFM)
            {
                _tkdata.NDTMethod = AnnexTNDTMethod.ACFM;
            }

            // The method does not change which methods are visible. The relayout is still needed
            // so that the results grid reflects it.
            LayoutScreen();
        }

        /// <summary>
        /// Event handler for when a location is selected.
        /// </summary>
        /// <param name="sender">Reference to the radio button.</param>
        /// <param name="e">Event arguments.</param>
        private void Location_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            // Only the newly checked location proceeds, which avoids a second relayout for the
            // button being cleared.
            if (!rb.Checked) return;

            if (rb == rbEmbedded)
            {
                _tkdata.FlawType = AnnexTFlawType.SubSurface;
            }
            else if (rb == rbBackSurface)
            {
                _tkdata.FlawType = AnnexTFlawType.BackSurface;
            }
            else if (rb == rbNearSurface)
            {
                _tkdata.FlawType = AnnexTFlawType.AccessibleSurface;
            }
            // Location decides which methods are visible and whether No limit is enabled, so the
            // whole screen is rebuilt.
            LayoutScreen();
        }

        /// <summary>
        /// Event handler for when a material is selected.
        /// </summary>
        /// <param name="sender">Reference to the radio button.</param>
        /// <param name="e">Event arguments.</param>
        private void Material_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            // Some material buttons raise this from Click and others from CheckedChanged. A
            // RadioButton is already checked when Click fires, so this test works for both.
            if (!rb.Checked) return;

            if (rb == rbFineGrainedSteels)
            {
                _tkdata.Material = AnnexTMaterial.FineGrainedSteels;
            }
            else if (rb == rbAusteniticSteels)
            {
                _tkdata.Material = AnnexTMaterial.AusteniticSteels;
            }
            else if (rb == rbAluminiumAlloys)
            {
                _tkdata.Material = AnnexTMaterial.AluminiumAlloys;
            }
            else if (rb == rbOtherMetallicMaterials)
            {
                _tkdata.Material = AnnexTMaterial.OtherMetallicAlloys;
            }
            // The material decides the wall-thickness options and the visible methods, so the
            // whole screen is rebuilt.
            LayoutScreen();
        }

        /// <summary>
        /// Event handler for when a wall thiclness is selected.
        /// </summary>
        /// <param name="sender">Reference to the radio button.</param>
        /// <param name="e">Event arguments.</param>
        private void WallThickness_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            // Only the newly checked thickness proceeds.
            if (!rb.Checked) return;

            if (rb == rb1025)
            {
                _tkdata.WallThickness = AnnexTWallThickness.limited_10to25mm;
            }
            else if (rb == rbUnlimited)
            {
                _tkdata.WallThickness = AnnexTWallThickness.unlimited;
            }
            LayoutScreen();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpLayout = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.gbxDefectType = new System.Windows.Forms.GroupBox();
            this.tlpDefectType = new System.Windows.Forms.TableLayoutPanel();
            this.rbEmbedded = new System.Windows.Forms.RadioButton();
            this.rbBackSurface = new System.Windows.Forms.RadioButton();
            this.rbNearSurface = new System.Windows.Forms.RadioButton();
            this.gbxNDTMethod = new System.Windows.Forms.GroupBox();
            this.tlpNDTMethod = new System.Windows.Forms.TableLayoutPanel();
            this.rbConventionalUT = new System.Windows.Forms.RadioButton();
            this.rbFocusedPhasedArray = new System.Windows.Forms.RadioButton();
            this.rbZonalAUT = new System.Windows.Forms.RadioButton();
            this.rbTOFD = new System.Windows.Forms.RadioButton();
            this.rbRT = new System.Windows.Forms.RadioButton();
            this.rbMPIMachined = new System.Windows.Forms.RadioButton();
            this.rbMPIAsWeldedLocalDressing = new System.Windows.Forms.RadioButton();
            this.rbMPIAsWeldedPoorProfile = new System.Windows.Forms.RadioButton();
            this.rbPTCasting = new System.Windows.Forms.RadioButton();
            this.rbPTMachined = new System.Windows.Forms.RadioButton();
            this.rbPTAsWelded = new System.Windows.Forms.RadioButton();
            this.rbET = new System.Windows.Forms.RadioButton();
            this.rbACFM = new System.Windows.Forms.RadioButton();
            this.tlpResults = new System.Windows.Forms.TableLayoutPanel();
            this.gxMaterial = new System.Windows.Forms.GroupBox();
            this.tlpMaterial = new System.Windows.Forms.TableLayoutPanel();
            this.rbFineGrainedSteels = new System.Windows.Forms.RadioButton();
            this.rbAusteniticSteels = new System.Windows.Forms.RadioButton();
            this.rbAluminiumAlloys = new System.Windows.Forms.RadioButton();
            this.rbOtherMetallicMaterials = new System.Windows.Forms.RadioButton();
            this.gbxWallThickness = new System.Windows.Forms.GroupBox();
            this.tlpWallThickness = new System.Windows.Forms.TableLayoutPanel();
            this.rb1025 = new System.Windows.Forms.RadioButton();
            this.rbUnlimited = new System.Windows.Forms.RadioButton();
            this.tlpLayout.SuspendLayout();
            this.gbxDefectType.SuspendLayout();
            this.tlpDefectType.SuspendLayout();
            this.gbxNDTMethod.SuspendLayout();
            this.tlpNDTMethod.SuspendLayout();
            this.gxMaterial.SuspendLayout();
            this.tlpMaterial.SuspendLayout();
            this.gbxWallThickness.SuspendLayout();
            this.tlpWallThickness.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpLayout
            // 
            this.tlpLayout.AutoSize = true;
            this.tlpLayout.ColumnCount = 2;
            this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpLayout.Controls.Add(this.btnOk, 0, 5);
            this.tlpLayout.Controls.Add(this.gbxDefectType, 0, 1);
            this.tlpLayout.Controls.Add(this.gbxNDTMethod, 0, 3);
            this.tlpLayout.Controls.Add(this.tlpResults, 0, 4);
            this.tlpLayout.Controls.Add(this.gxMaterial, 0, 0);
            this.tlpLayout.Controls.Add(this.gbxWallThickness, 0, 2);
            this.tlpLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLayout.Location = new System.Drawing.Point(0, 0);
            this.tlpLayout.Name = "tlpLayout";
            this.tlpLayout.RowCount = 6;
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpLayout.Size = new System.Drawing.Size(602, 426);
            this.tlpLayout.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnOk.Location = new System.Drawing.Point(240, 297);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbxDefectType
            // 
            this.gbxDefectType.AutoSize = true;
            this.gbxDefectType.Controls.Add(this.tlpDefectType);
            this.gbxDefectType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxDefectType.Location = new System.Drawing.Point(3, 52);
            this.gbxDefectType.Name = "gbxDefectType";
            this.gbxDefectType.Size = new System.Drawing.Size(550, 43);
            this.gbxDefectType.TabIndex = 1;
            this.gbxDefectType.TabStop = false;
            this.gbxDefectType.Text = "Defect location";
            // 
            // tlpDefectType
            // 
            this.tlpDefectType.AutoSize = true;
            this.tlpDefectType.ColumnCount = 4;
            this.tlpDefectType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDefectType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDefectType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDefectType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDefectType.Controls.Add(this.rbEmbedded, 0, 0);
            this.tlpDefectType.Controls.Add(this.rbBackSurface, 1, 0);
            this.tlpDefectType.Controls.Add(this.rbNearSurface, 2, 0);
            this.tlpDefectType.Dock = System.Windows.Forms.DockStyle.None;
            this.tlpDefectType.Location = new System.Drawing.Point(3, 17);
            this.tlpDefectType.Name = "tlpDefectType";
            this.tlpDefectType.RowCount = 2;
            this.tlpDefectType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDefectType.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDefectType.Size = new System.Drawing.Size(544, 23);
            this.tlpDefectType.TabIndex = 0;
            // 
            // rbEmbedded
            // 
            this.rbEmbedded.AutoSize = true;
            this.rbEmbedded.Location = new System.Drawing.Point(3, 3);
            this.rbEmbedded.Name = "rbEmbedded";
            this.rbEmbedded.Size = new System.Drawing.Size(82, 17);
            this.rbEmbedded.TabIndex = 0;
            this.rbEmbedded.TabStop = true;
            this.rbEmbedded.Text = "Sub surface";
            this.rbEmbedded.UseVisualStyleBackColor = true;
            this.rbEmbedded.CheckedChanged += new System.EventHandler(this.Location_CheckedChanged);
            // 
            // rbBackSurface
            // 
            this.rbBackSurface.AutoSize = true;
            this.rbBackSurface.Location = new System.Drawing.Point(91, 3);
            this.rbBackSurface.Name = "rbBackSurface";
            this.rbBackSurface.Size = new System.Drawing.Size(86, 17);
            this.rbBackSurface.TabIndex = 1;
            this.rbBackSurface.TabStop = true;
            this.rbBackSurface.Text = "Back surface";
            this.rbBackSurface.UseVisualStyleBackColor = true;
            this.rbBackSurface.CheckedChanged += new System.EventHandler(this.Location_CheckedChanged);
            // 
            // rbNearSurface
            // 
            this.rbNearSurface.AutoSize = true;
            this.rbNearSurface.Location = new System.Drawing.Point(183, 3);
            this.rbNearSurface.Name = "rbNearSurface";
            this.rbNearSurface.Size = new System.Drawing.Size(113, 17);
            this.rbNearSurface.TabIndex = 2;
            this.rbNearSurface.TabStop = true;
            this.rbNearSurface.Text = "Accessible surface";
            this.rbNearSurface.UseVisualStyleBackColor = true;
            this.rbNearSurface.CheckedChanged += new System.EventHandler(this.Location_CheckedChanged);
            // 
            // gbxNDTMethod
            // 
            this.gbxNDTMethod.AutoSize = true;
            this.gbxNDTMethod.Controls.Add(this.tlpNDTMethod);
            this.gbxNDTMethod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxNDTMethod.Location = new System.Drawing.Point(3, 150);
            this.gbxNDTMethod.Name = "gbxNDTMethod";
            this.gbxNDTMethod.Size = new System.Drawing.Size(550, 135);
            this.gbxNDTMethod.TabIndex = 3;
            this.gbxNDTMethod.TabStop = false;
            this.gbxNDTMethod.Text = "NDT method";
            // 
            // tlpNDTMethod
            // 
            this.tlpNDTMethod.AutoSize = true;
            this.tlpNDTMethod.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpNDTMethod.ColumnCount = 3;
            this.tlpNDTMethod.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNDTMethod.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNDTMethod.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpNDTMethod.Controls.Add(this.rbConventionalUT, 0, 0);
            this.tlpNDTMethod.Controls.Add(this.rbFocusedPhasedArray, 1, 0);
            this.tlpNDTMethod.Controls.Add(this.rbZonalAUT, 2, 0);
            this.tlpNDTMethod.Controls.Add(this.rbTOFD, 0, 1);
            this.tlpNDTMethod.Controls.Add(this.rbRT, 1, 1);
            this.tlpNDTMethod.Controls.Add(this.rbMPIMachined, 0, 2);
            this.tlpNDTMethod.Controls.Add(this.rbMPIAsWeldedLocalDressing, 1, 2);
            this.tlpNDTMethod.Controls.Add(this.rbMPIAsWeldedPoorProfile, 2, 2);
            this.tlpNDTMethod.Controls.Add(this.rbPTCasting, 0, 3);
            this.tlpNDTMethod.Controls.Add(this.rbPTMachined, 1, 3);
            this.tlpNDTMethod.Controls.Add(this.rbPTAsWelded, 2, 3);
            this.tlpNDTMethod.Controls.Add(this.rbET, 0, 4);
            this.tlpNDTMethod.Controls.Add(this.rbACFM, 1, 4);
            this.tlpNDTMethod.Dock = System.Windows.Forms.DockStyle.None;
            this.tlpNDTMethod.Location = new System.Drawing.Point(3, 17);
            this.tlpNDTMethod.Name = "tlpNDTMethod";
            this.tlpNDTMethod.RowCount = 5;
            this.tlpNDTMethod.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNDTMethod.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNDTMethod.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNDTMethod.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNDTMethod.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNDTMethod.Size = new System.Drawing.Size(544, 115);
            this.tlpNDTMethod.TabIndex = 0;
            // 
            // rbConventionalUT
            // 
            this.rbConventionalUT.AutoSize = true;
            this.rbConventionalUT.Location = new System.Drawing.Point(3, 3);
            this.rbConventionalUT.Name = "rbConventionalUT";
            this.rbConventionalUT.Size = new System.Drawing.Size(104, 17);
            this.rbConventionalUT.TabIndex = 0;
            this.rbConventionalUT.TabStop = true;
            this.rbConventionalUT.Text = "Conventional UT";
            this.rbConventionalUT.UseVisualStyleBackColor = true;
            this.rbConventionalUT.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbFocusedPhasedArray
            // 
            this.rbFocusedPhasedArray.AutoSize = true;
            this.rbFocusedPhasedArray.Location = new System.Drawing.Point(158, 3);
            this.rbFocusedPhasedArray.Name = "rbFocusedPhasedArray";
            this.rbFocusedPhasedArray.Size = new System.Drawing.Size(132, 17);
            this.rbFocusedPhasedArray.TabIndex = 1;
            this.rbFocusedPhasedArray.TabStop = true;
            this.rbFocusedPhasedArray.Text = "Focused phased array";
            this.rbFocusedPhasedArray.UseVisualStyleBackColor = true;
            this.rbFocusedPhasedArray.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbZonalAUT
            // 
            this.rbZonalAUT.AutoSize = true;
            this.rbZonalAUT.Location = new System.Drawing.Point(357, 3);
            this.rbZonalAUT.Name = "rbZonalAUT";
            this.rbZonalAUT.Size = new System.Drawing.Size(74, 17);
            this.rbZonalAUT.TabIndex = 2;
            this.rbZonalAUT.TabStop = true;
            this.rbZonalAUT.Text = "Zonal AUT";
            this.rbZonalAUT.UseVisualStyleBackColor = true;
            this.rbZonalAUT.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbTOFD
            // 
            this.rbTOFD.AutoSize = true;
            this.rbTOFD.Location = new System.Drawing.Point(3, 26);
            this.rbTOFD.Name = "rbTOFD";
            this.rbTOFD.Size = new System.Drawing.Size(52, 17);
            this.rbTOFD.TabIndex = 3;
            this.rbTOFD.TabStop = true;
            this.rbTOFD.Text = "TOFD";
            this.rbTOFD.UseVisualStyleBackColor = true;
            this.rbTOFD.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbRT
            // 
            this.rbRT.AutoSize = true;
            this.rbRT.Location = new System.Drawing.Point(158, 26);
            this.rbRT.Name = "rbRT";
            this.rbRT.Size = new System.Drawing.Size(38, 17);
            this.rbRT.TabIndex = 4;
            this.rbRT.TabStop = true;
            this.rbRT.Text = "RT";
            this.rbRT.UseVisualStyleBackColor = true;
            this.rbRT.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbMPIMachined
            // 
            this.rbMPIMachined.AutoSize = true;
            this.rbMPIMachined.Location = new System.Drawing.Point(3, 49);
            this.rbMPIMachined.Name = "rbMPIMachined";
            this.rbMPIMachined.Size = new System.Drawing.Size(149, 17);
            this.rbMPIMachined.TabIndex = 6;
            this.rbMPIMachined.TabStop = true;
            this.rbMPIMachined.Text = "MPI (Machined or ground)";
            this.rbMPIMachined.UseVisualStyleBackColor = true;
            this.rbMPIMachined.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbMPIAsWeldedLocalDressing
            // 
            this.rbMPIAsWeldedLocalDressing.AutoSize = true;
            this.rbMPIAsWeldedLocalDressing.Location = new System.Drawing.Point(158, 49);
            this.rbMPIAsWeldedLocalDressing.Name = "rbMPIAsWeldedLocalDressing";
            this.rbMPIAsWeldedLocalDressing.Size = new System.Drawing.Size(193, 17);
            this.rbMPIAsWeldedLocalDressing.TabIndex = 7;
            this.rbMPIAsWeldedLocalDressing.TabStop = true;
            this.rbMPIAsWeldedLocalDressing.Text = "MPI (As welded with local dressing)";
            this.rbMPIAsWeldedLocalDressing.UseVisualStyleBackColor = true;
            this.rbMPIAsWeldedLocalDressing.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbMPIAsWeldedPoorProfile
            // 
            this.rbMPIAsWeldedPoorProfile.AutoSize = true;
            this.rbMPIAsWeldedPoorProfile.Location = new System.Drawing.Point(357, 49);
            this.rbMPIAsWeldedPoorProfile.Name = "rbMPIAsWeldedPoorProfile";
            this.rbMPIAsWeldedPoorProfile.Size = new System.Drawing.Size(184, 17);
            this.rbMPIAsWeldedPoorProfile.TabIndex = 8;
            this.rbMPIAsWeldedPoorProfile.TabStop = true;
            this.rbMPIAsWeldedPoorProfile.Text = "MPI (As welded with poor profile)";
            this.rbMPIAsWeldedPoorProfile.UseVisualStyleBackColor = true;
            this.rbMPIAsWeldedPoorProfile.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbPTCasting
            // 
            this.rbPTCasting.AutoSize = true;
            this.rbPTCasting.Location = new System.Drawing.Point(3, 72);
            this.rbPTCasting.Name = "rbPTCasting";
            this.rbPTCasting.Size = new System.Drawing.Size(84, 17);
            this.rbPTCasting.TabIndex = 9;
            this.rbPTCasting.TabStop = true;
            this.rbPTCasting.Text = "PT (Casting)";
            this.rbPTCasting.UseVisualStyleBackColor = true;
            this.rbPTCasting.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbPTMachined
            // 
            this.rbPTMachined.AutoSize = true;
            this.rbPTMachined.Location = new System.Drawing.Point(158, 72);
            this.rbPTMachined.Name = "rbPTMachined";
            this.rbPTMachined.Size = new System.Drawing.Size(173, 17);
            this.rbPTMachined.TabIndex = 10;
            this.rbPTMachined.TabStop = true;
            this.rbPTMachined.Text = "PT (Machined or ground welds)";
            this.rbPTMachined.UseVisualStyleBackColor = true;
            this.rbPTMachined.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbPTAsWelded
            // 
            this.rbPTAsWelded.AutoSize = true;
            this.rbPTAsWelded.Location = new System.Drawing.Point(357, 72);
            this.rbPTAsWelded.Name = "rbPTAsWelded";
            this.rbPTAsWelded.Size = new System.Drawing.Size(97, 17);
            this.rbPTAsWelded.TabIndex = 11;
            this.rbPTAsWelded.TabStop = true;
            this.rbPTAsWelded.Text = "PT (As welded)";
            this.rbPTAsWelded.UseVisualStyleBackColor = true;
            this.rbPTAsWelded.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbET
            // 
            this.rbET.AutoSize = true;
            this.rbET.Location = new System.Drawing.Point(3, 95);
            this.rbET.Name = "rbET";
            this.rbET.Size = new System.Drawing.Size(37, 17);
            this.rbET.TabIndex = 12;
            this.rbET.TabStop = true;
            this.rbET.Text = "ET";
            this.rbET.UseVisualStyleBackColor = true;
            this.rbET.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // rbACFM
            // 
            this.rbACFM.AutoSize = true;
            this.rbACFM.Location = new System.Drawing.Point(158, 95);
            this.rbACFM.Name = "rbACFM";
            this.rbACFM.Size = new System.Drawing.Size(53, 17);
            this.rbACFM.TabIndex = 13;
            this.rbACFM.TabStop = true;
            this.rbACFM.Text = "ACFM";
            this.rbACFM.UseVisualStyleBackColor = true;
            this.rbACFM.CheckedChanged += new System.EventHandler(this.Method_CheckedChanged);
            // 
            // tlpResults
            // 
            this.tlpResults.AutoSize = true;
            this.tlpResults.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpResults.ColumnCount = 3;
            this.tlpResults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpResults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpResults.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpResults.Location = new System.Drawing.Point(3, 291);
            this.tlpResults.Name = "tlpResults";
            this.tlpResults.RowCount = 6;
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpResults.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpResults.Size = new System.Drawing.Size(550, 1);
            this.tlpResults.TabIndex = 4;
            // 
            // gxMaterial
            // 
            this.gxMaterial.AutoSize = true;
            this.gxMaterial.Controls.Add(this.tlpMaterial);
            this.gxMaterial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gxMaterial.Location = new System.Drawing.Point(3, 3);
            this.gxMaterial.Name = "gxMaterial";
            this.gxMaterial.Size = new System.Drawing.Size(550, 43);
            this.gxMaterial.TabIndex = 0;
            this.gxMaterial.TabStop = false;
            this.gxMaterial.Text = "Material";
            // 
            // tlpMaterial
            // 
            this.tlpMaterial.AutoSize = true;
            this.tlpMaterial.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMaterial.ColumnCount = 5;
            this.tlpMaterial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMaterial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMaterial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMaterial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMaterial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMaterial.Controls.Add(this.rbFineGrainedSteels, 0, 0);
            this.tlpMaterial.Controls.Add(this.rbAusteniticSteels, 1, 0);
            this.tlpMaterial.Controls.Add(this.rbAluminiumAlloys, 2, 0);
            this.tlpMaterial.Controls.Add(this.rbOtherMetallicMaterials, 3, 0);
            this.tlpMaterial.Dock = System.Windows.Forms.DockStyle.None;
            this.tlpMaterial.Location = new System.Drawing.Point(3, 17);
            this.tlpMaterial.Name = "tlpMaterial";
            this.tlpMaterial.RowCount = 2;
            this.tlpMaterial.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMaterial.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMaterial.Size = new System.Drawing.Size(544, 23);
            this.tlpMaterial.TabIndex = 0;
            // 
            // rbFineGrainedSteels
            // 
            this.rbFineGrainedSteels.AutoSize = true;
            this.rbFineGrainedSteels.Location = new System.Drawing.Point(3, 3);
            this.rbFineGrainedSteels.Name = "rbFineGrainedSteels";
            this.rbFineGrainedSteels.Size = new System.Drawing.Size(149, 17);
            this.rbFineGrainedSteels.TabIndex = 0;
            this.rbFineGrainedSteels.TabStop = true;
            this.rbFineGrainedSteels.Text = "Fine grained ferritic steels";
            this.rbFineGrainedSteels.UseVisualStyleBackColor = true;
            this.rbFineGrainedSteels.Click += new System.EventHandler(this.Material_CheckedChanged);
            // 
            // rbAusteniticSteels
            // 
            this.rbAusteniticSteels.AutoSize = true;
            this.rbAusteniticSteels.Location = new System.Drawing.Point(158, 3);
            this.rbAusteniticSteels.Name = "rbAusteniticSteels";
            this.rbAusteniticSteels.Size = new System.Drawing.Size(103, 17);
            this.rbAusteniticSteels.TabIndex = 1;
            this.rbAusteniticSteels.TabStop = true;
            this.rbAusteniticSteels.Text = "Austenitic steels";
            this.rbAusteniticSteels.UseVisualStyleBackColor = true;
            this.rbAusteniticSteels.Click += new System.EventHandler(this.Material_CheckedChanged);
            // 
            // rbAluminiumAlloys
            // 
            this.rbAluminiumAlloys.AutoSize = true;
            this.rbAluminiumAlloys.Location = new System.Drawing.Point(267, 3);
            this.rbAluminiumAlloys.Name = "rbAluminiumAlloys";
            this.rbAluminiumAlloys.Size = new System.Drawing.Size(102, 17);
            this.rbAluminiumAlloys.TabIndex = 2;
            this.rbAluminiumAlloys.TabStop = true;
            this.rbAluminiumAlloys.Text = "Aluminium alloys";
            this.rbAluminiumAlloys.UseVisualStyleBackColor = true;
            this.rbAluminiumAlloys.CheckedChanged += new System.EventHandler(this.Material_CheckedChanged);
            // 
            // rbOtherMetallicMaterials
            // 
            this.rbOtherMetallicMaterials.AutoSize = true;
            this.rbOtherMetallicMaterials.Location = new System.Drawing.Point(375, 3);
            this.rbOtherMetallicMaterials.Name = "rbOtherMetallicMaterials";
            this.rbOtherMetallicMaterials.Size = new System.Drawing.Size(137, 17);
            this.rbOtherMetallicMaterials.TabIndex = 3;
            this.rbOtherMetallicMaterials.TabStop = true;
            this.rbOtherMetallicMaterials.Text = "Other metallic materials";
            this.rbOtherMetallicMaterials.UseVisualStyleBackColor = true;
            this.rbOtherMetallicMaterials.Click += new System.EventHandler(this.Material_CheckedChanged);
            // 
            // gbxWallThickness
            // 
            this.gbxWallThickness.AutoSize = true;
            this.gbxWallThickness.Controls.Add(this.tlpWallThickness);
            this.gbxWallThickness.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxWallThickness.Location = new System.Drawing.Point(3, 101);
            this.gbxWallThickness.Name = "gbxWallThickness";
            this.gbxWallThickness.Size = new System.Drawing.Size(550, 43);
            this.gbxWallThickness.TabIndex = 2;
            this.gbxWallThickness.TabStop = false;
            this.gbxWallThickness.Text = "Wall thickness";
            // 
            // tlpWallThickness
            // 
            this.tlpWallThickness.AutoSize = true;
            this.tlpWallThickness.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpWallThickness.ColumnCount = 2;
            this.tlpWallThickness.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWallThickness.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpWallThickness.Controls.Add(this.rb1025, 0, 0);
            this.tlpWallThickness.Controls.Add(this.rbUnlimited, 1, 0);
            this.tlpWallThickness.Dock = System.Windows.Forms.DockStyle.None;
            this.tlpWallThickness.Location = new System.Drawing.Point(3, 17);
            this.tlpWallThickness.Name = "tlpWallThickness";
            this.tlpWallThickness.RowCount = 1;
            this.tlpWallThickness.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpWallThickness.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tlpWallThickness.Size = new System.Drawing.Size(544, 23);
            this.tlpWallThickness.TabIndex = 0;
            // 
            // rb1025
            // 
            this.rb1025.AutoSize = true;
            this.rb1025.Location = new System.Drawing.Point(3, 3);
            this.rb1025.Name = "rb1025";
            this.rb1025.Size = new System.Drawing.Size(91, 17);
            this.rb1025.TabIndex = 0;
            this.rb1025.TabStop = true;
            this.rb1025.Text = "10mm - 25mm";
            this.rb1025.UseVisualStyleBackColor = true;
            this.rb1025.CheckedChanged += new System.EventHandler(this.WallThickness_CheckedChanged);
            // 
            // rbUnlimited
            // 
            this.rbUnlimited.AutoSize = true;
            this.rbUnlimited.Location = new System.Drawing.Point(100, 3);
            this.rbUnlimited.Name = "rbUnlimited";
            this.rbUnlimited.Size = new System.Drawing.Size(59, 17);
            this.rbUnlimited.TabIndex = 1;
            this.rbUnlimited.TabStop = true;
            this.rbUnlimited.Text = "No limit";
            this.rbUnlimited.UseVisualStyleBackColor = true;
            this.rbUnlimited.CheckedChanged += new System.EventHandler(this.WallThickness_CheckedChanged);
            // 
            // TKBS7910AnnexTToolkit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(602, 426);
            this.Controls.Add(this.tlpLayout);
            this.Name = "TKBS7910AnnexTToolkit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BS7910:2019 Annex T";
            this.tlpLayout.ResumeLayout(false);
            this.tlpLayout.PerformLayout();
            this.gbxDefectType.ResumeLayout(false);
            this.gbxDefectType.PerformLayout();
            this.tlpDefectType.ResumeLayout(false);
            this.tlpDefectType.PerformLayout();
            this.gbxNDTMethod.ResumeLayout(false);
            this.gbxNDTMethod.PerformLayout();
            this.tlpNDTMethod.ResumeLayout(false);
            this.tlpNDTMethod.PerformLayout();
            this.gxMaterial.ResumeLayout(false);
            this.gxMaterial.PerformLayout();
            this.tlpMaterial.ResumeLayout(false);
            this.tlpMaterial.PerformLayout();
            this.gbxWallThickness.ResumeLayout(false);
            this.gbxWallThickness.PerformLayout();
            this.tlpWallThickness.ResumeLayout(false);
            this.tlpWallThickness.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
