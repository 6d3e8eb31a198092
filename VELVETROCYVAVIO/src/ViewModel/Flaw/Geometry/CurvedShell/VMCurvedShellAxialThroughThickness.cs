/*
 * Provides the editable view of an axial through-thickness flaw in a curved shell. It registers
 * sensitivity and criticality parameters as label, getter and setter triples over a case's
 * GeometryData, grows the half-length a during tearing, exposes fixed capability flags, and
 * validates entries through IDataErrorInfo. The indexer passes each property name to
 * GetValidationError, which ignores names not in ValidatedProperties and otherwise runs one field
 * check against the shared Flaw data. Several checks read more than one of a, B, W and R, so
 * editing one field can raise or clear an error reported under another.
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

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.CurvedShell
{
    public class VMCurvedShellAxialThroughThickness : AbstractVMFlaw, IDataErrorInfo
    {
        private Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("VMCurvedShellAxialThroughThickness");

        /// <summary>
        /// Chaining to this() builds the validated names and parameter tables before Initialize
        /// receives the flaw data.
        /// </summary>
        public VMCurvedShellAxialThroughThickness(DataModel.Geometry.Flaw.FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }

        public VMCurvedShellAxialThroughThickness()
        {
            // Only names listed here reach the checks in GetValidationError, and any other
            // property reports no error.
            ValidatedProperties = new string[] { "a", "B", "W", "L", "R", "User Defined Mk" };

            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

            // The user sees the full length 2a, but the geometry stores the half-length a, so the
            // setter halves the entry: entering 60 stores a = 30.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength,
                                "Flaw Length (2a)",
                                c => c.GeometryData.a * 2,
                                (c, x) => c.GeometryData.a = x / 2);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness,
                                 "Section Thickness (B)",
                                 c => c.GeometryData.B,
                                 (c, x) => c.GeometryData.B = x);

            AddSensCritParameter(SensitiveCriticalParameter.SectionWidth,
                                 "Section Width (W)",
                                 c => c.GeometryData.W,
                                 (c, x) => c.GeometryData.W = x);

            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength,
                                 "Attachment Length (L)",
                                 c => c.GeometryData.L,
                                 (c, x) => c.GeometryData.L = x);

            // R is held as the mid-thickness radius, and the user varies the outer radius Ro = R +
            // B/2. With B = 10, R = 100 reads as Ro = 105, and entering Ro = 120 stores R = 115.
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius,
                                 "Section Radius (Ro)",
                                 c => c.GeometryData.R + (c.GeometryData.B / 2.0),
                                 (c, x) => c.GeometryData.R = (x - (c.GeometryData.B / 2.0)));

            // Varies the flaw length with W held: with W = 200, entering 0.3 stores a = 0.3 × 200
            // / 2 = 30.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength_a_Vs_SectionWidth_W,
                                 "2a/W ratio, varying c, enter ratios ",
                                 c => 2 * c.GeometryData.a / c.GeometryData.W,
                                 (c, x) => c.GeometryData.a = x * c.GeometryData.W / 2);

            // Outer radius over thickness with B held: with B = 10, entering 12 gives Ro = 120 and
            // so stores R = 120 − 5 = 115.
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B,
                                 "Ro/B ratio, varying Ro, enter ratios ",
                                 c => (c.GeometryData.R + (c.GeometryData.B / 2.0)) / c.GeometryData.B,
                                 (c, x) => c.GeometryData.R = ((x * c.GeometryData.B) - (c.GeometryData.B / 2.0)));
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

        /// <summary>
        /// Fixed capability flags: the Mk correction is offered with the 2D full-penetration
        /// option, but not with the fillet or 3D solutions, and length is shown while depth is
        /// hidden.
        /// </summary>
        public override bool MkPossible => true;
        public override bool Possible2DFillet => false;
        public override bool Possible2DFullPenetration => true;
        public override bool PossibleToUse3D => false;
        public override bool UsesA => true;

        public override bool View2a => true;

        public override double R => Flaw.R;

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
            // Names outside ValidatedProperties return null before the switch, so adding a check
            // also means adding its name to that array.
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
                case "R":
                    result = ValidateR();
                    break;
                case "User Defined Mk":
                    result = ValidateUDMk();
                    break;
            }
            return result;
        }

        string Validatea()
        {
            // The local R is the stored mid-thickness radius, used in the half-circumference limit
            // below.
            var R = Flaw.R;

            if (Flaw.a <= 0.0)
            {
                return String.Format(CommonStrings.STR_Errora, Flaw.a);
            }
            // fracture toughness curve has a limit of a/W to 0.5.
            if (Flaw.a >= Flaw.W / 2.0)
            {
                return String.Format(CommonStrings.STR_Error2AW, 2.0 * Flaw.a, Flaw.W);
            }
            //If it is not a fatigue run then we check that the flaw length (2a) is not larger than "0.5 * pi * R"
            if (SolverType != CalculationType.Fatigue)
            {
                // The full length 2a may not exceed 0.5·πR. With R = 100 the limit is about
                // 157.08, so a up to 78.54 passes. Because a is already positive here, the first
                // test trips only when R is negative.
                if (2.0 * Flaw.a / (Math.PI * R) < 0.0 || 2.0 * Flaw.a > 0.5 * (Math.PI * R))
                {
                    return String.Format(CommonStrings.STR_Error2a_piRgt02, 2.0 * Flaw.a, R);
                }
            }

            return null;
        }

        string ValidateB()
        {
            // Inner radius from the mid-thickness radius: with R = 100 and B = 10, Ri = 95.
            double Ri = Flaw.R - Flaw.B / 2.0;
            if (Flaw.B <= 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorB, Flaw.B);
            }

            // With B already positive, this trips only for a negative Ri; for example, R = 4 and B
            // = 10 give Ri = −1. An Ri of 0 gives positive infinity and passes here, and ValidateR
            // reports that case.
            if (Flaw.B / Ri < 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorBRi, Flaw.B, Ri);
            }

            return null;
        }

        /// <summary>
        /// Repeats the 2a &lt; W test from Validatea, so the error appears whichever of a or W is
        /// edited. With W = 100, any a of 50 or more fails.
        /// </summary>
        string ValidateW()
        {
            if (Flaw.W <= 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorW, Flaw.W);
            }
            // fracture toughness curve has a limit of a/W to 0.5.
            if (Flaw.a >= Flaw.W / 2.0)
            {
                return String.Format(CommonStrings.STR_Error2AW, 2.0 * Flaw.a, Flaw.W);
            }

            return null;
        }

        /// <summary>
        /// For any Mk solution other than the two listed, L is not checked, so a zero or negative L
        /// passes.
        /// </summary>
        string ValidateL()
        {
            //This property is only required for 2D and 3D calculations
            if (Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK2DFullPenetrationNonLoadBearing ||
                Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK3D)
            {
                if (Flaw.L <= 0.0)
                {
                    return String.Format(CommonStrings.STR_ErrorL, Flaw.L);
                }
            }

            return null;
        }

        string ValidateR()
        {
            // Rejects a non-positive inner radius. The message also shows the outer radius R + B/2
            // and B; for example, R = 4 and B = 10 report Ri = −1 and an outer radius of 9.
            var Ri = Flaw.R - Flaw.B / 2.0;
            if (Ri <= 0.0)
            {
                return string.Format(CommonStrings.STR_ErrorRi, Ri, Flaw.R + Flaw.B / 2.0, Flaw.B);
            }

            //If it is not a fatigue run then we check that the flaw length (2a) is not larger than "0.5 * pi * R"
            if (SolverType != CalculationType.Fatigue)
            {
                // Same 0.5·πR bound as Validatea, so editing R can raise the flaw-length error
                // too.
                if (2.0 * Flaw.a / (Math.PI * R) < 0.0 || 2.0 * a > 0.5 * (Math.PI * R))
                {
                    return String.Format(CommonStrings.STR_Error2a_piRgt02, 2.0 * Flaw.a, R);
                }
            }


            // Ri is positive by this point, so this fires only for a negative B.
            if (Flaw.B / Ri < 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorBRi, Flaw.B, Ri);
            }

            return null;
        }
        #endregion
    }
}
