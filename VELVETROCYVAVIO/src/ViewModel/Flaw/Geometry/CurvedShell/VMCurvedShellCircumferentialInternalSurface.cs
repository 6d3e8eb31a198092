/*
 * Presents a semi-elliptical circumferential surface flaw in a curved shell, with depth a and
 * half-length c, to the view layer. The constructor lists the validated property names and
 * registers sensitivity and criticality parameters. These include linked ones that keep a/c fixed
 * or vary a ratio against B, W or the outer radius R + B/2. Validation runs from the
 * IDataErrorInfo indexer through GetValidationError into per-field methods. Constraints that tie
 * two fields together are repeated in each field's method, so both fields flag the same conflict.
 * ParametricDepth finds how deep the ellipse edge lies at angle Theta, and Grow extends a, c or
 * both by a step.
 */
using System;
using System.ComponentModel;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.Types;


namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.CurvedShell
{
    public class VMCurvedShellCircumferentialInternalSurface : AbstractVMFlaw, IDataErrorInfo
    {
        #region Constructor        

        public VMCurvedShellCircumferentialInternalSurface(

            FlawData Flaw)
            : this()
        {
            // Chains to the parameterless constructor first, so ValidatedProperties and the
            // parameter dictionaries exist before Initialize runs.
            Initialize(Flaw);
        }

        public VMCurvedShellCircumferentialInternalSurface()
        {
            // Each entry must match a case in GetValidationError; names not listed get null before
            // the switch.
            ValidatedProperties = new[]
            {
                  "a"
                , "c"
                , "Theta" 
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


            AddSensCritParameter(
                SensitiveCriticalParameter.FlawHeight,
                "Flaw Height (a)",
                (c) => { return c.GeometryData.a; },
                (c, x) => { c.GeometryData.a = x; });

            // The user works with the full length 2c while the geometry stores c. For example,
            // entering 30 stores c = 15.
            AddSensCritParameter(
                SensitiveCriticalParameter.FlawLength,
                "Flaw Length (2c)",
                (c) => { return 2 * c.GeometryData.c; },
                (c, x) => { c.GeometryData.c = x / 2; });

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

            AddSensCritParameter(
                SensitiveCriticalParameter.SectionRadius,
                "Section Radius (Ro)",
                (c) => { return c.GeometryData.R + c.GeometryData.B / 2; },
                (c, x) => { c.GeometryData.R = x - c.GeometryData.B / 2; });

            // Theta is read and written in degrees; ParametricDepth converts it to radians.
            AddSensCritParameter(
                SensitiveCriticalParameter.ParametricAngle,
                "Parametric Angle (θ) degrees",
                (c) => { return c.GeometryData.Theta; },
                (c, x) => { c.GeometryData.Theta = x; });

            // The setter computes the new c from the old c/a ratio before overwriting a; swapping
            // the two statements would make the ratio use the new a. For example, with a = 2 and c
            // = 10, entering 4 gives c = 4·5 = 20 and then a = 4.
            AddSensCritParameter(
                SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a,
                "constant a/c, entering a",
                  (c) => { return c.GeometryData.a; },
                (c, x) => { c.GeometryData.c = x * (c.GeometryData.c / c.GeometryData.a); c.GeometryData.a = x; });

            // This is the mirror of the previous setter: a is rescaled from the old a/c before c
            // changes. For example, with a = 2 and c = 10, entering 20 gives a = 4 and then c =
            // 20.
            AddSensCritParameter(
                SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c,
                "constant a/c, entering c",
                (c) => { return c.GeometryData.c; },
                (c, x) => { c.GeometryData.a = x * (c.GeometryData.a / c.GeometryData.c); c.GeometryData.c = x; });

            AddSensCritParameter(
                SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B,
                "a/B ratio, varying a, enter ratios",
                (c) => { return c.GeometryData.a / c.GeometryData.B; },
                (c, x) => { c.GeometryData.a = x * c.GeometryData.B; });

            // The ratio uses the full length 2c. For example, a ratio of 0.1 with W = 600 sets c =
            // 0.1·600/2 = 30.
            AddSensCritParameter(
                SensitiveCriticalParameter.FlawLength_c_Vs_SectionWidth_W,
                "2c/W ratio, varying c, enter ratios ",
                (c) => { return 2 * c.GeometryData.c / c.GeometryData.W; },
                (c, x) => { c.GeometryData.c = x * c.GeometryData.W / 2; });

            // Stored R is mid-wall, so Ro = R + B/2 and the setter solves R = x·B − B/2. For
            // example, 5.5 with B = 20 gives R = 100.
            AddSensCritParameter(
                SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B,
                "Ro/B ratio, varying Ro, enter ratios ",
                (c) => { return (c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B; },
                (c, x) => { c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2; });

        }

        #endregion

        /// <summary>
        /// Each direction grows its own dimension by dx; LengthAndDepth adds the same dx to both a
        /// and c. Any other direction value throws ArgumentOutOfRangeException.
        /// </summary>
        protected override void Grow(double dx, TearingDirection direction)
        {
            if (direction == TearingDirection.DepthOnly) this.Flaw.a += dx;
            else if (direction == TearingDirection.LengthOnly) this.Flaw.c += dx;
            else if (direction == TearingDirection.LengthAndDepth) { this.Flaw.a += dx; this.Flaw.c += dx; }
            else throw new ArgumentOutOfRangeException("direction");
        }

        #region Public Properties
        /// <summary>
        /// These are constant capability flags for this flaw type: Mk, 2D full penetration, 3D and
        /// weight-function solutions are allowed, and 2D fillet is not. The flaw uses a, c and
        /// Theta and shows the length as 2c.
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
            get { return true; }
        }

        public override Boolean UsesA
        {
            get { return true; }
        }

        public override Boolean UsesC
        {
            get { return true; }
        }

        public override Boolean View2c
        {
            get { return true; }
        }

        public override Boolean UsesTheta
        {
            get { return true; }
        }

        /// <summary>
        /// Chooses which surface CalculateWFromRandB measures; it defaults to false, which gives
        /// the outer circumference.
        /// </summary>
        public Boolean InternalFlaw { get; set; }

        #endregion

        public override Double ParametricDepth(Boolean bypassZLimit)
        {

            // ZeroPoint15Length only applies when sin θ is zero, and bypassZLimit drops it to 0.
            Double result = this.ZeroPoint15Length;

            if (bypassZLimit) result = 0;

            //The depth parameter is the distance to the flaw edge at angle θ, or the length of the zero to .15 length region of the weight function where sinθ is zero
            Double dWant = 0;
            Double aa = this.Flaw.a;
            Double cc = this.Flaw.c;
            Double theta = UnitConversion.ToRadians(this.Flaw.Theta);
            // A zero c is replaced by a, which turns the ellipse into a circle and keeps 1/cc
            // finite. The formula then reduces to a·|sin θ|.
            if (this.Flaw.c == 0)
                cc = aa;

            cc = Math.Pow(cc, 2);
            aa = Math.Pow(aa, 2);

            Double sintheta2 = Math.Pow(Math.Sin(theta), 2);
            // This is the polar radius of the ellipse with semi-axes c and a at angle θ, times sin
            // θ: the depth of the flaw edge below the surface. At θ = 90° it equals a. For
            // example, with a = 2, c = 4 and θ = 30°, the denominator is 0.0625 − 0.015625 +
            // 0.0625 = 0.109375, and dWant = √(0.25/0.109375) ≈ 1.512.
            dWant = Math.Sqrt(sintheta2 / (1 / cc - sintheta2 / cc + sintheta2 / aa));

            // sin θ is rounded to six places and compared with 1e-6, so θ = 0 (the only such angle
            // ValidateTheta accepts) counts as zero. Here the formula gives 0, and the
            // ZeroPoint15Length floor applies instead.
            if (Math.Abs(Math.Round(Math.Sin(theta), 6)) <= 0.000001)
                dWant = Math.Max(result, dWant);

            return dWant;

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

        public override Boolean IsDepthVisible
        {
            get { return true; }
        }

        public override Boolean IsLengthVisible
        {
            get { return true; }
        }

        /// <summary>
        /// With R = 100 and B = 20, this gives 2π·90 ≈ 565.49 when InternalFlaw is set and 2π·110 ≈
        /// 691.15 otherwise.
        /// </summary>
        public Double CalculateWFromRandB()
        {
            if (this.InternalFlaw) return 2 * Math.PI * (this.Flaw.R - this.Flaw.B / 2);
            else return 2 * Math.PI * (this.Flaw.R + this.Flaw.B / 2);

        }

        #region Implementation of IDataErrorInfo
        /// <summary>
        /// No object-level error is reported; errors come only per property.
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

            if (Array.IndexOf(this.ValidatedProperties, propertyName) < 0) return null;

            string result = null;

            switch (propertyName)
            {
                case "a":
                    result = this.Validatea();
                    break;
                case "c":
                    result = this.Validatec();
                    break;
                case "Theta":
                    result = this.ValidateTheta();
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

        /// <summary>
        /// a must be positive, strictly below B, and at most 2c. For example, c = 3 allows a up to
        /// 6.
        /// </summary>
        private string Validatea()
        {
            if (this.Flaw.a <= 0)
            {
                return string.Format(CommonStrings.STR_Errora, this.Flaw.a);
            }
            
                if (this.Flaw.a >= this.Flaw.B)
                {
                    return string.Format(CommonStrings.STR_ErroragtB, this.Flaw.a, this.Flaw.B);
                }
                if (this.Flaw.a > 2 * this.Flaw.c)
                {
                    return string.Format(CommonStrings.STR_Errora2c, this.Flaw.a, this.Flaw.c);
                }
            
            return null;
        }

        /// <summary>
        /// c must be positive, and 2c must be strictly below W. The a ≤ 2c check is repeated here
        /// so it shows on c as well as a.
        /// </summary>
        private string Validatec()
        {
            Double Ri = this.Flaw.R - this.Flaw.B / 2;
            Double c = this.Flaw.c;
            if (this.Flaw.c <= 0)
            {
                return string.Format(CommonStrings.STR_Errorc, this.Flaw.c);
            }
            
                if (2 * this.Flaw.c >= this.Flaw.W)
                {
                    return string.Format(CommonStrings.STR_Error2cgtW, 2 * this.Flaw.c, this.Flaw.W);
                }
                if (this.Flaw.a > 2 * this.Flaw.c)
                {
                    return string.Format(CommonStrings.STR_Errora2c, this.Flaw.a, this.Flaw.c);
                }
                // This check applies only outside fatigue runs with the BS7910_P_9_2 reference
                // stress. There, c may not exceed π·Ri, half the inner circumference, beyond a
                // 1e-9 tolerance. For example, R = 100 and B = 20 give Ri = 90 and a limit of
                // about 282.74.
                if (SolverType != CalculationType.Fatigue && RefStress == RefStressSolution.BS7910_P_9_2 && (c - Math.PI * Ri) > 0.000000001)
                {
                    return string.Format(CommonStrings.STR_ErrorcRi, this.Flaw.c, Ri);

                }
            
            return null;
        }
        private string ValidateTheta()
        {
            // Theta is limited to 0 through 90 degrees inclusive.
            if (this.Flaw.Theta > 90 || this.Flaw.Theta < 0)
            {
                return string.Format(CommonStrings.STR_ErrorTheta, this.Flaw.Theta);
            }
            return null;
        }
        private string ValidateB()
        {
            if (this.Flaw.B <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorB, this.Flaw.B);
            }

                // This repeats the a < B check so editing B also flags a flaw that is too deep.
                if (this.Flaw.a >= this.Flaw.B)
                {
                    return string.Format(CommonStrings.STR_ErroragtB, this.Flaw.a, this.Flaw.B);
                }

                return null;
        }

        private string ValidateW()
        {
            if (this.Flaw.W <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorW, this.Flaw.W);
            }

                // This repeats the 2c < W check so editing W also flags a flaw that is too long.
                if (2 * this.Flaw.c >= this.Flaw.W)
                {
                    return string.Format(CommonStrings.STR_Error2cgtW, 2 * this.Flaw.c, this.Flaw.W);
                }
                return null;
        }

        private string ValidateL()
        {
            // L is only required to be positive for the two Mk solutions listed; any other
            // MkSolution accepts any L.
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
            double Ri = this.Flaw.R - this.Flaw.B / 2;
            double c = this.Flaw.c;
            // The inner radius must be positive. This is checked before the c against π·Ri limit,
            // which is repeated here so that changing R or B flags it on R too.
            if (Ri <= 0)
            {
                return string.Format(CommonStrings.STR_ErrorRi, Ri, this.Flaw.R + this.Flaw.B / 2, this.Flaw.B);
            }
            if (SolverType != CalculationType.Fatigue && RefStress == RefStressSolution.BS7910_P_9_2 && (c - Math.PI * Ri) > 0.000000001)
            {
                return string.Format(CommonStrings.STR_ErrorcRi, this.Flaw.c, Ri);

            }
                return null;
        }
        #endregion
    }
}
