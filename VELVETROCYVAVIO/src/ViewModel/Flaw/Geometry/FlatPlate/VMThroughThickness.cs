/*
 * Provides the editable view of a through-thickness flaw in a flat plate, sized by its half-length
 * a within a plate of thickness B and width W. The parameterless constructor sets the validated
 * names and registers sensitivity and criticality parameters as label, getter and setter triples
 * over a case's GeometryData. The flaw-taking constructor runs it, calls Initialize and then
 * assigns Flaw. Grow lengthens a during tearing, Area reports B·W, and IDataErrorInfo routes each
 * property name through GetValidationError to one field check. The h check is active only while
 * UseMismatch is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DeployLX.Licensing.v5;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate
{
    public class VMThroughThickness : AbstractVMFlaw, IDataErrorInfo, IViewModel
    {
        private readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("VMThroughThickness");

        /// <summary>
        /// Chaining to this() builds the lists first, and the assignment after Initialize leaves
        /// Flaw as the object passed in.
        /// </summary>
        public VMThroughThickness(DataModel.Geometry.Flaw.FlawData Flaw)
            : this()
        {
            Initialize(Flaw);
            this.Flaw = Flaw;
        }

        public VMThroughThickness()
        {
            // h is listed here but checked only while UseMismatch is true.
            ValidatedProperties = new string[] { "a", "B", "W", "L", "User Defined Mk", "h" };

            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();


            // The user enters the full length 2a and the setter halves it: entering 60 stores a =
            // 30.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength,
                                "Flaw Length (2a)",
                                c => 2 * c.GeometryData.a,
                                (c, x) => c.GeometryData.a = x / 2,
                                true, true);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness,
                                 "Section Thickness (B)",
                                 c => c.GeometryData.B,
                                 (c, x) => c.GeometryData.B = x,
                                 true, true);

            AddSensCritParameter(SensitiveCriticalParameter.SectionWidth,
                                 "Section Width (W)",
                                 c => c.GeometryData.W,
                                 (c, x) => c.GeometryData.W = x,
                                 true, true);
            // 2a/W with W held: with W = 200, entering 0.25 stores a = 25.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength_a_Vs_SectionWidth_W,
                                 "2a/W ratio, varying a, enter ratios",
                                 c => 2 * c.GeometryData.a / c.GeometryData.W,
                                 (c, x) => c.GeometryData.a = x * c.GeometryData.W / 2,
                                 true, true);
            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength,
                                 "Attachment Length (L)",
                                 c => c.GeometryData.L,
                                 (c, x) => c.GeometryData.L = x,
                                 true, true);
        }

        /// <summary>
        /// Both branches add dx to the half-length a, so any tearing direction lengthens the full
        /// flaw 2a by 2·dx.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.LengthOnly)
                Flaw.a = Flaw.a + dx;
            else
                Flaw.a = Flaw.a + dx;
        }

        /// <summary>
        /// Parametric Depth of the flaw.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            //Get value
            double zeroPoint15Length = ZeroPoint15Length;
            // The depth is ZeroPoint15Length, or 0 when the caller bypasses that limit.
            if (bypassZLimit) zeroPoint15Length = 0;

            return zeroPoint15Length;
        }
        #region Configuration / Checking

        public override bool MkPossible => true;
        public override bool Possible2DFillet => false;
        public override bool Possible2DFullPenetration => true;
        public override bool PossibleToUse3D => false;
        public override bool UsesA => true;

        public override bool View2a => true;

        /// <summary>
        /// Plain stored overrides; UseMismatch decides whether Validateh checks h.
        /// </summary>
        public override MismatchSolution MismatchSolution { get; set; }
        public override bool UseMismatch { get; set; }

        /// <summary>
        /// Product of thickness and width, not reduced by the flaw: B = 20 and W = 500 give 10000.
        /// </summary>
        public override double Area
        {
            get { return Flaw.B * Flaw.W; }
        }

        public override bool IsDepthVisible => false;
        public override bool IsLengthVisible => true;
        #endregion

        #region Validation
        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get { return this.GetValidationError(propertyName); }
        }

        protected override string GetValidationError(string propertyName)
        {
            // Only names in ValidatedProperties reach the switch, and any other name reports no
            // error.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
            {
                return null;
            }
            string result = null;

            switch (propertyName)
            {
                case "a":
                case "FlawLength":
                    result = Validatea();
                    break;
                case "B":
                case "SectionThickness":
                    result = ValidateB();
                    break;
                case "W":
                case "SectionWidth":
                    result = ValidateW();
                    break;
                case "L":
                    result = ValidateL();
                    break;
                case "User Defined Mk":
                    result = ValidateUDMk();
                    break;
                case "h":
                    result = Validateh();
                    break;
            }
            return result;
        }

        string Validatea()
        {
            if (Flaw.a <= 0.0)
            {
                return String.Format(CommonStrings.STR_Errora, Flaw.a);
            }
            // The full length 2a must be under W: with W = 200, a must stay below 100.
            if (Flaw.a >= Flaw.W / 2.0)
            {
                return String.Format(CommonStrings.STR_Error2AW, Flaw.a * 2.0, Flaw.W);
            }

            return null;
        }
        string Validateh()
        {
            // With mismatch off, h is not checked at all and any value passes.
            if (!UseMismatch)
            {
                return null;
            }
            if (Flaw.h <= 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorH, Flaw.h);
            }
            return null;
        }
        string ValidateB()
        {
            if (Flaw.B <= 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorB, Flaw.B);
            }
            return null;
        }

        string ValidateW()
        {
            if (Flaw.W <= 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorW, Flaw.W);
            }
            // Repeats the 2a < W test, so narrowing W reports the error here too.
            if (Flaw.a >= Flaw.W / 2.0)
            {
                return String.Format(CommonStrings.STR_Error2AW, Flaw.a * 2.0, Flaw.W);
            }
            return null;
        }
        /// <summary>
        /// L is checked only for the 2D full-penetration non-load-bearing and 3D Mk solutions.
        /// </summary>
        string ValidateL()
        {
            //This property is only required for 2D and 3D calculations
            if ( Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK2DFullPenetrationNonLoadBearing ||
                Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK3D)
            {
                if (Flaw.L <= 0.0)
                {
                    return String.Format(CommonStrings.STR_ErrorL, Flaw.L);
                }
            }

            return null;
        }
        #endregion
    }
}
