/*
 * Presents an axial through-thickness flaw in a pipe or cylinder, where a is the half-length and
 * there is no depth to enter. The constructors follow the same pattern as the surface flaw: a name
 * list for IDataErrorInfo, then sensitivity parameters as getter and setter pairs on an
 * AssessmentCase's GeometryData, with the Flaw data bound by Initialize. Grow only ever lengthens
 * a, and ParametricDepth returns just the limit. Validation sends field names to checks whose
 * radius-to-thickness ranges depend on the selected SIF standard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders
{
    public class VMPipesCylindersAxialThroughThickness : AbstractVMFlaw, IDataErrorInfo
    {
        #region Private properties
        private readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger(nameof(VMPipesCylindersAxialThroughThickness));
        #endregion
        #region Constructor
        /// <summary>
        /// Chains to the parameterless constructor so the name list and parameter table exist
        /// before Initialize binds the flaw data.
        /// </summary>
        public VMPipesCylindersAxialThroughThickness(DataModel.Geometry.Flaw.FlawData _flaw) : this()
        {
            Initialize(_flaw);
        }
        public VMPipesCylindersAxialThroughThickness()
        {
            // Because a is the half-length there is no c entry; names outside this list pass
            // GetValidationError unchecked.
            ValidatedProperties = new string[] { "a", "B", "W", "L", "R", "User Defined Mk" };
            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            // The full length is shown as 2a: entering 60 stores a = 30.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength, "Flaw Length (2a)",
                (AssessmentCase c) => { return 2 * c.GeometryData.a; },
                (AssessmentCase c, double x) => { c.GeometryData.a = x / 2; });

            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)",
                (AssessmentCase c) => { return c.GeometryData.B; },
                (AssessmentCase c, double x) => { c.GeometryData.B = x; });

            AddSensCritParameter(SensitiveCriticalParameter.SectionWidth, "Section Width (W)",
                (AssessmentCase c) => { return c.GeometryData.W; },
                (AssessmentCase c, double x) => { c.GeometryData.W = x; });

            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)",
                (AssessmentCase c) => { return c.GeometryData.L; },
                (AssessmentCase c, double x) => { c.GeometryData.L = x; });

            // Outer radius from the mid-wall R: with R = 100 and B = 10 the getter shows 105, and
            // entering 120 sets R = 115.
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius, "Section Radius (Ro)",
                (AssessmentCase c) => { return c.GeometryData.R + c.GeometryData.B / 2; },
                (AssessmentCase c, double x) => { c.GeometryData.R = x - c.GeometryData.B / 2; });

            // Entering a ratio of 0.2 with W = 100 sets a = 10, which is a full length of 20.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength_a_Vs_SectionWidth_W, "2a/W ratio, varying c, enter ratios ",
                (AssessmentCase c) => { return 2 * c.GeometryData.a / c.GeometryData.W; },
                (AssessmentCase c, double x) => { c.GeometryData.a = x * c.GeometryData.W / 2; });

            // Entering 20 with B = 10 gives R = 20 * 10 - 5 = 195, which is an outer radius of
            // 200.
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, "Ro/B ratio, varying Ro, enter ratios ",
                (AssessmentCase c) => { return (c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B; },
                (AssessmentCase c, double x) => { c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2; });
        }
        #endregion

        #region AutoGrow
        /// <summary>
        /// Every direction adds dx to a, so a through-thickness flaw only grows in length, by 2dx
        /// in full.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.LengthOnly)
                Flaw.a += dx;
            else Flaw.a += dx;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The flaw data is not read here; the result is the limit, or 0 when bypassZLimit is set.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            double limit = ZeroPoint15Length;
            if (bypassZLimit) limit = 0;
            return limit;
        }
        public override bool MkPossible { get { return true; } }
        public override bool Possible2DFillet { get { return false; } }
        public override bool Possible2DFullPenetration { get { return true; } }
        public override bool PossibleToUse3D { get { return false; } }
        public override bool UsesA { get { return true; } }
        public override bool View2a { get { return true; } }

        // For pressure loading, some of the methods use a default diameter in their calculation. Most of them use Ri but one
        // (the CYLINDER solution) uses Ro. To get around this, the pressure loading class looks to see what the value of the R property
        // of the VM is and uses that in place of the default if it is >0. So we need to set this property appropraitely for this
        // geometry
        public override double R { get { return Flaw.R; } }

        public override bool MultipleSIFLocations { get { return true; } }

        /// <summary>
        /// Pressure is used when either the SIF standard or the reference stress standard is
        /// API579; any other pair leaves it off.
        /// </summary>
        public override bool UsePressure { get { if (SIFStandard == CalculationStandard.API579 || RefStressStandard == CalculationStandard.API579) return true; return false; } }

        /// <summary>
        /// The depth field is hidden and the length stays visible, matching the use of a as the
        /// half-length.
        /// </summary>
        public override bool IsDepthVisible { get { return false; } }
        public override bool IsLengthVisible { get { return true; } }
        #endregion

        #region Data Validation
        string IDataErrorInfo.Error
        {
            get { return null; }
        }
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                return GetValidationError(propertyName);
            }
        }
        protected override string GetValidationError(string propertyName)
        {
            // Names outside ValidatedProperties return null before the switch is reached.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;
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

        /// <summary>
        /// With W = 100, a must lie between 0 and 50; a = 50 makes the full length equal to W and
        /// is rejected.
        /// </summary>
        private string Validatea()
        {
            decimal a = (decimal)Flaw.a;
            decimal W = (decimal)Flaw.W;
            if (a <= 0m)
                return String.Format(CommonStrings.STR_Errora, Flaw.a);

            // The comparison is done in decimal; a NaN, infinite or out-of-range double makes the
            // casts above throw OverflowException.
            if (a >= W / 2m)
                return String.Format(CommonStrings.STR_Error2AW, 2 * Flaw.a, Flaw.W);

            return null;
        }

        private string ValidateB()
        {
            // Rejecting a non-positive B first keeps the ratio divisions below from dividing by
            // zero.
            if (Flaw.B <= 0d)
                return String.Format(CommonStrings.STR_ErrorB, Flaw.B);

            decimal R = (decimal)Flaw.R;
            decimal B = (decimal)Flaw.B;
            // The allowed radius-to-thickness range depends on the standard. BS7910_2008 checks
            // R/B from 5 to 100, so R = 40 with B = 10 fails at a ratio of 4.
            if (SIFStandard == CalculationStandard.BS7910_2008)
            {
                if (R / B < 5m || R / B > 100m)
                    return String.Format(CommonStrings.STR_ErrorRBlt5gt100, Flaw.R, Flaw.B);
            }
            else if (SIFStandard == CalculationStandard.API579)
            {
                // API579 checks the inner radius instead: R = 15 with B = 10 gives Ri = 10 and
                // Ri/B = 1, the lowest accepted value. Any other standard skips both range checks.
                decimal Ri = R - B / 2m;
                if (Ri / B < 1m || Ri / B > 100m)
                    return String.Format(CommonStrings.STR_ErrorRBlt1gt100, Ri, Flaw.B);
            }
            return null;
        }

        private string ValidateW()
        {
            decimal a = (decimal)Flaw.a;
            decimal W = (decimal)Flaw.W;
            if (W <= 0m)
                return String.Format(CommonStrings.STR_ErrorW, Flaw.W);

            // Repeats the 2a < W check so that changing W also flags the length conflict.
            if (a >= W / 2m)
                return String.Format(CommonStrings.STR_Error2AW, 2 * Flaw.a, Flaw.W);

            return null;
        }

        private string ValidateL()
        {
            // L must be positive only for these two Mk solutions; otherwise every L passes.
            if (Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing ||
                Flaw.MkSolution == MkType.MK3D)
            {
                if (Flaw.L <= 0d)
                    return String.Format(CommonStrings.STR_ErrorL, Flaw.L);
            }
            return null;
        }

        /// <summary>
        /// Repeats the range checks from ValidateB, so that editing R flags the same conflict.
        /// Before those checks, a non-positive inner radius or thickness is rejected.
        /// </summary>
        public string ValidateR()
        {
            decimal R = (decimal)Flaw.R;
            decimal B = (decimal)Flaw.B;
            // Ri = R - B/2, so R = 4 with B = 10 gives Ri = -1, which fails the first check below.
            decimal Ri = R - B / 2m;
            // The message for a non-positive inner radius or thickness is built from the thickness
            // string with B as its only argument.
            if (Ri <= 0m || B <= 0m)
                return String.Format(CommonStrings.STR_ErrorB, Flaw.B);

            // Same ranges as ValidateB; B is known to be positive here, so the ratio divisions are
            // defined.
            if (SIFStandard == CalculationStandard.BS7910_2008)
            {
                if (R / B < 5m || R / B > 100m)
                    return String.Format(CommonStrings.STR_ErrorRBlt5gt100, Flaw.R, Flaw.B);
            }
            else if (SIFStandard == CalculationStandard.API579)
            {
                if (Ri / B < 1m || Ri / B > 100m)
                    return String.Format(CommonStrings.STR_ErrorRBlt1gt100, Ri, Flaw.B);
            }

            return null;
        }
        #endregion
    }
}
