using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate
{
    /// <summary>
    /// Screen model for an embedded flaw of height 2a and length 2c whose nearer edge lies p below
    /// the surface; the same model serves plates, shells and pipes. a and c are stored as halves.
    /// </summary>
    public class VMFlawEmbedded : AbstractVMFlaw
    {
        public override bool IsDepthVisible => true;
        public override bool IsLengthVisible => true;

        public VMFlawEmbedded(DataModel.Geometry.Flaw.FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }

        public VMFlawEmbedded()
        {
            ValidatedProperties = new string[] { "a", "c", "p", "Theta", "B", "W" };

            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

            // Heights and lengths are shown whole and stored as halves: an entry of 10 stores 5.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight,
                                 "Flaw Height (2a)",
                                 c => 2 * c.GeometryData.a,
                                 (c, x) => c.GeometryData.a = x / 2.0);
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength,
                                 "Flaw Length (2c)",
                                 c => 2 * c.GeometryData.c,
                                 (c, x) => c.GeometryData.c = x / 2.0);
            AddSensCritParameter(SensitiveCriticalParameter.FlawLigament,
                                 "Flaw Ligament (p)",
                                 c => c.GeometryData.p,
                                 (c, x) => c.GeometryData.p = x);
            AddSensCritParameter(SensitiveCriticalParameter.ParametricAngle,
                                 "Parametric Angle (θ) degrees",
                                 c => c.GeometryData.Theta,
                                 (c, x) => c.GeometryData.Theta = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness,
                                 "Section Thickness (B)",
                                 c => c.GeometryData.B,
                                 (c, x) => c.GeometryData.B = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionWidth,
                                 "Section Width (W)",
                                 c => c.GeometryData.W,
                                 (c, x) => c.GeometryData.W = x);
            // Both keep the aspect ratio: the other half-dimension is rescaled with the old ratio
            // before the entered one is stored.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a,
                                 "constant a/c, entering a",
                                 c => c.GeometryData.a,
                                 (c, x) => { c.GeometryData.c = x * (c.GeometryData.c / c.GeometryData.a); c.GeometryData.a = x; });
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c,
                                 "constant a/c, entering c",
                                 c => c.GeometryData.c,
                                 (c, x) => { c.GeometryData.a = x * (c.GeometryData.a / c.GeometryData.c); c.GeometryData.c = x; });
        }

        /// <summary>
        /// Adds dx to a, to c, or to both. Any other direction throws.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.DepthOnly)
                Flaw.a = Flaw.a + dx;
            else if (direction == TearingDirection.LengthOnly)
                Flaw.c = Flaw.c + dx;
            else if (direction == TearingDirection.LengthAndDepth)
            {
                Flaw.a = Flaw.a + dx;
                Flaw.c = Flaw.c + dx;
            }
            else
                throw new ArgumentOutOfRangeException(nameof(direction));
        }

        #region Configuration / Checking

        public override bool UsesA => true;
        public override bool UsesC => true;
        public override bool UsesP => true;
        public override bool UsesTheta => true;
        public override bool View2a => true;
        public override bool View2c => true;
        public override double R => Flaw.R;

        #endregion

        #region Validation

        protected override string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            switch (propertyName)
            {
                case "a": return ValidatePositive(Flaw.a, CommonStrings.STR_Errora) ?? ValidateThrough();
                case "c": return ValidatePositive(Flaw.c, CommonStrings.STR_Errorc) ?? ValidateLengthToWidth();
                case "p": return ValidatePositive(Flaw.p, CommonStrings.STR_Errorp) ?? ValidateThrough();
                case "Theta": return ValidateTheta();
                case "B": return ValidatePositive(Flaw.B, CommonStrings.STR_ErrorB) ?? ValidateThrough();
                case "W": return ValidatePositive(Flaw.W, CommonStrings.STR_ErrorW) ?? ValidateLengthToWidth();
            }
            return null;
        }

        /// <summary>
        /// The solution is evaluated at angles from -90 to 90 degrees, both tips included.
        /// </summary>
        private string ValidateTheta()
        {
            if (Flaw.Theta > 90 || Flaw.Theta < -90)
                return String.Format(CommonStrings.STR_ErrorEmbeddedTheta, Flaw.Theta);
            return null;
        }

        /// <summary>
        /// The flaw and its ligament must fit in the section: 2a + 2p not above B, so the flaw centre
        /// is not nearer the far surface than the surface p is measured from.
        /// </summary>
        private string ValidateThrough()
        {
            if (2 * Flaw.a + 2 * Flaw.p > Flaw.B)
                return String.Format(CommonStrings.STR_Error2a2pgtB, 2 * Flaw.a, 2 * Flaw.p, Flaw.B);
            return null;
        }

        /// <summary>
        /// The embedded-flaw solution holds up to 2c/W = 0.5.
        /// </summary>
        private string ValidateLengthToWidth()
        {
            if (2 * Flaw.c > 0.5 * Flaw.W)
                return String.Format(CommonStrings.STR_Error2cGtW2, 2 * Flaw.c, Flaw.W);
            return null;
        }

        #endregion
    }
}
