using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate
{
    /// <summary>
    /// Screen model for a long surface flaw in a flat plate: a flaw of depth a running across the
    /// whole width, so it has no length of its own.
    /// </summary>
    public class VMFlawLongSurface : AbstractVMFlaw
    {
        public override bool IsDepthVisible => true;
        public override bool IsLengthVisible => false;

        public VMFlawLongSurface(DataModel.Geometry.Flaw.FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }

        public VMFlawLongSurface()
        {
            ValidatedProperties = new string[] { "a", "B", "L", "User Defined Mk" };

            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight,
                                 "Flaw Height (a)",
                                 c => c.GeometryData.a,
                                 (c, x) => c.GeometryData.a = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness,
                                 "Section Thickness (B)",
                                 c => c.GeometryData.B,
                                 (c, x) => c.GeometryData.B = x);
            // The value entered is a/B and only a moves: with B = 20 a ratio of 0.25 sets a = 5.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B,
                                 "a/B ratio, varying a, enter ratios",
                                 c => c.GeometryData.a / c.GeometryData.B,
                                 (c, x) => c.GeometryData.a = x * c.GeometryData.B);
            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength,
                                 "Attachment Length (L)",
                                 c => c.GeometryData.L,
                                 (c, x) => c.GeometryData.L = x);
        }

        /// <summary>
        /// A long flaw has no length to grow, so every direction grows the depth.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            Flaw.a = Flaw.a + dx;
        }

        #region Configuration / Checking

        public override bool MkPossible => true;
        public override bool Possible2DFullPenetration => true;
        public override bool UsesA => true;
        public override bool UsesBendingCorrection => true;
        public override bool WeightFunctionPossible => true;

        /// <summary>
        /// The depth, raised to ZeroPoint15Length unless the limit is bypassed.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            return Math.Max(a, bypassZLimit ? 0 : ZeroPoint15Length);
        }

        #endregion

        #region Validation

        protected override string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            switch (propertyName)
            {
                case "a": return ValidatePositive(Flaw.a, CommonStrings.STR_Errora) ?? ValidateaB();
                case "B": return ValidatePositive(Flaw.B, CommonStrings.STR_ErrorB) ?? ValidateaB();
                case "L": return ValidateMkAttachmentLength();
                case "User Defined Mk": return ValidateUDMk();
            }
            return null;
        }

        /// <summary>
        /// The flaw must stay inside the plate, and the long-surface solution holds up to a/B =
        /// 0.6.
        /// </summary>
        private string ValidateaB()
        {
            if (Flaw.a >= Flaw.B)
                return String.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);
            if (Flaw.a > 0.6 * Flaw.B)
                return String.Format(CommonStrings.STR_Errorabgt06, Flaw.a, Flaw.B);
            return null;
        }

        #endregion
    }
}
