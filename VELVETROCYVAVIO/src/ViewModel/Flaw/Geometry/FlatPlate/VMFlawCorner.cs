/*
 * Wraps a flat-plate corner flaw's data for editing and analysis. It registers which geometry
 * inputs the solver may vary in sensitivity and criticality studies. It also grows the flaw during
 * tearing, computes the depth at the parametric angle, and reports per-property errors through
 * IDataErrorInfo. The parameterless constructor builds the validated-name list and both parameter
 * tables. The data constructor chains to it before Initialize, so those tables exist whenever flaw
 * data is attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.FlatPlate
{
	public class VMFlawCorner : AbstractVMFlaw, IDataErrorInfo
	{
        public override bool IsDepthVisible { get { return false; } }
        public override bool IsLengthVisible { get { return true; } }

        /// <summary>
        /// Runs the parameterless constructor first, so ValidatedProperties and both parameter
        /// tables are built before Initialize binds the flaw data.
        /// </summary>
        public VMFlawCorner(DataModel.Geometry.Flaw.FlawData _flaw)
            : this()
		{
            Initialize(_flaw);
		}
        public VMFlawCorner()
        {
            // Only these names can get a message from GetValidationError, and any other property
            // name counts as valid. Each entry must match a case label there, including the spaced
            // "User Defined Mk".
            ValidatedProperties = new string[] { "a", "c", "Theta", "B", "W", "L", "User Defined Mk" };
            // Both tables start empty and are filled by the AddSensCritParameter calls below; each
            // call pairs a key and a label with a getter and a setter on the geometry data.
            SensitivityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();

            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight,               "Flaw Height (a)",              c => c.GeometryData.a,      (c, x) => c.GeometryData.a = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.ParametricAngle,          "Parametric Angle (θ) degrees", c => c.GeometryData.Theta,  (c, x) => c.GeometryData.Theta = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawLength,               "Flaw Length (c)",              c => c.GeometryData.c,      (c, x) => c.GeometryData.c = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.SectionThickness,         "Section Thickness (B)",        c => c.GeometryData.B,      (c, x) => c.GeometryData.B = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.SectionWidth,             "Section Width (W)",            c => c.GeometryData.W,      (c,x)=>c.GeometryData.W=x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.AttachmentLength,         "Attachment Length (L)",        c => c.GeometryData.L,      (c,x)=>c.GeometryData.L=x);
            // The getter reports c/W, and the setter turns an entered ratio back into c using the
            // current W, which stays fixed; for W = 100, an entered 0.1 sets c to 10.
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawLength_c_Vs_SectionWidth_W, "c/W ratio, varying c, enter ratios ",  c => c.GeometryData.c/c.GeometryData.W,      (c,x)=>c.GeometryData.c=x*c.GeometryData.W);
            // Same pattern for a/B: an entered 0.25 with B = 40 sets a to 10 and leaves B
            // unchanged.
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, "a/B ratio, varying a, enter ratios ", c => c.GeometryData.a/c.GeometryData.B,      (c,x)=>c.GeometryData.a=x*c.GeometryData.B);
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a, "constant a/c, entering a", c => c.GeometryData.a, (c, x) =>
            {
                // c is rescaled before a is overwritten because c/a must use the old a. With a =
                // 2, c = 4 and x = 3, c becomes 6 and a becomes 3, keeping a/c at 0.5. Swapping
                // the two lines would leave c unchanged.
                c.GeometryData.c = x * (c.GeometryData.c / c.GeometryData.a);
                c.GeometryData.a = x;
            });
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c, "constant a/c, entering c", c => c.GeometryData.c, (c, x) =>
            {
                // Mirror of the case above: a is rescaled from the old ratio before c is replaced,
                // so a = 2, c = 4 and x = 8 give a = 4 and c = 8.
                c.GeometryData.a = x * (c.GeometryData.a / c.GeometryData.c);
                c.GeometryData.c = x;
            });
        }

		/// <summary>
		/// Adds the tearing increment to the dimension chosen by direction. LengthAndDepth adds the
		/// same dx to both a and c, so their ratio shifts unless a equals c. Any other direction
		/// throws ArgumentOutOfRangeException.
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
			{
				throw new ArgumentOutOfRangeException(nameof(direction));
			}
		}

        public override bool MkPossible { get { return true; } }
        public override bool Possible2DFillet { get { return false; } }
        public override bool Possible2DFullPenetration { get { return true; } }
        public override bool PossibleToUse3D { get { return false; } }
        public override bool UsesA { get { return true; } }
        public override bool UsesC { get { return true; } }
        public override bool UsesTheta { get { return true; } }
        public override bool UsesBendingCorrection { get { return true; } }


        /// <summary>
        /// Uses Equation 7.4-6 to calculate the parametric depth. 
        /// </summary>
        public override double ParametricDepth(bool bypassZLimit)
        {
            // This is the floor used when the angle is effectively zero; bypassZLimit lowers it to
            // 0, so the raw computed depth is returned.
            double Z15Limit = ZeroPoint15Length;

            if (bypassZLimit)
                Z15Limit = 0;

            double parametricDepth = 0, a = Flaw.a, c = Flaw.c;
            double theta = UnitConversion.ToRadians(Flaw.Theta);

            // A zero length is replaced by a, treating the ellipse as a circle of radius a; Flaw.c
            // itself is not changed.
            if (Flaw.c == 0)
            {
                c = a;
            }

            c = System.Math.Pow(c, 2);
            a = System.Math.Pow(a, 2);
            double thetaPower = System.Math.Pow(System.Math.Sin(theta), 2);

            // With s = sin θ, the result is sqrt(s² / ((1 − s²)/c² + s²/a²)). It gives a at θ =
            // 90° and 0 at θ = 0. For a = 2, c = 4 and θ = 30°: s² = 0.25, the denominator is
            // 0.046875 + 0.0625 = 0.109375, and the depth is sqrt(2.2857) ≈ 1.51.
            parametricDepth= System.Math.Sqrt(thetaPower / (1 / c - thetaPower / c + thetaPower / a));

            // sin θ rounded to six places is compared with 1e-6, so this branch runs only for an
            // essentially zero angle, where the formula gives 0; the depth is then raised to
            // Z15Limit.
            if (System.Math.Abs(System.Math.Round(System.Math.Sin(theta), 6)) <= 0.000001)
            {
                parametricDepth = System.Math.Max(Z15Limit, parametricDepth);
            }

            return parametricDepth;
        }



        #region IDataErrorInfo

        /// <summary>
        /// No object-level error is reported; every check runs per property through the indexer.
        /// </summary>
        string IDataErrorInfo.Error { get { return null; } }
        string IDataErrorInfo.this[string propertyName]
        {
            get { return GetValidationError(propertyName); }
        }

        /// <summary>
        /// Returns null for names outside ValidatedProperties and for valid values; otherwise it
        /// returns the formatted message from the matching validator.
        /// </summary>
        protected override string GetValidationError(string propertyName)
        {
            if(Array.IndexOf(ValidatedProperties, propertyName) < 0)
                return null;

            string msg = null;
            switch (propertyName)
            {
                case "a": msg = Validatea(); break;
                case "c": msg = Validatec(); break;
                case "Theta": msg = ValidateTheta(); break;
                case "B": msg = ValidateB(); break;
                case "W": msg = ValidateW(); break;
                case "L": msg = ValidateL(); break;
                case "User Defined Mk": msg = ValidateUDMk(); break;
            }

            return msg;
        }

        private string ValidateTheta()
        {
            // Theta is accepted in degrees from 0 to 90, both ends included.
            if (Flaw.Theta > 90 || Flaw.Theta < 0)
                return string.Format(CommonStrings.STR_ErrorTheta, Flaw.Theta);

            return null;
        }

        private string Validatea()
        {
            if (Flaw.a <= 0)
                return string.Format(CommonStrings.STR_Errora, Flaw.a);

            // a must lie strictly between 0.2c and 2c, so for c = 10 that means 2 < a < 20.
            // Validatec repeats the same test, so the message appears against both fields.
            if(Flaw.a <= 0.2*Flaw.c || Flaw.a >= 2*Flaw.c)
                return string.Format(CommonStrings.STR_Erroraclt02_acgt2, Flaw.a, Flaw.c);

            if (Flaw.a >= Flaw.B)
                return string.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);

            return null;
        }

        private string Validatec()
        {
            if (Flaw.c <= 0)
                return string.Format(CommonStrings.STR_Errorc, Flaw.c);

            if (Flaw.a <= 0.2 * Flaw.c || Flaw.a >= 2 * Flaw.c)
                return string.Format(CommonStrings.STR_Erroraclt02_acgt2, Flaw.a, Flaw.c);

            // 2c must stay below W; for W = 50, c must be under 25.
            if (2 * Flaw.c >= Flaw.W)
                return string.Format(CommonStrings.STR_Error2cgtW, 2 * Flaw.c, Flaw.W);

            return null;
        }

        private string ValidateB()
        {
            if (Flaw.B <= 0)
                return string.Format(CommonStrings.STR_ErrorB, Flaw.B);

            // Same a < B rule as in Validatea, reported against B.
            if (Flaw.a >= Flaw.B)
                return string.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);

            return null;
        }

        private string ValidateW()
        {
            if (Flaw.W <= 0)
                return string.Format(CommonStrings.STR_ErrorW, Flaw.W);

            if (2 * Flaw.c >= Flaw.W)
                return string.Format(CommonStrings.STR_Error2cgtW, 2 * Flaw.c, Flaw.W);

            return null;
        }

        private string ValidateL()
        {
            // L is checked only for these two MkSolution types; for any other solution, a zero or
            // negative L passes.
            if (Flaw.MkSolution == Types.MkType.MK2DFullPenetrationNonLoadBearing || Flaw.MkSolution == Types.MkType.MK3D)
            {
                if (Flaw.L <= 0)
                    return string.Format(CommonStrings.STR_ErrorL, Flaw.L);
            }

            return null;
        }
        #endregion
    }
}
