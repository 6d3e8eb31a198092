/*
 * Holds the view-model state for a circumferential internal surface flaw with depth a and
 * half-length c, on a section of thickness B and mean radius R. The constructor fixes the
 * validated property names and registers sensitivity parameters, including two that keep a/c
 * constant while one size is entered. Grow moves a, c or both by the tearing step, and
 * ParametricDepth picks a depth from the flaw location. The IDataErrorInfo indexer routes each
 * property name through GetValidationError to a per-field check on the shared Flaw data.
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;
using System;
using System.ComponentModel;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders
{
    public class VMPipesCylindersCircumferentialInternalSurface : AbstractVMFlaw, IDataErrorInfo
    {
        public VMPipesCylindersCircumferentialInternalSurface(FlawData _flaw)
            : this()
        {
            Initialize(_flaw);
        }

        #region constructor

        /// <summary>
        /// Flaw Length is shown as 2c but stored as c, so entering 40 stores c = 20. Ro maps to the
        /// mean radius as R = Ro − B/2.
        /// </summary>
        public VMPipesCylindersCircumferentialInternalSurface() : base()
        {
            ValidatedProperties = new[] { "a", "c", "B", "L", "R", "User Defined Mk" };
            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)", c => c.GeometryData.a, (c, x) => c.GeometryData.a = x);
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength, "Flaw Length (2c)", c => 2*c.GeometryData.c, (c, x) => c.GeometryData.c = x/2);
            AddSensCritParameter(SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)", c => c.GeometryData.B, (c, x) => c.GeometryData.B = x);
            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)", c => c.GeometryData.L, (c, x) => c.GeometryData.L = x);
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius, "Section Radius (Ro)", c => c.GeometryData.R + c.GeometryData.B / 2, (c, x) => c.GeometryData.R = x - c.GeometryData.B / 2);
            // The new c is computed from the old ratio before a is overwritten. With a = 2, c = 10
            // and an entry of 4, c becomes 4·(10/2) = 20 and then a becomes 4. Setting a first
            // would make the ratio 1. The ratio needs a non-zero a.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a, ("constant a/c, entering a"), c => c.GeometryData.a , (c, x) => { c.GeometryData.c = x * (c.GeometryData.c / c.GeometryData.a); c.GeometryData.a = x; });
            // Mirrors the line above: a is rescaled by the old a/c before c is replaced, so the
            // ratio needs a non-zero c.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c, ("constant a/c, entering c"), c => c.GeometryData.c, (c, x) => { c.GeometryData.a = x * (c.GeometryData.a / c.GeometryData.c); c.GeometryData.c = x; });
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, ("a/B ratio, varying a, enter ratios"), c => c.GeometryData.a / c.GeometryData.B, (c, x) => c.GeometryData.a = x * c.GeometryData.B);
            AddSensCritParameter(SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, ("Ro/B ratio, varying Ro, enter ratios "), c => (c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B, (c, x) => c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2);
        }

        /// <summary>
        /// Depth-only, length-only and combined tearing add dx to a, to c, or to both; any other
        /// direction throws ArgumentOutOfRangeException. With a = 3, c = 10 and dx = 0.5, combined
        /// growth gives a = 3.5 and c = 10.5.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.DepthOnly)
            {
                Flaw.a += dx;
            }
            else if (direction == TearingDirection.LengthOnly)
            {
                Flaw.c += dx;
            }
            else if (direction == TearingDirection.LengthAndDepth)
            {
                Flaw.a += dx;
                Flaw.c += dx;
            }
            else
                throw new ArgumentOutOfRangeException(nameof(direction));
        }

        #endregion

        #region Properties and flags

        public override bool MkPossible => true;

        public override bool Possible2DFillet => false;

        
        public override bool Possible2DFullPenetration => true;

        
        public override bool PossibleToUse3D => true;

        public override bool UsesA => true;

        public override bool UsesC => true;

        public override bool View2c => true;

        public override bool CanUseMultipleMk => true;

        #endregion

        #region other Methods
        public override double ParametricDepth(bool bypassZLimit)
        {
            // bypassZLimit drops the ZeroPoint15Length floor to zero, so only the location rules
            // below decide the result.
            var ZeroPoint15 = ZeroPoint15Length;
            if (bypassZLimit)
            {
                ZeroPoint15 = 0.0;
            }
            // For the other location, Theta = 0 gives only the 0.15 floor; otherwise it
            // is the larger of the floor and a.
            if (Flaw.FlawLocation == FlawLocation.other)
            {
                if (Flaw.Theta == 0.0)
                {
                    return ZeroPoint15;
                }

                return Math.Max(ZeroPoint15, Flaw.a);
            }

            // At the deepest point the depth is a raised to the floor, so a = 2 with a floor of 3
            // gives 3.
            if (Flaw.FlawLocation == FlawLocation.deepest)
            {
                return Math.Max(ZeroPoint15, Flaw.a);
            }

            // Any other location gets only the floor and ignores a.
            return ZeroPoint15;

        }


        public override double R => Flaw.R;

        public override bool IsDepthVisible => true;

        public override bool IsLengthVisible => true;

        public override bool WeightFunctionPossible => true;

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
        {
            get { return GetValidationError(propertyName); }
        }

        protected override string GetValidationError(string propertyName)
        {

            // Names outside ValidatedProperties skip validation and return null.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string error = null;
            switch (propertyName)
            {
                case "a": error = Validatea(); break;
                case "c": error = Validatec(); break;
                case "B": error = ValidateB(); break;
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

            // Depth must stay strictly below thickness, so a = B already fails.
            if (Flaw.a >= Flaw.B)
            {
                return string.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);
            }

            return null;
        }

        private string Validatec()
        {
            // ri is the bore radius, R − B/2.
            double ri = Flaw.R - Flaw.B / 2.0;
            double c = Flaw.c;

            if (c <= 0)
            {
                return string.Format(CommonStrings.STR_Errorc, c);
            }

            // The circumference limit on c applies only outside fatigue runs, and only with the
            // BS7910_P_9_2 reference stress solution.
            if (this.SolverType != CalculationType.Fatigue)
            {
                if (RefStress == RefStressSolution.BS7910_P_9_2)
                {
                    // c may exceed π·ri by no more than 1e-9. R = 100 and B = 10 give ri = 95 and
                    // a limit of about 298.45.
                    if (c - System.Math.PI * ri > 1e-9)
                    {
                        return string.Format(CommonStrings.STR_ErrorcRi, Flaw.c, ri);
                    }
                }
            }

            return null;
        }

        private string ValidateB()
        {
            if (Flaw.B <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorB, Flaw.B);
            }

            // The a < B rule is repeated so a change to B also flags it.
            if (Flaw.a >= Flaw.B)
            {
                return string.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);
            }

            return null;
        }


        private string ValidateL()
        {

            // L must be positive only for the 2D full penetration non-load-bearing and 3D Mk
            // solutions.
            if ((Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing || Flaw.MkSolution == MkType.MK3D) && Flaw.L <= 0)
            {
                return (string.Format(CommonStrings.STR_ErrorL, Flaw.L));
            }

            return null;
        }

        private string ValidateR()
        {
            var ri = Flaw.R - Flaw.B / 2.0;
            // The bore radius R − B/2 must be positive; R = 4 with B = 10 gives −1 and fails.
            if (ri <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorRi, ri, Flaw.R + Flaw.B / 2.0, Flaw.B);
            }

            // Uses the same c ≤ π·ri condition as Validatec, so the R field reports it when a
            // change to R shrinks the bore.
            if (this.SolverType != CalculationType.Fatigue)
            {
                if (RefStress == RefStressSolution.BS7910_P_9_2)
                {

                    var c = Flaw.c;
                    if (c - System.Math.PI * ri > 1e-9)
                    {
                        return string.Format(CommonStrings.STR_ErrorcRi, Flaw.c, ri);
                    }
                }
            }

            return null;
        }
        #endregion // IDataErrorInfo
    }
}
