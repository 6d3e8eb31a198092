/*
 * Presents a long circumferential surface flaw in a curved shell to the view layer. Depth a is its
 * only flaw dimension, and B, W, L and R are section inputs. The constructor fixes which property
 * names are validated. It also registers sensitivity and criticality parameters as getter/setter
 * pairs on a case's geometry; the radius-based ones convert between the stored R and an outer
 * radius of R + B/2. The IDataErrorInfo indexer sends each property name through
 * GetValidationError to a private Validate method, and each of these reads the shared Flaw data.
 * Grow and ParametricDepth override base hooks for flaw growth and weight-function depth.
 */
using System;
using System.ComponentModel;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.Types;
using Common.Logging;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.CurvedShell
{
    public class VMCurvedShellCircumferentialInternalLongSurface : AbstractVMFlaw, IDataErrorInfo
    {
        /// <summary>
        /// The depth input is shown and the length input hidden; this class validates and varies no
        /// c.
        /// </summary>
        public override Boolean IsDepthVisible
        {
            get { return true; }
        }

        public override Boolean IsLengthVisible
        {
            get { return false; }
        }        

        /// <summary>
        /// Returns the circumference at the inner surface (R - B/2) when InternalFlaw is set,
        /// otherwise at the outer surface (R + B/2). For example, R = 100 and B = 20 give 2π·90 ≈
        /// 565.49 for an internal flaw and 2π·110 ≈ 691.15 for an external one.
        /// </summary>
        public Double CalculateWFromRandB()
        {
            if (this.InternalFlaw) return 2 * Math.PI * (this.Flaw.R - this.Flaw.B / 2);
            else return 2 * Math.PI * (this.Flaw.R + this.Flaw.B / 2);
            
        }

        public VMCurvedShellCircumferentialInternalLongSurface(
            FlawData _flaw) : this()
        {

            Initialize(_flaw);

        }

        #region Private Variables

        private ILog _logger = LogManager.GetLogger("VMCurvedShellCircumferentialInternalLongSurface");
        #endregion

        #region Constructor        

        public VMCurvedShellCircumferentialInternalLongSurface
            ()
        {
            // Each name here must match a case in GetValidationError; a name missing from this
            // list is answered with null before the switch runs.
            ValidatedProperties = new[]
            {
                 "a"
                , "B"
                , "W"
                , "L"
                , "R"
                , "User Defined Mk"                
            };

            // sensitivity Criticality parameters for this Assessment Case type
            SensitivityParameters = new
                System.Collections.Generic.Dictionary<SensitiveCriticalParameter,
                    VELVETRO.CYVAVIO.DataModel.SolverSettings.SensitivityCriticalityParameter>();

            CriticalityParameters = new 
                System.Collections.Generic.Dictionary<SensitiveCriticalParameter,
                    VELVETRO.CYVAVIO.DataModel.SolverSettings.SensitivityCriticalityParameter>();


            // Each registration pairs a parameter key and label with a getter and setter that act
            // on a case's GeometryData, so a sweep can read the current value and write trial
            // values.
            AddSensCritParameter(
                SensitiveCriticalParameter.FlawHeight,
                "Flaw Height (a)",
                (c) => { return c.GeometryData.a; },
                (c, x) => { c.GeometryData.a = x; });

            AddSensCritParameter(
                SensitiveCriticalParameter.SectionThickness,
                "Section Thickness (B)",
                (c) => { return c.GeometryData.B; },
                (c, x) => { c.GeometryData.B = x; });

            AddSensCritParameter(
                SensitiveCriticalParameter.SectionWidth,
                "Section Width (W)",
                (c) => { return c.GeometryData.W; },
                (c, x) => { c.GeometryData.W = x; });

            AddSensCritParameter(
               SensitiveCriticalParameter.AttachmentLength,
               "Attachment Length (L)",
               (c) => { return c.GeometryData.L; },
               (c, x) => { c.GeometryData.L = x; });

            // The stored R is a mid-wall radius, so the getter reports Ro = R + B/2 and the setter
            // subtracts B/2 back. For example, entering Ro = 110 with B = 20 stores R = 100.
            AddSensCritParameter(
                SensitiveCriticalParameter.SectionRadius,
                "Section Radius (Ro)",
                (c) => { return c.GeometryData.R + c.GeometryData.B / 2; },
                (c, x) => { c.GeometryData.R = x - c.GeometryData.B / 2; });

            // The setter rescales a from the current B. For example, a ratio of 0.3 with B = 20
            // sets a = 6.
            AddSensCritParameter(
                SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B,
                "a/B ratio, varying a, enter ratios",
                (c) => { return c.GeometryData.a / c.GeometryData.B; },
                (c, x) => { c.GeometryData.a = x * c.GeometryData.B; });

            // Inverts Ro/B = (R + B/2)/B. For example, a ratio of 5.5 with B = 20 gives R = 5.5·20
            // − 10 = 100, so Ro = 110.
            AddSensCritParameter(
                SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B,
                "Ro/B ratio, varying Ro, enter ratios ",
                (c) => { return (c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B; },
                (c, x) => { c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2; });

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Both branches add dx to a, so the flaw deepens by dx whatever direction is passed.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.DepthOnly) this.Flaw.a += dx;
            else this.Flaw.a += dx;
        }        

        #endregion

        #region Public Properties

        /// <summary>
        /// These capability flags are constant for this flaw type: Mk and weight-function solutions
        /// are allowed, 2D full penetration is allowed, and 2D fillet and 3D are not.
        /// </summary>
        public override Boolean MkPossible
        {
            get { return true; }
        }

        public override Boolean Possible2DFillet
        {
            get { return false; }
        }

        public override Boolean Possible2DFullPenetration
        {
            get { return true; }
        }

        public override Boolean PossibleToUse3D
        {
            get { return false; }
        }       

        public override Boolean UsesA
        {
            get { return true; }
        }

        /// <summary>
        /// The zero to .15 length refers to a section of the parametric depth
        /// at which attachment loading will have an effect on the Mk Value.
        /// </summary>
        /// <param name="bypassZLimit"></param>
        /// <returns></returns>
        public override Double ParametricDepth(Boolean bypassZLimit)
        {

            // ZeroPoint15Length is the floor on depth unless bypassZLimit removes it. With a = 2
            // and ZeroPoint15Length = 3 the result is 3; with the bypass it is max(2, 0) = 2.
            Double result = this.ZeroPoint15Length;

            if (bypassZLimit) result = 0;

            //The depth parameter is equal to the maximum of ‘a’ and the length of the zero to .15 length region of the weight function
            return Math.Max(this.a, result);

        }

        public override double R
        {
            get
            {
                return this.Flaw.R;
            }
        }

        public override Boolean WeightFunctionPossible
        {
            get { return true; }
        }

        /// <summary>
        /// Chooses which surface CalculateWFromRandB measures. As an auto-property it starts false,
        /// which gives the outer circumference.
        /// </summary>
        public Boolean InternalFlaw { get; set; }

        #endregion

        #region Implementation of IDataErrorInfo
        /// <summary>
        /// No object-level error is reported; all errors come per property through the indexer.
        /// </summary>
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

            // Names outside ValidatedProperties return null at once, so the switch only sees
            // listed names.
            if (Array.IndexOf(this.ValidatedProperties, propertyName) < 0) return null;

            string result = null;

            switch (propertyName)
            {
                case "a":
                    result = this.Validatea();
                    break;

                case "B":
                    result = this.ValidateB();
                    break;
                case "W":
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
            // a must be positive and no more than 0.6·B. For example, B = 20 allows a up to 12,
            // and a = 12.1 fails.
            if (this.Flaw.a <= 0)
            {
                return string.Format(CommonStrings.STR_Errora, this.Flaw.a);
            }
            if (this.Flaw.a > 0.6 * this.Flaw.B)
            {
                return string.Format(CommonStrings.STR_Errorabgt06, this.Flaw.a, this.Flaw.B);
            }
            return null;
        }

        private string ValidateB()
        {
            if (this.Flaw.B <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorB, this.Flaw.B);
            }
            // This repeats the a against 0.6·B check so the linked error also shows on the B field
            // when B is edited.
            if (this.Flaw.a > 0.6 * this.Flaw.B)
            {
                return string.Format(CommonStrings.STR_Errorabgt06, this.Flaw.a, this.Flaw.B);
            }
            return null;
        }

        private string ValidateW()
        {
            if (this.Flaw.W <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorW, this.Flaw.W);
            }
            return null;
        }

        private string ValidateL()
        {
            // L is only checked for the two Mk solutions that use it; for any other MkSolution,
            // any L passes.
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
            // The inner radius R − B/2 must be positive. For example, R = 10 and B = 20 give Ri =
            // 0, which fails. The message also receives Ro = R + B/2 and B.
            double Ri = this.Flaw.R - this.Flaw.B / 2;
            if (Ri <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorRi, Ri, this.Flaw.R + this.Flaw.B / 2, this.Flaw.B);
            }

            return null;
        }
        #endregion
    }
}
