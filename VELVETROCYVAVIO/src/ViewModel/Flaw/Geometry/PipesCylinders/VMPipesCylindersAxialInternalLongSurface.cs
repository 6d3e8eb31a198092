using System;
using System.ComponentModel;
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel;
using AssessmentCases = VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders
{
	/// <summary>
	/// Implements the view-model for the long axial internal flaw in pipes
	/// and cylinders.
	/// </summary>
	public class VMPipesCylindersAxialInternalLongSurface : AbstractVMFlaw, IDataErrorInfo

	{
		/// <summary>
		/// Returns the isDepthVisible property, true in this case.
		/// </summary>
		public override Boolean IsDepthVisible {
			get {
				return true;
			}
		}

		/// <summary>
		/// Returns the isLengthVisible property, false in this case.
		/// </summary>
		public override Boolean IsLengthVisible {
			get {
				return false;
			}
		}

		/// <summary>
		/// Constructor with flaw data.
		/// </summary>
		/// <param name="_flaw"></param>
		public VMPipesCylindersAxialInternalLongSurface (FlawData _flaw): this () {
			Initialize (_flaw);
		}

		private ILog _logger = LogManager.GetLogger ("VMPipesCylindersAxialInternalLongSurface");

		/// <summary>
		/// Constructor for this class.
		/// </summary>
		public VMPipesCylindersAxialInternalLongSurface () {
			ValidatedProperties = new string[] {
				"a", "B", "W", "L", "R", "User Defined Mk"
			};

			SensitivityParameters = new
				System.Collections.Generic.Dictionary<SensitiveCriticalParameter,
					SensitivityCriticalityParameter> ();

			CriticalityParameters = new
				System.Collections.Generic.Dictionary<SensitiveCriticalParameter,
					SensitivityCriticalityParameter> ();

			AddSensCritParameter (SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)",
				delegate(AssessmentCases.AssessmentCase c) {
					return c.GeometryData.a;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					c.GeometryData.a = x;
				});

			AddSensCritParameter (SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)",
				delegate(AssessmentCases.AssessmentCase c) {
					return c.GeometryData.B;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					c.GeometryData.B = x;
				});

			AddSensCritParameter (SensitiveCriticalParameter.SectionWidth, "Section Width (W)",
				delegate(AssessmentCases.AssessmentCase c) {
					return c.GeometryData.W;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					c.GeometryData.W = x;
				});

			AddSensCritParameter (SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)",
				delegate(AssessmentCases.AssessmentCase c) {
					return c.GeometryData.L;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					c.GeometryData.L = x;
				});

			AddSensCritParameter (SensitiveCriticalParameter.SectionRadius, "Section Radius (Ro)",
				delegate(AssessmentCases.AssessmentCase c) {
					// The stored R is the mean radius, while the study varies the outer radius Ro
					// = R + B/2. For example, R = 100 and B = 10 give Ro = 105.
					return c.GeometryData.R + c.GeometryData.B / 2.0;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					// This is the inverse of the getter and uses the B currently in the case.
					// Entering Ro = 105 with B = 10 stores R = 100.
					c.GeometryData.R = x - c.GeometryData.B / 2.0;
				});

			AddSensCritParameter (SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, "a/B ratio, varying a, enter ratios",
				delegate(AssessmentCases.AssessmentCase c) {
					// Getter and setter share the current B. Setting a ratio of 0.3 with B = 20
					// stores a = 6.
					return c.GeometryData.a / c.GeometryData.B;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					c.GeometryData.a = x * c.GeometryData.B;
				});

			AddSensCritParameter (SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, "Ro/B ratio, varying Ro, enter ratios ",
				delegate(AssessmentCases.AssessmentCase c) {
					// Ro/B uses the outer radius. For example, R = 100 and B = 10 give 10.5.
					return (c.GeometryData.R + c.GeometryData.B / 2.0) / c.GeometryData.B;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					// Inverse of the ratio getter, so entering 12 with B = 10 stores R = 115.
					c.GeometryData.R = x*c.GeometryData.B - c.GeometryData.B / 2.0;
				});
		}

		/// <summary>
		/// Grows the flaw in one or both directions by the supplied increment.
		/// </summary>
		/// <param name="dx">Incremental change to grow the flaw.</param>
		/// <param name="direction">Direction to grow the flaw.</param>
		protected override void Grow (double dx, TearingDirection direction) {
			// A long flaw has no separate length, so both tearing directions add the increment to
			// the depth a only.
			if (direction == TearingDirection.DepthOnly) {
				Flaw.a += dx;
			} else {
				Flaw.a += dx;
			}
		}

		/// <summary>
		/// Property that states whether Mk solutions are possible for this flaw type.
		/// </summary>
		public override Boolean MkPossible {
			get {
				return true;
			}
		}

		/// <summary>
		/// Property that states whether 2D fillet solutions are possible for this
		/// flaw type.
		/// </summary>
		public override Boolean Possible2DFillet {
			get {
				return false;
			}
		}

		/// <summary>
		/// Property that states whether 2D full penetration solutions are possible
		/// for this flaw type.
		/// </summary>
		public override Boolean Possible2DFullPenetration {
			get {
				return true;
			}
		}

		/// <summary>
		/// Property that states whether the flaw type can be used in 3D calcs.
		/// </summary>
		public override Boolean PossibleToUse3D {
			get {
				return false;
			}
		}

		/// <summary>
		/// Property that states whether this flaw type uses the "a" attribute
		/// in the .CW4 file.
		/// </summary>
		public override Boolean UsesA {
			get {
				return true;
			}
		}

		/// <summary>
		/// Gets the physical depth of the flaw required by the DAL.
		/// </summary>
		/// <returns>Flaw depth.</returns>
		public override double ParametricDepth (Boolean bypassZLimit) {
			// The depth passed on is never below ZeroPoint15Length unless the floor is bypassed,
			// in which case the floor is zero.
			double zLimit = ZeroPoint15Length;
			if (bypassZLimit) zLimit = 0;
			return Math.Max (a, zLimit);
		}

		/// <summary>
		/// Return the radius of the cylinder for the flaw.  Used by Crackwise
		/// when 3D solutions are used.  Overridden in each class in order to
		/// acces the correct attribute in the model.
		/// </summary>
		public override double R {
			get {
				return Flaw.R;
			}
		}

		/// <summary>
		/// Property that states whether a weight function is available for this
		/// flaw type.
		/// </summary>
		public override Boolean WeightFunctionPossible {
			get {
				return true;
			}
		}

		/// <summary>
		/// A null here means no object-level error. Errors are reported per property through the
		/// indexer.
		/// </summary>
		string IDataErrorInfo.Error {
			get { return null; }
		}

		string IDataErrorInfo.this [string propertyName] {
			get { return GetValidationError (propertyName); }
		}

		protected override string GetValidationError (string propertyName) {
			// Only names in ValidatedProperties can carry an error, and every other name returns
			// null.
			if (Array.IndexOf (ValidatedProperties, propertyName) < 0)
				return null;

			string error = null;

			switch (propertyName) {
				case "a":
					error = Validatea ();
					break;
				case "B":
					error = ValidateB ();
					break;
				case "W":
					error = ValidateW ();
					break;
				case "L":
					error = ValidateL ();
					break;
				case "R":
					error = ValidateR ();
					break;
				case "User Defined Mk":
					error = ValidateUDMk ();
					break;
			}

			return error;
		}

		/// <summary>
		/// Validated a attribute.
		/// </summary>
		/// <returns></returns>
		private string Validatea () {
			// Decimal arithmetic keeps the 0.8 boundary exact, so a/B of exactly 0.8 passes. NaN
			// or very large values throw on the cast.
			decimal a = (decimal)Flaw.a;
			decimal B = (decimal)Flaw.B;

			if (a <= 0) return string.Format (CommonStrings.STR_Errora, Flaw.a);
			// The B > 0 guard avoids division by zero. An invalid B is reported by ValidateB.
			if (B > 0 && a / B > 0.8m) return string.Format (CommonStrings.STR_ErroraBlt08, Flaw.a, Flaw.B);
			return null;
		}

		/// <summary>
		/// Validated B attribute.
		/// </summary>
		/// <returns></returns>
		private string ValidateB () {
			decimal a = (decimal)Flaw.a;
			decimal R = (decimal)Flaw.R;
			decimal B = (decimal)Flaw.B;
			// R is the mean radius, so Ri is R - B/2. For example, R = 100 and B = 20 give Ri =
			// 90.
			decimal Ri = R - B / 2;

			if (B <= 0) return string.Format (CommonStrings.STR_ErrorB, Flaw.B);
			// This is reached only after B is checked positive. It repeats the a/B limit so the
			// error also appears against B.
			if (a / B > 0.8m) return string.Format (CommonStrings.STR_ErroraBlt08, Flaw.a, Flaw.B);
			// The internal flaw allows a narrower B/Ri range than the external one, 0.1 to 0.25.
			// For example, B = 20 and Ri = 90 give 0.222, which passes.
			if (Ri <= 0 || B / Ri < 0.1m || B / Ri > 0.25m) return string.Format (CommonStrings.STR_ErrorBRilt01gt025, Flaw.B, Ri);
			return null;
		}

		/// <summary>
		/// Validate the W attribute.
		/// </summary>
		/// <returns></returns>
		private string ValidateW () {
			if (Flaw.W <= 0) return string.Format (CommonStrings.STR_ErrorW, Flaw.W);
			return null;
		}

		/// <summary>
		/// Validate L attribute.
		/// </summary>
		/// <returns></returns>
		private string ValidateL () {
			// L is required to be positive only for the full-penetration non-load-bearing and 3D
			// Mk solutions.
			if (Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK2DFullPenetrationNonLoadBearing ||
				Flaw.MkSolution == VELVETRO.CYVAVIO.Types.MkType.MK3D) {
				if (Flaw.L <= 0) return string.Format (CommonStrings.STR_ErrorL, Flaw.L);
			}
			return null;
		}

		/// <summary>
		/// Validate R attribute.
		/// </summary>
		/// <returns></returns>
		private string ValidateR () {
			decimal R = (decimal)Flaw.R;
			decimal B = (decimal)Flaw.B;
			decimal Ri = R - B / 2;

			// Ri is checked first so the B/Ri ratio below never divides by zero or a negative
			// radius.
			if (Ri <= 0) return string.Format (CommonStrings.STR_ErrorRi, Ri, Flaw.R + Flaw.B / 2, Flaw.B);
			// This uses the same 0.1 to 0.25 range as ValidateB, so editing either B or R shows
			// the limit.
			if (B / Ri < 0.1m || B / Ri > 0.25m) return string.Format (CommonStrings.STR_ErrorBRilt01gt025, Flaw.B, Ri);
			return null;
		}
	}
}
