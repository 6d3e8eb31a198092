/*
 * Holds the view-model state for a circumferential through-thickness flaw whose size is the
 * half-length a, shown as 2a, on a section of thickness B and mean radius R. The constructor sets
 * the validated property names and the sensitivity parameters. Grow lengthens a, and
 * ParametricDepth returns only the ZeroPoint15Length floor. Validation runs through the
 * IDataErrorInfo indexer into GetValidationError and per-field checks on the shared Flaw data. The
 * length and R/B rules are repeated across fields so that editing either field reports them.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;
using Common.Logging;
using System.ComponentModel;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders
{
    public class VMPipesCylindersCircumferentialThroughThickness : AbstractVMFlaw, IDataErrorInfo
    {
        public VMPipesCylindersCircumferentialThroughThickness(FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }

        private readonly ILog _logger = LogManager.GetLogger(nameof(VMPipesCylindersCircumferentialThroughThickness));

        #region constructor
        /// <summary>
        /// Flaw Length is entered as 2a and stored as a, so 50 stores a = 25. Ro entries become R =
        /// Ro − B/2.
        /// </summary>
        public VMPipesCylindersCircumferentialThroughThickness() : base()
        {
            ValidatedProperties = new[] { "a", "B", "L", "R", "User Defined Mk" };
            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength, "Flaw Length (2a)", c => 2 * c.GeometryData.a, (c, x) => c.GeometryData.a = x / 2);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)", c => c.GeometryData.B, (c, x) => c.GeometryData.B = x);
            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)", c => c.GeometryData.L, (c, x) => c.GeometryData.L = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius, "Section Radius (Ro)", c => c.GeometryData.R + c.GeometryData.B / 2, (c, x) => c.GeometryData.R = x - c.GeometryData.B / 2);
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, ("Ro/B ratio, varying Ro, enter ratios "), c => (c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B, (c, x) => c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2);
        }

        /// <summary>
        /// Each direction adds dx to the half-length a, so a = 25 and dx = 1 give a length 2a of
        /// 52.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.LengthOnly)
            {
                Flaw.a += dx;
            }
            else
            {
                Flaw.a += dx;
            }
        }

        #endregion

        #region Properties and flags

        /// <summary>
        /// The result never depends on a. It is ZeroPoint15Length, or zero when bypassZLimit is
        /// set.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            var ZeroPoint15 = ZeroPoint15Length;
            if (bypassZLimit)
            {
                ZeroPoint15 = 0.0;
            }

            return ZeroPoint15;

        }

        public override bool MkPossible => true;

        public override bool Possible2DFillet => false;
        public override bool Possible2DFullPenetration => true;
        public override bool PossibleToUse3D => false;
        public override bool UseSplitPrimaryStresses => true;
        public override bool MultipleSIFLocations => true;
        public override bool UsesA => true;
        public override bool View2a => true;
        #endregion

        #region other Methods



        public override double R => Flaw.R;
        /// <summary>
        /// Only the length input is shown, since a is a length here.
        /// </summary>
        public override bool IsDepthVisible => false;

        public override bool IsLengthVisible => true;
        #endregion // other methods


        #region ValidatedProperties
        // Note not inheriting from verifiable as this class logic is very specific and bespoke
        // However we do need to emulate some of the functionality of that class.

        string IDataErrorInfo.Error
        {
            // No object-level error is reported; errors come per property through the indexer.
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
            => GetValidationError(propertyName);

        protected override string GetValidationError(string propertyName)
        {
            // Only names in ValidatedProperties reach the switch; any other name returns null.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string error = null;
            switch (propertyName)
            {
                case "a":
                case "FlawLength": error = Validatea(); break;
                case "B":
                case "SectionThickness": error = ValidateB(); break;
                case "L": error = ValidateL(); break;

                case "R": error = ValidateR(); break;
                case "User Defined Mk": error = ValidateUDMk(); break;
            }


            return error;

        }

        private string Validatea()
        {
            if (Flaw.a <= 0)
            {
                return string.Format(CommonStrings.STR_Errora, Flaw.a);
            }

            // The length 2a may be at most half of πR. R = 100 gives πR ≈ 314.16, so 2a may reach
            // about 157.08 and a about 78.54.
            if ((2 * Flaw.a) / (Math.PI * R) < 0.0 || 2 * Flaw.a > 0.5 * (Math.PI * R))
            {
                return string.Format(CommonStrings.STR_Error2a_piRgt02, 2 * Flaw.a, R);
            }

            return null;
        }

        private string ValidateB()
        {
            var R = (decimal)this.Flaw.R;
            var B = (decimal)this.Flaw.B;

            // B is checked for being positive first, so the R/B division below never divides by
            // zero.
            if (B <= decimal.Zero)
            {
                return string.Format(CommonStrings.STR_ErrorB, Flaw.B);
            }

            // R/B must lie between 5 and 100, so B = 10 allows R from 50 to 1000.
            if (R / B < 5M || R / B > 100M)
            {
                return string.Format(CommonStrings.STR_ErrorRBlt5gt100, Flaw.R, Flaw.B);
            }

            return null;
        }

        private string ValidateL()
        {

            if ((Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing || Flaw.MkSolution == MkType.MK3D) && Flaw.L <= 0)
            {
                return (string.Format(CommonStrings.STR_ErrorL, Flaw.L));
            }

            return null;
        }


        /// <summary>
        /// Runs three checks in order and returns the first failure: a positive bore radius, the 2a
        /// limit against R, and the R/B range. A change to R therefore reports whichever rule it
        /// breaks.
        /// </summary>
        public string ValidateR()
        {
            var R = (decimal)this.Flaw.R;
            var B = (decimal)this.Flaw.B;
            var ri = R - B / 2M;


            if (ri <= decimal.Zero)
            {
                return string.Format(CommonStrings.STR_ErrorRi, ri, this.Flaw.R + this.Flaw.B / 2.0, this.Flaw.B);
            }

            // Uses the decimal R cast back to double, so the limit matches Validatea: R = 100
            // still caps 2a at about 157.08.
            if ((2 * Flaw.a) / (Math.PI * (double) R) < 0.0 || 2 * Flaw.a > 0.5 * (Math.PI * (double) R))
            {
                return string.Format(CommonStrings.STR_Error2a_piRgt02, 2 * Flaw.a, R);
            }

            // B ≤ 0 is tested before the divisions, so R / B never divides a decimal by zero.
            if (B <= decimal.Zero || R / B < 5M || R / B > 100M)
            {
                return string.Format(CommonStrings.STR_ErrorRBlt5gt100, this.Flaw.R, this.Flaw.B);
            }

            return null;
        }
        #endregion // IDataErrorInfo
    }
}
