/*
 * Wraps a symmetric corner flaw at a nozzle. It registers which geometry inputs the solver may
 * vary, grows the flaw during tearing, computes the parametric depth and reports per-property
 * errors through IDataErrorInfo. The radius R is both a varied parameter and a validated input,
 * and it is exposed through the R property. The parameterless constructor builds the
 * validated-name list and the two parameter tables, and the data constructor chains to it before
 * Initialize. The validators convert the double fields to decimal and compare ratios such as a/c
 * and R/B in that type, while ParametricDepth works in double.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.Types;
 
namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.Nozzle
{
	public class VMNozzleSymmetricCorner : AbstractVMFlaw, IDataErrorInfo
	{
        /// <summary>
        /// Runs the parameterless constructor first, so the lists exist before Initialize attaches
        /// the flaw data.
        /// </summary>
        public VMNozzleSymmetricCorner(DataModel.Geometry.Flaw.FlawData Flaw)
            : this()
        {
            Initialize(Flaw);
        }
        public VMNozzleSymmetricCorner()
        {
            // Entries must match the case labels in GetValidationError; any name not listed here
            // is treated as valid.
            ValidatedProperties = new string[] { "a", "c", "Theta", "B", "W", "L", "R", "User Defined Mk" };
            SensitivityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();
            CriticalityParameters = new Dictionary<Types.SensitiveCriticalParameter, DataModel.SolverSettings.SensitivityCriticalityParameter>();

            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)", c => c.GeometryData.a, (c, x) => c.GeometryData.a = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawLength, "Flaw Length (c)", c => c.GeometryData.c, (c, x) => c.GeometryData.c = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.ParametricAngle, "Parametric Angle (θ) degrees", c => c.GeometryData.Theta, (c, x) => c.GeometryData.Theta = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)", c => c.GeometryData.B, (c, x) => c.GeometryData.B = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.SectionWidth, "Section Width (W)", c => c.GeometryData.W, (c, x) => c.GeometryData.W = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)", c => c.GeometryData.L, (c, x) => c.GeometryData.L = x);
            // R is varied directly; no ratio parameter on R is registered.
            AddSensCritParameter(Types.SensitiveCriticalParameter.SectionRadius, "Radius (R)", c => c.GeometryData.R, (c, x) => c.GeometryData.R = x);
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a, "constant a/c, entering a", c => c.GeometryData.a, (c, x) =>
            {
                // c is rescaled with the old a before a is replaced, keeping a/c: a = 2, c = 4 and
                // x = 3 give c = 6 and a = 3.
                c.GeometryData.c = x * (c.GeometryData.c / c.GeometryData.a);
                c.GeometryData.a = x;
            });
            AddSensCritParameter(Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c, "constant a/c, entering c", c => c.GeometryData.c, (c, x) =>
            {
                // Mirror case: a = 2, c = 4 and x = 8 give a = 4 and c = 8.
                c.GeometryData.a = x * (c.GeometryData.a / c.GeometryData.c);
                c.GeometryData.c = x;
            });
        }

		/// <summary>
		/// Adds dx to a, to c or to both. LengthAndDepth grows both by the same amount, so a/c
		/// changes unless a equals c. Any other direction throws ArgumentOutOfRangeException.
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
        public override bool UsesA { get { return true; } }
        public override bool UsesC { get { return true; } }
        public override bool UsesTheta { get { return true; } }
        public override bool UsesBendingCorrection { get { return true; } }

        /// <summary>
		/// Uses Equation 7.4-6 to calculate the parametric depth.
		///  </summary>
		///  <returns> parametricDepth </returns>
		public override double ParametricDepth(bool bypassZLimit)
		{
			// Z15Limit is the floor applied for a near-zero angle; bypassZLimit sets it to 0.
			double parametricDepth = 0, a = Flaw.a, c = Flaw.c,
                   Z15Limit = ZeroPoint15Length;

            if (bypassZLimit)
                Z15Limit = 0;

            double theta = UnitConversion.ToRadians(Flaw.Theta);

            // A zero c throws instead of being substituted, since c² divides in the formula below.
            if (Flaw.c == 0)
				throw new Exception("c should not be 0");

			c = System.Math.Pow(c, 2);
			a = System.Math.Pow(a, 2);
			double thetaPower = System.Math.Pow(System.Math.Sin(theta), 2);

            // With s = sin θ, this is sqrt(s² / ((1 − s²)/c² + s²/a²)). θ = 90° gives a and θ = 0
            // gives 0. With a = c = 3 the denominator is 1/9 at every angle, so the depth is 3·sin
            // θ.
            parametricDepth = System.Math.Sqrt(thetaPower/(1 / c - thetaPower / c + thetaPower / a));

			// Only when sin θ rounds to zero at six places is the depth raised to Z15Limit.
			if (System.Math.Abs(System.Math.Round(System.Math.Sin(theta), 6)) <= 0.000001)
				parametricDepth = System.Math.Max(Z15Limit, parametricDepth);

            return parametricDepth;
		}
        /// <summary>
        /// Exposes the flaw's radius through the overridden base property.
        /// </summary>
        public override double R { get { return Flaw.R; } }
        public override bool IsDepthVisible { get { return false; } }
        public override bool IsLengthVisible { get { return true; } }

        #region IDataErrorInfo

        /// <summary>
        /// No object-level error is reported; validation runs per property through the indexer.
        /// </summary>
        string IDataErrorInfo.Error { get { return null; } }
        string IDataErrorInfo.this[string propertyName]
        {
            get { return GetValidationError(propertyName); }
        }

        /// <summary>
        /// Returns null for unlisted names and valid values; otherwise it returns the message from
        /// the matching validator.
        /// </summary>
        protected override string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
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
                case "R": msg = ValidateR(); break;
                case "User Defined Mk": msg = ValidateUDMk(); break;
            }

            return msg;
        }

        private string Validatea()
        {
            // Values are compared in decimal; NaN, infinity or a double beyond decimal's range
            // makes the cast throw OverflowException.
            decimal a = (decimal)(Flaw.a),
                    c = (decimal)(Flaw.c),
                    B = (decimal)(Flaw.B);

            if (a <= 0)
                return string.Format(CommonStrings.STR_Errora, Flaw.a);

            if (a >= B)
                return string.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);

            // The a/c test is skipped when c is 0, leaving that case to Validatec. The bounds 0.2
            // and 2 are inclusive here, so a = 0.2c passes.
            if (c != 0)
            {
                decimal ac = a / c;
                if (ac < 0.2m || ac > 2)
                    return string.Format(CommonStrings.STR_Error02ltacgt2, Flaw.a, Flaw.c, ac);
            }

            return null;
        }

        private string Validatec()
        {
            decimal a = (decimal)(Flaw.a),
                    c = (decimal)(Flaw.c),
                    W = (decimal)(Flaw.W),
                    R = (decimal)(Flaw.R);

            // The c <= 0 check comes first, so the a/c division below never divides by zero.
            if (c <= 0)
                return string.Format(CommonStrings.STR_Errorc, Flaw.c);

            decimal ac = a / c;
            if (ac < 0.2m || ac > 2)
                return string.Format(CommonStrings.STR_Error02ltacgt2, Flaw.a, Flaw.c, ac);

            // 4(R + c) must stay below W; for R = 10 and c = 5, W must exceed 60.
            if (4 * (R + c) >= W)
                return string.Format(CommonStrings.STR_Error4rcgtW, Flaw.R, Flaw.c, Flaw.W);

            return null;
        }

        private string ValidateTheta()
        {
            if (Flaw.Theta > 90 || Flaw.Theta < 0)
                return string.Format(CommonStrings.STR_ErrorTheta, Flaw.Theta);

            return null;
        }

        private string ValidateB()
        {
            decimal a = (decimal)(Flaw.a),
                    B = (decimal)(Flaw.B),
                    R = (decimal)(Flaw.R);

            // B <= 0 returns before R / B is taken, so that division never sees zero.
            if (B <= 0)
                return string.Format(CommonStrings.STR_ErrorB, Flaw.B);

            if (a >= B)
                return string.Format(CommonStrings.STR_ErroragtB, Flaw.a, Flaw.B);

            decimal Rb = R / B;
            // R/B must lie in [0.5, 2]; for B = 20, R may run from 10 to 40.
            if (Rb < 0.5m || Rb > 2)
                return string.Format(CommonStrings.STR_Error05ltrBgt2, Flaw.R, Flaw.B, Rb);

            return null;
        }

        private string ValidateW()
        {
            decimal c = (decimal)(Flaw.c),
                    W = (decimal)(Flaw.W),
                    R = (decimal)(Flaw.R);

            if (W <= 0)
                return string.Format(CommonStrings.STR_ErrorW, Flaw.W);

            if (4 * (R + c) >= W)
                return string.Format(CommonStrings.STR_Error4rcgtW, Flaw.R, Flaw.c, Flaw.W);

            return null;
        }

        private string ValidateL()
        {
            // A positive L is required only for the MK2DFullPenetrationNonLoadBearing solution.
            if (Flaw.MkSolution == Types.MkType.MK2DFullPenetrationNonLoadBearing && Flaw.L <= 0)
                return string.Format(CommonStrings.STR_ErrorL, Flaw.L);
            return null;
        }
        
        private string ValidateR()
        {
            decimal c = (decimal)(Flaw.c),
                    B = (decimal)(Flaw.B),
                    W = (decimal)(Flaw.W),
                    R = (decimal)(Flaw.R);

            // A zero B is reported with the text "Div0" in place of the ratio, which avoids the
            // division below.
            if (B == 0)
                return string.Format(CommonStrings.STR_Error05ltrBgt2, Flaw.R, Flaw.B, "Div0");

            decimal Rb = R / B;
            // The range test compares R with multiples of B, and Rb only fills the message; B = 20
            // accepts R from 10 to 40.
            if (R < B * 0.5m || R > B * 2)
                return string.Format(CommonStrings.STR_Error05ltrBgt2, Flaw.R, Flaw.B, Rb);

            // Same width rule as in Validatec and ValidateW, reported against R.
            if (4 * (R + c) >= W)
                return string.Format(CommonStrings.STR_Error4rcgtW, Flaw.R, Flaw.c, Flaw.W);

            return null;
        }

        #endregion
    }
}
