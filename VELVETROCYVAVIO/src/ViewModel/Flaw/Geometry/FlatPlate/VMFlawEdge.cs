/*
 * Describes an edge flaw for the view layer: the parameterless constructor builds the property
 * list and the sensitivity and criticality tables, whose getters and setters reach into an
 * assessment case's GeometryData. Grow lengthens a, and GetValidationError checks each name in
 * ValidatedProperties for CheckParameters and the IDataErrorInfo indexer. The checks on a and W
 * both end with the a/W limit, so either field reports a flaw that is too long for the width.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate
{
    /// <summary>
    /// Screen model for an edge flaw in a flat plate: a through-thickness flaw of length a running
    /// in from the edge of a plate of width W and thickness B.
    /// </summary>
    public class VMFlawEdge : AbstractVMFlaw
    {
        public override bool IsDepthVisible => false;
        public override bool IsLengthVisible => true;

        /// <summary>
        /// Chains to the parameterless constructor, so the tables and ValidatedProperties exist
        /// before the flaw data is attached.
        /// </summary>
        public VMFlawEdge(DataModel.Geometry.Flaw.FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }

        public VMFlawEdge()
        {
            ValidatedProperties = new string[] { "a", "B", "W", "L", "User Defined Mk" };

            // SensitivityParameters must be created here before the AddSensCritParameter calls,
            // because that helper writes into it without creating it.
            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

            // The sensitivity and criticality arguments are left at their defaults, so all five
            // entries go into both tables.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength,
                                 "Flaw Length (a)",
                                 c => c.GeometryData.a,
                                 (c, x) => c.GeometryData.a = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness,
                                 "Section Thickness (B)",
                                 c => c.GeometryData.B,
                                 (c, x) => c.GeometryData.B = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionWidth,
                                 "Section Width (W)",
                                 c => c.GeometryData.W,
                                 (c, x) => c.GeometryData.W = x);
            // The value entered is a/W and only a moves: with W = 100 a ratio of 0.3 sets a = 30.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength_a_Vs_SectionWidth_W,
                                 "a/W ratio, varying a, enter ratios",
                                 c => c.GeometryData.a / c.GeometryData.W,
                                 (c, x) => c.GeometryData.a = x * c.GeometryData.W);
            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength,
                                 "Attachment Length (L)",
                                 c => c.GeometryData.L,
                                 (c, x) => c.GeometryData.L = x);
        }

        /// <summary>
        /// The flaw has one dimension, so every direction grows a.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            Flaw.a = Flaw.a + dx;
        }

        #region Configuration / Checking

        public override bool MkPossible => true;
        public override bool Possible2DFullPenetration => true;
        public override bool UsesA => true;

        public override double ParametricDepth(bool bypassZLimit)
        {
            // The result never depends on a. It is 0.15 mm, or 0.006 in for US units, unless
            // bypassZLimit is set, in which case it is 0.
            return bypassZLimit ? 0 : ZeroPoint15Length;
        }

        #endregion

        #region Validation

        protected override string GetValidationError(string propertyName)
        {
            // A name outside ValidatedProperties returns null before the switch, so a field that
            // is not listed never shows an error.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            switch (propertyName)
            {
                // The ?? runs the a/W check only when a is positive, so a zero a reports only the
                // positivity message.
                case "a": return ValidatePositive(Flaw.a, CommonStrings.STR_Errora) ?? ValidateaW();
                case "B": return ValidatePositive(Flaw.B, CommonStrings.STR_ErrorB);
                case "W": return ValidatePositive(Flaw.W, CommonStrings.STR_ErrorW) ?? ValidateaW();
                // This check applies only to the 2D full-penetration and 3D Mk solutions; any
                // other Mk type gives null.
                case "L": return ValidateMkAttachmentLength();
                case "User Defined Mk": return ValidateUDMk();
            }
            return null;
        }

        /// <summary>
        /// The edge-flaw solution holds up to a/W = 0.6.
        /// </summary>
        private string ValidateaW()
        {
            // The test is strictly greater than: with W = 100, a = 60 passes and a = 60.1 fails.
            if (Flaw.a > 0.6 * Flaw.W)
                return String.Format(CommonStrings.STR_ErroraWgt06, Flaw.a, Flaw.W);
            return null;
        }

        #endregion
    }
}
