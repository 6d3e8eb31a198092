/*
 * Holds the open case in Model and swaps input panels inside the host area as the navigation list
 * changes. ShowPanel is the one route between panels: it asks the shown panel to write its entries
 * into Model, which that panel may refuse, then has the new panel read from Model. Saving, running
 * and exporting first call LeavePanel so that entries still on screen are included. Opening or
 * importing a case replaces Model and redraws the current panel from it without writing the old
 * screen into the new model.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVETRO.CYVAVIO.cw4;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.UI.CommandLineRunner;
using VELVETRO.CYVAVIO.UI.ViewPanels.FlawSetup;
using VELVETRO.CYVAVIO.UI.ViewPanels.General;
using VELVETRO.CYVAVIO.UI.ViewPanels.ReusableControls;
using VELVETRO.CYVAVIO.UI.ViewPanels.Toolkits;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment;
using VELVETRO.CYVAVIO.UI.ViewPanels.VPResults;

namespace VELVETRO.CYVAVIO.UI
{
    /// <summary>
    /// The main window: a navigation list of the input panels beside the panel shown, and a menu
    /// to open, save, import, run, report and reach the toolkits.
    /// </summary>
    public class MainWindow : XtraForm
    {
        /// <summary>
        /// These names are both the items of the navigation list and the values ShowPanel and
        /// LeavePanel switch on; any other name is treated as the backwards fatigue panel.
        /// </summary>
        public const string FlawSetupPanel = "Flaw setup";
        public const string MisalignmentPanel = "Misalignment";
        public const string BackwardsFatiguePanel = "Backwards fatigue settings";
        /// <summary>
        /// One filter entry covering both case file extensions, used for opening and for saving.
        /// </summary>
        private const string CaseFilter = "Case files (*.cw6;*.cyvavio)|*.cw6;*.cyvavio";

        private readonly ListBox navigation = new ListBox { Dock = DockStyle.Left, Width = 180 };
        private readonly Panel host = new Panel { Dock = DockStyle.Fill };
        /// <summary>
        /// The flaw and misalignment panels live as long as the window and are reused on each
        /// visit, while the backwards fatigue panel is rebuilt every time it is shown.
        /// </summary>
        private readonly BaseFlawSetup flawSetup = new BaseFlawSetup();
        private readonly ViewMisalignment misalignment = new ViewMisalignment();
        private ViewUCBackwardsFatigueSolverSetting backwardsFatigue;
        /// <summary>
        /// Name of the panel on screen; null until the first panel is shown, and briefly while
        /// ShowModel reloads.
        /// </summary>
        private string currentPanel;

        public BasicDataModel Model { get; private set; } = new BasicDataModel();
        public string FileName { get; private set; }

        public MainWindow(string caseFile)
        {
            Text = ReportHelpers.GetApplicationTitle();
            Width = 1000;
            Height = 700;
            var menu = new MenuStrip();
            menu.Items.Add(Menu("&File", Item("&Open...", (s, e) => Ask(CaseFilter, true, OpenCase)), Item("&Save...", (s, e) => Ask(CaseFilter, false, SaveCase)),
                Item("&Import older-format file...", (s, e) => Ask("Older-format files (*.cw4)|*.cw4", true, ImportCase)),
                Item("Report &options...", (s, e) => { using (var f = new frmPrintOptions()) f.ShowDialog(this); }),
                Item("Export report to &PDF...", (s, e) => Ask("PDF files (*.pdf)|*.pdf", false, ExportReport)), Item("E&xit", (s, e) => Close())));
            menu.Items.Add(Menu("&Calculate", Item("&Run", (s, e) => RunCase()), Item("Re&sults", (s, e) => ShowResults())));
            menu.Items.Add(Menu("&Toolkits", Item("Annex T flaw detection", (s, e) => { using (var f = new TKBS7910AnnexTToolkit(Model)) f.ShowDialog(this); }),
                Item("Stress-strain reducer", (s, e) => { using (var f = new TKStressStrainReducer(Model)) f.ShowDialog(this); })));
            menu.Items.Add(Menu("&Help", Item("&About", (s, e) => { using (var f = new CWVAboutBox()) f.ShowDialog(this); })));
            navigation.Items.AddRange(new object[] { FlawSetupPanel, MisalignmentPanel, BackwardsFatiguePanel });
            navigation.SelectedIndexChanged += (s, e) => ShowPanel((string)navigation.SelectedItem);
            // The Fill-docked host is added first because WinForms lays out docked controls in
            // reverse order of addition: the menu takes the top, the list takes the left, and the
            // host gets only the space left over.
            Controls.Add(host);
            Controls.Add(navigation);
            Controls.Add(menu);
            MainMenuStrip = menu;
            if (!string.IsNullOrEmpty(caseFile))
            {
                OpenCase(caseFile);
            }
            // Reached with no panel shown when no file was given or opening it failed; setting the
            // item fires SelectedIndexChanged, which calls ShowPanel.
            if (currentPanel == null)
            {
                navigation.SelectedItem = FlawSetupPanel;
            }
        }

        private static ToolStripMenuItem Menu(string text, params ToolStripItem[] items)
        {
            var menu = new ToolStripMenuItem(text);
            menu.DropDownItems.AddRange(items);
            return menu;
        }

        private static ToolStripMenuItem Item(string text, EventHandler click)
        {
            return new ToolStripMenuItem(text, null, click);
        }

        /// <summary>
        /// Shows an open or save dialog with the filter and passes the chosen path to action;
        /// cancelling does nothing.
        /// </summary>
        private void Ask(string filter, bool open, Action<string> action)
        {
            using (FileDialog dialog = open ? (FileDialog)new OpenFileDialog() : new SaveFileDialog())
            {
                dialog.Filter = filter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    action(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Moves to the named panel: the panel shown saves its data into the model (and may refuse
        /// to be left), then the new one shows the model's data.
        /// </summary>
        public void ShowPanel(string panel)
        {
            // This also stops re-entry: setting navigation.SelectedItem below fires
            // SelectedIndexChanged, which calls back here with the same name.
            if (panel == currentPanel)
            {
                return;
            }
            // A panel that refuses stays on screen; reselecting it in the list undoes the user's
            // click, and the call that triggers returns at once.
            if (currentPanel != null && !LeavePanel(panel))
            {
                navigation.SelectedItem = currentPanel;
                return;
            }
            // FocusPanel receives the name of the panel just left, or an empty string when none
            // was shown.
            string from = currentPanel ?? string.Empty;
            currentPanel = panel;
            Control shown;
            switch (panel)
            {
                case FlawSetupPanel:
                    flawSetup.FocusPanel(from, Model);
                    shown = flawSetup;
                    break;
                case MisalignmentPanel:
                    misalignment.FocusPanel(from, Model);
                    shown = misalignment;
                    break;
                default:
                    // The settings are created on demand so the backwards fatigue panel always has
                    // an object to work on; the panel is built around the model's own settings
                    // object, and LeavePanel later calls its GetData.
                    if (Model.CurrentAssessment.BackwardsFatigueSettings == null)
                    {
                        Model.CurrentAssessment.BackwardsFatigueSettings = new BackwardsFatigueSolverSettings();
                    }
                    backwardsFatigue = new ViewUCBackwardsFatigueSolverSetting(Model.CurrentAssessment.BackwardsFatigueSettings);
                    backwardsFatigue.SetData();
                    shown = backwardsFatigue;
                    break;
            }
            // Clear only takes the old panel out of the host, so the reused panels keep their
            // state for their next visit.
            host.Controls.Clear();
            shown.Dock = DockStyle.Fill;
            host.Controls.Add(shown);
            // Keeps the list in step when ShowPanel is called from code, as ShowModel does.
            navigation.SelectedItem = panel;
        }

        /// <summary>
        /// Passes the target name so the panel can decide whether to let go; the backwards fatigue
        /// panel copies its entries and never refuses.
        /// </summary>
        private bool LeavePanel(string to)
        {
            switch (currentPanel)
            {
                case FlawSetupPanel:
                    return flawSetup.LeavePanel(to, Model);
                case MisalignmentPanel:
                    return misalignment.LeavePanel(to, Model);
                default:
                    backwardsFatigue.GetData();
                    return true;
            }
        }

        private void ShowModel(BasicDataModel model, string fileName)
        {
            Model = model;
            FileName = fileName;
            Text = $"{ReportHelpers.GetApplicationTitle()} - {fileName}";
            string panel = currentPanel ?? FlawSetupPanel;
            // With currentPanel null, ShowPanel skips LeavePanel, so the old screen contents are
            // not written into the newly loaded model, and the same panel is shown again from the
            // new data.
            currentPanel = null;
            ShowPanel(panel);
        }

        public void OpenCase(string fileName)
        {
            // When Load throws, ShowModel is never reached, so Model and the screen stay as they
            // were and only the message appears.
            try
            {
                ShowModel(BasicDataModel.Load(fileName), fileName);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, "Open");
            }
        }

        public void SaveCase(string fileName)
        {
            // Copies the shown panel's entries into Model before writing; the panel's answer is
            // not checked, so the file is written whatever it returns.
            LeavePanel(currentPanel);
            Model.Save(fileName);
            FileName = fileName;
        }

        public void ImportCase(string fileName)
        {
            // The reader is disposed after use; its Userlog is shown only when it holds text,
            // after the imported case is on screen. A read error is not caught here and reaches
            // the ThreadException handler set up in Program.
            using (var reader = new CW4FileReader())
            {
                ShowModel(reader.ReadCW4File(fileName), fileName);
                if (reader.Userlog.Length > 0)
                {
                    XtraMessageBox.Show(reader.Userlog.ToString(), "Import");
                }
            }
        }

        /// <summary>
        /// Runs the case's solver on the data of the panels; shows the errors, else the results.
        /// </summary>
        public void RunCase()
        {
            // Screen entries are taken into the model first so the solver sees them.
            LeavePanel(currentPanel);
            string errors = Runner.Solve(Model.CurrentAssessment);
            // Solve reports problems as text; null or empty means the run went through.
            if (!string.IsNullOrEmpty(errors))
            {
                XtraMessageBox.Show(errors, "Run");
                return;
            }
            ShowResults();
        }

        public ResultGridView ShowResults()
        {
            // Each call opens a new modeless results window, owned by this one and built from the
            // current assessment.
            var grid = new ResultGridView(Runner.ResultDataSet(Model.CurrentAssessment));
            grid.Show(this);
            return grid;
        }

        public void ExportReport(string pdfFile)
        {
            // FileName is the path last opened, imported or saved, or null if there is none; it is
            // passed to the report unchanged.
            LeavePanel(currentPanel);
            Runner.WriteReport(Model, FileName, pdfFile);
        }
    }
}
