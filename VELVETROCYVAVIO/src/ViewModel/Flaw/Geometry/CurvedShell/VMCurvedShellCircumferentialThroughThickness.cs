/*
 * Handles a circumferential through-thickness flaw in a curved shell. It reuses the axial
 * through-thickness view model for construction and state, and replaces only validation and the
 * split-primary-stress flag. GetValidationError accepts descriptive aliases alongside the short
 * names and routes them to the same checks. Limits tie a to W and R, and B to R; the limits on a
 * against the circumference are skipped for fatigue runs.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.Types;
using Common.Logging;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.CurvedShell
{
    public class VMCurvedShellCircumferentialThroughThickness : VMCurvedShellAxialThroughThickness
    {
        #region Private Variables
        private ILog _logger = LogManager.GetLogger("VMCurvedShellCircumferentialThroughThickness");
        #endregion

        #region Constructor        

        /// <summary>
        /// Both constructors only forward to the base class, so validated names and sensitivity
        /// parameters come from there.
        /// </summary>
        public VMCurvedShellCircumferentialThroughThickness
            (FlawData _flaw) : base (_flaw)
        {


        }
        public VMCurvedShellCircumferentialThroughThickness
            () : base()
        {
        }

        #endregion

        public override Boolean UseSplitPrimaryStresses
        {
            get { return true; }
        }

        protected override string GetValidationError(string propertyName)
        {
            // An alias such as "FlawLength" only reaches its validator if ValidatedProperties
            // lists it; any other name returns null here.
            if (Array.IndexOf(this.ValidatedProperties, propertyName) < 0) return null;

            string result = null;

            switch (propertyName)
            {
                case "a":
                case "FlawLength":
                    result = this.Validatea();
                    break;

                case "B":
                case "SectionThickness":
                    result = this.ValidateB();
                    break;
                case "W":
                case "SectionWidth":
                    result = this.ValidateW();
                    break;
                case "L":
                    result = this.ValidateL();
                    break;
                case "R":
                    result = this.ValidateR();
                    break;
                case "User Defined Mk":
                    result = this.ValidateUDMk();
                    break;
            }

            return result;

        }
        private string Validatea()
        {
            // The local named Ri holds Flaw.R itself here, not R − B/2.
            double Ri = this.Flaw.R;
            if (this.Flaw.a <= 0)
            {
                return string.Format(CommonStrings.STR_Errora, this.Flaw.a);
            }
            // a must be under W/2, so the full length 2a stays below W. For example, W = 100
            // allows a just under 50.
            if (this.Flaw.a >= this.Flaw.W / 2)
            {
                return string.Format(CommonStrings.STR_Error2AW, 2 * this.Flaw.a, this.Flaw.W);
            }
            if (SolverType != CalculationType.Fatigue)
            {
                // Outside fatigue runs, 2a may not exceed 0.5·π·R. For example, R = 100 gives a
                // limit of about 157.08, so a ≤ 78.54.
                if ((2 * this.Flaw.a / (Math.PI * Ri)) < 0 || (2 * this.Flaw.a) > (0.5 * (Math.PI * Ri)))
                {
                    return string.Format(CommonStrings.STR_Error2a_piRgt02, 2 * this.Flaw.a, Ri);
                }
            }
            return null;
        }

        private string ValidateB()
        {
            if (this.Flaw.B <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorB, this.Flaw.B);
            }
            // B may be at most 0.2·R, where R is the inherited R property. For example, R = 100
            // allows B up to 20.
            if (this.Flaw.B > 0.2 * R || this.Flaw.B / R < 0)
            {
                return string.Format(CommonStrings.STR_Error_02gtBRlt0, this.Flaw.B, R);
            }
            return null;
        }

        private string ValidateW()
        {
            if (this.Flaw.W <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorW, this.Flaw.W);
            }
            if (this.Flaw.a >= this.Flaw.W / 2)
            {
                return string.Format(CommonStrings.STR_Error2AW, 2 * this.Flaw.a, this.Flaw.W);
            }
            return null;
        }

        private string ValidateL()
        {
            if (this.Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing || this.Flaw.MkSolution == MkType.MK3D)
            {
                if (this.Flaw.L <= 0)
                {
                    return string.Format(CommonStrings.STR_ErrorL, this.Flaw.L);
                }
            }
            return null;
        }
        private string ValidateR()
        {
            // Here Ri is R − B/2 and must be positive, while Ro is taken as Flaw.R for the
            // remaining ratio checks.
            double Ri = this.Flaw.R - this.Flaw.B / 2;
            double Ro = this.Flaw.R;
            if (Ri <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorRi, Ri, this.Flaw.R + this.Flaw.B / 2, this.Flaw.B);
            }
            if (this.Flaw.B > 0.2 * Ro || this.Flaw.B / Ro < 0)
            {
                return string.Format(CommonStrings.STR_Error_02gtBRlt0, this.Flaw.B, Ro);
            }
            if (SolverType != CalculationType.Fatigue)
            {
                // 1.5707963267948966 equals 0.5·π, so this matches the 2a limit in Validatea and
                // makes a change to R flag it too.
                if ((2 * this.Flaw.a / (Math.PI * Ro)) < 0 || (2 * this.Flaw.a) > (1.5707963267948966 * Ro))
                {
                    return string.Format(CommonStrings.STR_Error2a_piRgt02, 2 * this.Flaw.a, Ro);
                }
            }
            return null;
        }
    }
}
