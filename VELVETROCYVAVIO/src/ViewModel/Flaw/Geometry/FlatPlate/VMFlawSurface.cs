/*
 * Provides the editable view of a surface flaw in a flat plate, described by height a, half-length
 * c and angle Theta. The parameterless constructor first chains to the flaw constructor with null,
 * which sets the validated names, and then registers sensitivity and criticality parameters as
 * label, getter and setter triples over a case's GeometryData. Grow changes a, c or both during
 * tearing, and ParametricDepth turns a, c and Theta into the depth at that angle. IDataErrorInfo
 * routes each property name through GetValidationError to one field check. Several checks compare
 * two fields, so editing one can raise an error reported under another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DeployLX.Licensing.v5;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate
{
    public class VMFlawSurface : AbstractVMFlaw, IDataErrorInfo
    {

        public override bool IsDepthVisible => true;
        public override bool IsLengthVisible => true;

        /// <summary>
        /// Assigns the flaw and the validated names only; this constructor registers no sensitivity
        /// or criticality parameters.
        /// </summary>
        public VMFlawSurface(DataModel.Geometry.Flaw.FlawData _flaw)
        {
            Flaw = _flaw;
            ValidatedProperties = new string[] { "a", "c", "Theta", "B", "W", "L", "User Defined Mk" };
        }

        /// <summary>
        /// Runs the flaw constructor with null first, so Flaw is null and ValidatedProperties is
        /// set before the tables below are built.
        /// </summary>
        public VMFlawSurface()
            : this(null)
        {

            SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

            //add the sensitivities
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight,
                                "Flaw Height (a)",
                                c => c.GeometryData.a,
                                (c, x) => c.GeometryData.a = x);
            // The geometry stores the half-length c while the user sees 2c: entering 40 stores c =
            // 20.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength,
                                 "Flaw Length (2c)",
                                 c => 2 * c.GeometryData.c,
                                 (c, x) => c.GeometryData.c = x / 2.0);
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

            // Scales c by the old c/a ratio before overwriting a, so the aspect ratio holds. With
            // a = 5 and c = 10, entering 8 stores c = 16 and then a = 8. Swapping the two
            // statements would use the new a and leave c unchanged. An a of zero makes the ratio
            // undefined.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a,
                                "constant a/c, entering a",
                                c => c.GeometryData.a,
                                (c, x) => { c.GeometryData.c = x * (c.GeometryData.c / c.GeometryData.a); c.GeometryData.a = x; });
            // Mirror of the previous setter: a is rescaled by the old a/c before c changes. With a
            // = 5 and c = 10, entering 20 stores a = 10 and then c = 20.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c,
                                 "constant a/c, entering c",
                                 c => c.GeometryData.c,
                                 (c, x) => { c.GeometryData.a = x * (c.GeometryData.a / c.GeometryData.c); c.GeometryData.c = x; });

            // a/B with B held: with B = 25, entering 0.2 stores a = 5.
            AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B,
                                "a/B ratio, varying a, enter ratios",
                                c => c.GeometryData.a / c.GeometryData.B,
                                (c, x) => c.GeometryData.a = x * c.GeometryData.B);
            // 2c/W with W held: with W = 100, entering 0.3 stores c = 15.
            AddSensCritParameter(SensitiveCriticalParameter.FlawLength_c_Vs_SectionWidth_W,
                                "2c/W ratio, varying 2c, enter ratios",
                                c => 2 * c.GeometryData.c / c.GeometryData.W,
                                (c, x) => c.GeometryData.c = x * c.GeometryData.W / 2.0);
            AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength,
                                 "Attachment Length (L)",
                                 c => c.GeometryData.L,
                                 (c, x) => c.GeometryData.L = x);
        }

        /// <summary>
        /// Depth-only tearing grows a, length-only tearing grows c, and combined tearing adds the
        /// same dx to both. Any other direction throws NotImplementedException.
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
                throw new NotImplementedException();
        }

        #region Configuration / Checking

        /// <summary>
        /// Fixed capability flags: this flaw allows the 2D full-penetration and 3D Mk solutions but
        /// not the fillet one, and it uses a, c, Theta and the bending correction.
        /// </summary>
        public override bool MkPossible => true;
        public override bool Possible2DFillet => false;
        public override bool Possible2DFullPenetration => true;
        public override bool PossibleToUse3D => true;
        public override bool UsesA => true;
        public override bool UsesC => true;
        public override bool View2c => true;
        public override bool UsesTheta => true;
        public override bool UsesBendingCorrection => true;

        /// <summary>
        /// Parametric Depth of the flaw.
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            //Get value
            double zeroPoint15Length = ZeroPoint15Length;
            if (bypassZLimit) zeroPoint15Length = 0;

            //Calculate
            double returnVal = 0.0;
            double depth = Flaw.a;
            double length = Flaw.c;
            double theta = Flaw.Theta.ToRadians();

            // A zero half-length is replaced by the height, which turns the ellipse into a circle
            // of radius a and keeps the later division by length² finite.
            if (Flaw.c == 0)
                length = depth;

            length = Math.Pow(length, 2);
            depth = Math.Pow(depth, 2);
            double temp2 = Math.Pow(Math.Sin(theta), 2);
            // Since 1 − sin²θ = cos²θ, this is sinθ·r with r² = 1 / (cos²θ/c² + sin²θ/a²), the
            // polar radius at θ of an ellipse with semi-axes c and a. For a = 5, c = 10 and θ =
            // 30°: 0.75/100 + 0.25/25 = 0.0175, then 0.25/0.0175 ≈ 14.29, giving ≈ 3.78. At θ =
            // 90° the result is exactly a.
            returnVal = Math.Sqrt(temp2 / (1 / length - temp2 / length + temp2 / depth));


            // When sinθ rounds to zero (θ near 0°) the formula gives 0, so the depth is floored at
            // ZeroPoint15Length, which is itself 0 when the limit is bypassed.
            if (Math.Abs(Math.Round(Math.Sin(theta), 6)) <= 1E-6)
                returnVal = Math.Max(zeroPoint15Length, returnVal);

            return returnVal;
        }

        public override double R => Flaw.R;

        public override bool WeightFunctionPossible => true;

        #endregion

        #region Validation
        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        string IDataErrorInfo.this[string propertyName]
        {
            get { return this.GetValidationError(propertyName); }
        }

        protected override string GetValidationError(string propertyName)
        {
            // Names outside ValidatedProperties return null before the switch, so a check runs
            // only once its name is in that array.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
            {
                return null;
            }
            string result = null;

            switch (propertyName)
            {
                case "a":
                    result = Validatea();
                    break;
                case "c":
                    result = Validatec();
                    break;
                case "Theta":
                    result = ValidateTheta();
                    break;
                case "B":
                    result = ValidateB();
                    break;
                case "W":
                    result = ValidateW();
                    break;
                case "L":
                    result = ValidateL();
                    break;
                case "tw":
                    result = Validatetw();
                    break;
                case "User Defined Mk":
                    result = ValidateUDMk();
                    break;
            }
            return result;
        }

        string Validatea()
        {
            if (Flaw.a <= 0.0)
            {
                return String.Format(CommonStrings.STR_Errora, Flaw.a);
            }

            // The height must stay below the section thickness: with B = 20, a = 20 fails.
            if (Flaw.a >= Flaw.B)
            {
                return String.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);
            }

            // Rejects a height greater than the full length 2c, that is, a/c above 2: with c = 2,
            // a = 5 gives 2.5 and fails.
            if (this.a / this.Flaw.c > 2.0)
            {
                return string.Format(CommonStrings.STR_Errora2c, Flaw.a, 2.0 * Flaw.c);
            }

            return null;
        }

        string Validatec()
        {
            if (Flaw.c <= 0.0)
            {
                return String.Format(CommonStrings.STR_Errorc, Flaw.c);
            }

            // Tests run in order: 2c < W, then the a/c bound, then the tighter c < 0.4·W (2c/W <
            // 0.8). With W = 100, c = 45 passes the first test but fails the last, while c = 50
            // reports the 2c ≥ W message first.
            if (2.0 * Flaw.c >= Flaw.W)
            {
                return String.Format(CommonStrings.STR_Error2cgtW, 2 * Flaw.c, Flaw.W);
            }
            if (this.a / this.Flaw.c > 2.0)
            {
                return string.Format(CommonStrings.STR_Errora2c, Flaw.a, 2.0 * Flaw.c);
            }
            if (Flaw.c >= 0.4 * Flaw.W)
            {
                return String.Format(CommonStrings.STR_Error2cWgt08, 2 * Flaw.c, Flaw.W);
            }

            return null;
        }

        string ValidateTheta()
        {
            // Theta is in degrees and allowed from 0 to 90 inclusive.
            if (Flaw.Theta > 90 || Flaw.Theta < 0)
            {
                return String.Format(CommonStrings.STR_ErrorTheta, Flaw.Theta);
            }

            return null;
        }


        string ValidateB()
        {
            if (Flaw.B <= 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorB, Flaw.B);
            }

            // Repeats the a < B test, so the error also appears against B when the thickness is
            // reduced to the height or below.
            if (Flaw.a >= Flaw.B)
            {
                return String.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);
            }

            return null;
        }

        string ValidateW()
        {
            if (Flaw.W <= 0.0)
            {
                return String.Format(CommonStrings.STR_ErrorW, Flaw.W);
            }

            // Same width bounds as Validatec, so shrinking W reports them here too.
            if (2.0 * Flaw.c >= Flaw.W)
            {
                return String.Format(CommonStrings.STR_Error2cgtW, 2 * Flaw.c, Flaw.W);
            }

            if (Flaw.c >= 0.4 * Flaw.W)
            {
                return String.Format(CommonStrings.STR_Error2cWgt08, 2 * Flaw.c, Flaw.W);
            }

            return null;
        }
        /// <summary>
        /// L is checked only for the 2D full-penetration non-load-bearing and 3D Mk solutions; any
        /// other solution accepts any L.
        /// </summary>
        string ValidateL()
        {
            //This property is only required for 2D and 3D calculations
            if (Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK2DFullPenetrationNonLoadBearing ||
                Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK3D)
            {
                if (Flaw.L <= 0.0)
                {
                    return String.Format(CommonStrings.STR_ErrorL, Flaw.L);
                }
            }

            return null;
        }

        string Validatetw()
        {
            if (Flaw.tw <= 0.0)
            {
                return String.Format(CommonStrings.STR_Errortw, Flaw.tw);
            }

            return null;
        }

        #endregion
    }
}
