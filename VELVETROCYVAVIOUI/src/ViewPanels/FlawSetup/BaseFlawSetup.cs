using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.ViewModel;
using VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry;
using VELVETRO.CYVAVIO.UI.Helpers;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.Calculations;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.Calculations.Solvers;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.FlawSetup
{
    /// <summary>
    /// The base class ;)
    /// won't this also be great...pass the current buck
    /// </summary>
    public class BaseFlawSetup : DevExpress.XtraEditors.XtraUserControl
    {
        #region "Vars"
        /// <summary>
        /// Container for the form items
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region "Property area"
        /// <summary>
        /// This should be overridden 
        /// </summary>
        protected FlawData CurrentFlaw { get; set; }

        /// <summary>
        /// This should be overridden 
        /// </summary>
        protected FlawMixin Geometry { get; set; }

        /// <summary>
        /// The things to be validated
        /// </summary>
        protected Dictionary<Control, string> ToValidate { get; set; }

        /// <summary>
        /// my loger
        /// </summary>
        protected Common.Logging.ILog logger { get; set; }

        /// <summary>
        /// Calculations are for the screen objects. These are now here to allow the only setting of the SIF values on exit
        /// </summary>
        protected ICalculation SIF { get; set; }

        /// <summary>
        /// where I cam from
        /// </summary>
        protected string CallingPanel { get; set; } 
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public BaseFlawSetup()
        {
            InitializeComponent();
            ToValidate = new Dictionary<Control, string>();
        }

        
        #region "utils and overridables"
        /// <summary>
        /// Validates the required controls
        /// </summary>
        /// <returns>True if options are valid</returns>
        protected virtual bool ValidControls(Dictionary<Control, string> _controls)
        {
            bool isValid = true;
            //check them all from the list to enable showing multiple errors
            //and getting consistent responses whatever the order of validation
            //only enabled controls count towards the result
            foreach (Control item in _controls.Keys)
            {                
                // The single & evaluates both sides, so ValidateControl runs on every control,
                // disabled ones included, and may set its error text. Only enabled controls can
                // make the result false.
                if (item.Enabled & !ValidateControl(item)) isValid = false;
            }
            // return result
            return isValid;
        }

        /// <summary>
        /// Validate an individual control
        /// </summary>
        /// <param name="ctl">the bad one</param>
        /// <returns>true if all is well</returns>
        protected virtual bool ValidateControl(Control ctl)
        {
            // The base version fails every control. A panel that does not override it can never
            // validate, and LeavePanel then always returns false.
            return false;
        }

        /// <summary>
        /// GetData from screen routine
        /// </summary>
        protected virtual void GetDataFromScreen()
        {
            // do nothing
        }

        /// <summary>
        /// sets screen data from your data model
        /// </summary>
        protected virtual void SetScreenData()
        {
            // do nothing
        }

        /// <summary>
        /// puts 3 images on the screen
        /// </summary>
        /// <param name="img">the images</param>
        /// <param name="pb1">image 1 box</param>
        /// <param name="pb2">image 2 box</param>
        /// <param name="pb3">image 3 box</param>
        public virtual void SetupImageBoxes(FlawImages img, PictureBox pb1, PictureBox pb2, PictureBox pb3)
        {
            pb1.Image = img.Image1;
            pb2.Image = img.Image2;
            pb3.Image = img.Image3;
            // Zoom scales each diagram to fit its box while keeping its proportions.
            pb1.SizeMode = PictureBoxSizeMode.Zoom;
            pb2.SizeMode = PictureBoxSizeMode.Zoom;
            pb3.SizeMode = PictureBoxSizeMode.Zoom;

            // Only boxes that hold an image get the diagram background. Empty boxes keep their own
            // colour.
            if (pb1.Image != null) pb1.BackColor = ProjectDetails.ImagesForFlaw.ImageBackgroundColour();
            if (pb2.Image != null) pb2.BackColor = ProjectDetails.ImagesForFlaw.ImageBackgroundColour();
            if (pb3.Image != null) pb3.BackColor = ProjectDetails.ImagesForFlaw.ImageBackgroundColour();
        }

        /// <summary>
        /// Toggle the ability to enter interaction curve settings for Failure failure
        /// </summary>
        public virtual void EnableBackwardsFatigue(BackwardsFatigueSolverSettings backwardsFatigueSettings, bool enabled)
        {
        }
        #endregion

        /// <summary>
        /// Validates the checks on the screen
        /// </summary>
        /// <param name="ctl">the control being validated</param>
        /// <param name="_viewModel">the whopper</param>
        /// <param name="errorProvider1">where the errors are shown</param>
        /// <returns>true if it is valid</returns>
        protected virtual bool ValidateControl(Control ctl, AbstractVMFlaw _viewModel, ErrorProvider errorProvider1)
        {
            //all that is required here is to set the data from the screen into the model then ask the model if it is valid
            GetDataFromScreen();
            // The view model must hold the current screen values before CheckParameters runs, or
            // it would check the data from the last save.
            _viewModel.Flaw = CurrentFlaw;
            // Tabulated SIF and limit-load choices are passed as user-defined flags so the model
            // checks the matching inputs.
            _viewModel.UserDefinedSIF = Geometry.SIF == SIFSolution.UserDefined;
            _viewModel.UserDefinedLimitLoad = Geometry.RefStress == RefStressSolution.UserDefined;

            ErrorList errors = new ErrorList(); // the iErrors I find
            ErrorMessage errorPicked; // the iError I need as a boy
            try
            {
                // the modeling
                errors = _viewModel.CheckParameters();
                if (SIF != null)
                {
                    ((Calculations.SIFSolutions.BaseSIFSolution)SIF).ViewModel = _viewModel;                    
                    errors.AddRange(SIF.CheckValues());
                }
            }
            catch (SolverValidationException svex)
            {
                logger.Error("Error validating control", svex);
                // Only unique errors are added, so the same message does not appear twice.
                errors.AddRange(svex.Errors.GetUniqueErrors());
            }
            catch (Exception ex)
            {
                // Any other exception is logged and not rethrown, so validation continues with
                // whatever errors were gathered.
                logger.Error("Error validating control", ex);
            }
            // nope- control is validated
            if (errors.Count == 0 && ToValidate.ContainsKey(ctl))
            {
                // With no errors left anywhere, every error icon on the panel is cleared, not just
                // this control's.
                errorProvider1.Clear();
                return true;
            }

            // ToValidate maps each control to the string used to pick its error out of the list.
            errorPicked = errors.HasError(ToValidate[ctl]);
            
            //haven't cleared the error for this control. 
            errorProvider1.SetError(ctl, string.Empty);

            // if there isn't an error for this control check all controls who have an error, they may be good now!
            if (errorPicked == null)
            {
                // A change to this field can make other fields valid again. Each control still
                // showing an error is re-checked through the single-argument overload.
                foreach (var item in ToValidate.Keys)
                {
                    // Skipping ctl stops this control from re-validating itself.
                    if (!string.IsNullOrEmpty(errorProvider1.GetError(item)) && item != ctl)
                    {
                        ValidateControl(item);
                    }
                }
            }
            else // there's an error for this control, display it
            {
                // Only the one error picked for this control is shown next to it.
                errorProvider1.SetError(ctl, errorPicked.ErrorStr);
            }
            // is it valid?
            return errorPicked == null;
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

        #region "Initialize"        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion


        #region "Navigate panels"
        /// <summary>
        /// Leave this panel to the next one down
        /// </summary>
        /// <param name="ToPanel">the destination panel name</param>
        /// <returns>false if can't leave</returns>
        public virtual bool LeavePanel(string ToPanel, BasicDataModel bdm)
        {
            // I'm going nowhere, nowhere man
            if (ToPanel.Equals("navBarFlawDimensions")) return true;

            // Leaving is refused when validation fails, but the screen data is still saved below
            // either way.
            bool retval = true;
            // so I have pressed enter, have I done an OK job
            if (!ValidControls(ToValidate))
            {
                retval = false;
                // The logger is only used when one has been set.
                if (logger != null)
                    logger.Info("Invalid Controls");
            }
            // only leave when the controls on the page are fine
            // always try to save the data on the page 
            GetDataFromScreen();
            // I have to do this with a new object , hmmmmm
            bdm.CurrentAssessment.GeometryData = CurrentFlaw.Clone();
            // stuff is being done
            bdm.CurrentAssessment.SIFStandard = CalculationStandard.SINTAP;
            // return the answer to the question 
            return retval;
        }

        /// <summary>
        /// The the focus of this panel
        /// </summary>
        /// <param name="FromPanel">where I have been</param>
        public virtual void FocusPanel(string FromPanel, BasicDataModel bdm)
        {
            // The panel works on clones, so screen edits do not reach the assessment until
            // LeavePanel stores a clone back.
            CallingPanel = FromPanel;
            CurrentFlaw = bdm.CurrentAssessment.GeometryData.Clone();
            Geometry = bdm.CurrentAssessment.Geometry.Clone();
            // The SIF solution is rebuilt on each visit from the current assessment. Its choice
            // may differ from the one used on the last visit.
            SIF = Calculations.SIFSolutions.SIFFactory.SIFSolution(bdm.CurrentAssessment);

            // Ensure correct initial state of Backwards Fatigue controls
            if (bdm.CurrentAssessment.BackwardsFatigueSettings == null)
            {
                // EnableBackwardsFatigue always receives settings, because empty settings are
                // created and stored on the assessment here.
                bdm.CurrentAssessment.BackwardsFatigueSettings = new VELVETRO.CYVAVIO.DataModel.SolverSettings.BackwardsFatigueSolverSettings();
            }

            // Backwards fatigue input is enabled only for the CoreSolversOpenCookbook solver.
            EnableBackwardsFatigue(bdm.CurrentAssessment.BackwardsFatigueSettings, bdm.CurrentAssessment.CalculationSolver == CalculationType.FatigueBackwards);
        }

        #endregion
    }
}
