/*
 * Holds the view-model state for a circumferential internal long surface flaw. Its only flaw size
 * is the depth a, on a section of thickness B and mean radius R, so the bore radius is R − B/2 and
 * the outer radius is R + B/2. The constructor sets the validated property names and registers
 * sensitivity parameters as getter and setter pairs on the case geometry. The IDataErrorInfo
 * indexer sends each property name through GetValidationError to a per-field check on the shared
 * Flaw data. Grow changes only a, and ParametricDepth reads a against a floor.
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;
using CalculationType = VELVETRO.CYVAVIO.Types.CalculationType;
using System;
using Common.Logging;
using System.ComponentModel;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders
{
    public class VMPipesCylindersCircumferentialInternalLongSurface : AbstractVMFlaw, IDataErrorInfo
    {
        public override bool IsDepthVisible => true;
        public override bool IsLengthVisible => false;

        public VMPipesCylindersCircumferentialInternalLongSurface(FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }

        private readonly ILog  _logger = LogManager.GetLogger(nameof(VMPipesCylindersCircumferentialInternalLongSurface));
        #region constructor

        /// <summary>
        /// Ro entries are converted to and from the stored mean radius. With B = 10, entering Ro =
        /// 110 stores R = 105, and a Ro/B ratio of 12 stores R = 12·10 − 5 = 115. The ratio setters
        /// use the B in place when they run.
        /// </summary>
        public VMPipesCylindersCircumferentialInternalLongSurface() : base()
        {
            // These names are both the filter in GetValidationError and the keys the binding asks
            // for; a property not listed here never gets an error.
            ValidatedProperties = new[] { "a", "B", "L", "R", "User Defined Mk", "2h" };
            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)", c => c.GeometryData.a, (c, x) => c.GeometryData.a = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)", c => c.GeometryData.B, (c, x) => c.GeometryData.B = x);
            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)", c => c.GeometryData.L, (c, x) => c.GeometryData.L = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius, "Section Radius (Ro)", c => c.GeometryData.R + c.GeometryData.B / 2, (c, x) => c.GeometryData.R = x - c.GeometryData.B / 2);
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, ("a/B ratio, varying a, enter ratios"), c => c.GeometryData.a / c.GeometryData.B, (c, x) => c.GeometryData.a = x * c.GeometryData.B);
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, ("Ro/B ratio, varying Ro, enter ratios "), c => (c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B, (c, x) => c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2);
        }

        /// <summary>
        /// Every direction adds dx to a, so a = 5 and dx = 0.2 give a depth of 5.2.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.DepthOnly)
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

        public override bool MkPossible => true;

        public override bool Possible2DFillet => false;

        public override bool Possible2DFullPenetration => true;

        public override bool PossibleToUse3D => false;

        public override bool UsesA => true;

        #endregion

        #region other Methods
        /// <summary>
        /// Returns a raised to the ZeroPoint15Length floor, or a itself when bypassZLimit sets the
        /// floor to zero. For example, a = 2 with a floor of 3 gives 3, and gives 2 when bypassed.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            var ZeroPoint15 = ZeroPoint15Length;
            if (bypassZLimit)
            {
                ZeroPoint15 = 0.0;
            }

           return Math.Max(a, ZeroPoint15);

        }


        public override double R => Flaw.R;

        public override MismatchSolution MismatchSolution { get; set; }
        /// <summary>
        /// UseMismatch switches the 2h check on in Validate2h.
        /// </summary>
        public override bool UseMismatch { get; set; }
        public override bool WeightFunctionPossible => true;

        /// <summary>
        /// Cross Sectional Area = pi * (r12 - r22).  i.e. this is defined as an annulus
        /// </summary>
        public override double Area
        {
            // With mean radius R the outer and inner radii are R ± B/2. R = 100 and B = 10 give
            // π(105² − 95²) = 2000π ≈ 6283.2, which equals 2πRB.
            get
            {
                var firstBit = Math.Pow(Flaw.R + Flaw.B / 2.0, 2);
                var secondBit = Math.Pow(Flaw.R - Flaw.B / 2.0, 2);
                return Math.PI * (firstBit - secondBit);
                
            }
        }


        #endregion // other methods

        #region ValidatedProperties
        // Note not inheriting from verifiable as this class logic is very specific and bespoke
        // However we do need to emulate some of the functionality of that class.

        string IDataErrorInfo.Error
        {
            // No whole-object error is reported; errors come only per property through the
            // indexer.
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
            => GetValidationError(propertyName);

        protected override string GetValidationError(string propertyName)
        {

            // Names outside ValidatedProperties return null without running any check.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string error = null;
            switch (propertyName)
            {
                case "a": error = Validatea(); break;
                case "B": error = ValidateB(); break;
                case "L": error = ValidateL(); break;

                case "R": error = ValidateR(); break;
                case "2h": error = Validate2h(); break;
                case "User Defined Mk": error = ValidateUDMk(); break;
            }


            return error;

        }

        private string Validatea()
        {

            // The explicit double-to-decimal casts throw OverflowException for NaN, infinite or
            // very large values.
            var a = (decimal) Flaw.a;
            var B = (decimal) Flaw.B;


            if (a <= decimal.Zero)
            {
                return string.Format(CommonStrings.STR_Errora, Flaw.a);
            }

            // Depth is limited to 80% of thickness, so B = 10 allows a up to 8.
            if (a > 0.8M * B)
            {
                return string.Format(CommonStrings.STR_ErroraBlt08, Flaw.a, Flaw.B);
            }


            return null;
        }


        private string ValidateB()
        {
            var a = (decimal) Flaw.a;
            var R = (decimal) Flaw.R;
            var B = (decimal) Flaw.B;
            var r = R - B / 2M;


            if (B <= decimal.Zero)
            {
                return string.Format(CommonStrings.STR_ErrorB, Flaw.B);
            }

            // The a ≤ 0.8B rule is repeated so the B field also reports it when B changes.
            if (a > 0.8M * B)
            {
                return string.Format(CommonStrings.STR_ErroraBlt08, Flaw.a, Flaw.B);
            }

            // Thickness must lie between 10% and 25% of the bore radius r = R − B/2. R = 100 and B
            // = 20 give r = 90 and a range of 9 to 22.5, which passes. B = 30 gives r = 85 and an
            // upper bound of 21.25, which fails.
            if (B < 0.1M * r || B > 0.25M * r)
            {
                return string.Format(CommonStrings.STR_ErrorBRilt01gt025, Flaw.B, r);
            }

            return null;
        }

        private string Validate2h()
        {
            // Without mismatch h is not checked, so no error is raised for it.
            if (!UseMismatch)
                return null;

            if (Flaw.h <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorH, Flaw.h);
            }

            return null;
        }

        private string ValidateL()
        {

            // L has to be positive only for the 2D full penetration non-load-bearing and 3D Mk
            // solutions; any other solution accepts any L.
            if ((Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing || Flaw.MkSolution == MkType.MK3D)
                && Flaw.L <= 0)
            {
                return (string.Format(CommonStrings.STR_ErrorL, Flaw.L));
            }


            return null;
        }

        private string ValidateR()
        {
            var R = (decimal) Flaw.R;
            var B = (decimal) Flaw.B;
            var r = R - B / 2M;


            // The bore radius must be positive; R = 4 with B = 10 gives r = −1 and fails.
            if (r <= decimal.Zero)
            {
                return string.Format(CommonStrings.STR_ErrorRi, r, Flaw.R + Flaw.B / 2.0, Flaw.B);
            }

            // The thickness-to-bore rule from ValidateB is repeated so a change to R also reports
            // it.
            if (B < 0.1M * r || B > 0.25M * r)
            {
                return string.Format(CommonStrings.STR_ErrorBRilt01gt025, Flaw.B, r);
            }

            return null;
        }
        #endregion // IDataErrorInfo
    }
}
