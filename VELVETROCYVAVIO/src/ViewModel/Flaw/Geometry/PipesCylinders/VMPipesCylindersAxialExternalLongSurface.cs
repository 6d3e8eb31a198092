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
	/// Implements the view-model for the axial external long surface flaw.
	/// </summary>
	public class VMPipesCylindersAxialExternalLongSurface : AbstractVMFlaw, IDataErrorInfo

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
		public VMPipesCylindersAxialExternalLongSurface (FlawData _flaw): this () {
			Initialize (_flaw);
		}

		private ILog _logger = LogManager.GetLogger ("VMPipesCylindersAxialExternalLongSurface");

		/// <summary>
		/// Constructor for this class.
		/// </summary>
		public VMPipesCylindersAxialExternalLongSurface () {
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
					// The stored R is the mean radius, while the study works on the outer radius
					// Ro = R + B/2. For example, R = 100 and B = 10 give Ro = 105.
					return c.GeometryData.R + c.GeometryData.B / 2.0;
				}
				, delegate(AssessmentCases.AssessmentCase c, double x) {
					// This is the inverse of the getter, so entering Ro = 105 with B = 10 stores R
					// = 100. It uses the B already in the case, so the result depends on B being
					// set first.
					c.GeometryData.R = x - c.GeometryData.B / 2.0;
				});

			AddSensCritParameter (SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, "a/B ratio, varying a, enter ratios",
				delegate(AssessmentCases.AssessmentCase c) {
					// Getter and setter share the current B. Setting a ratio of 0.5 with B = 10
					// stores a = 5.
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
					// Inverse of the ratio getter, so entering 12 with B = 10 stores R = 12*10 - 5
					// = 115.
					c.GeometryData.R = x*c.GeometryData.B - c.GeometryData.B / 2.0;
				});
		}

		/// <summary>
		/// Sets the flaw location to the outside surface after data is loaded.
		/// </summary>
		public override void PostProcessLoadedData () {
			// A file loaded for this screen is always treated as an outer-wall flaw.
			// ParametricDepth branches on this location.
			Flaw.FlawLocation = FlawLocation.outside;
		}

		/// <summary>
		/// Grows the flaw in one or both directions by the supplied increment.
		/// </summary>
		/// <param name="dx">Incremental change to grow the flaw.</param>
		/// <param name="direction">Direction to grow the flaw.</param>
		protected override void Grow (double dx, TearingDirection direction) {
			// A long flaw has no separate length, so both tearing directions change only the depth
			// a.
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
			// The depth floor is ZeroPoint15Length unless the caller bypasses it, in which case it
			// is zero.
			double zLimit = ZeroPoint15Length;
			if (bypassZLimit) zLimit = 0;
			if (Flaw.FlawLocation == FlawLocation.outside) return zLimit;
			else return Math.Max (a, zLimit);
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
		/// Returning null means no object-level error is shown. Each property is reported through
		/// the indexer instead.
		/// </summary>
		string IDataErrorInfo.Error {
			get { return null; }
		}

		string IDataErrorInfo.this [string propertyName] {
			get { return GetValidationError (propertyName); }
		}

		protected override string GetValidationError (string propertyName) {
			// Names outside ValidatedProperties are never reported as errors.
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
			// Decimal arithmetic keeps the 0.8 boundary exact, so a/B of exactly 0.8 passes.
			// Casting NaN or a value beyond the decimal range throws OverflowException.
			decimal a = (decimal)Flaw.a;
			decimal B = (decimal)Flaw.B;

			if (a <= 0) return string.Format (CommonStrings.STR_Errora, Flaw.a);
			// The B > 0 guard avoids a division by zero while B is still unset or invalid. A bad B
			// is reported by ValidateB instead.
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
			// R is the mean radius, so the inner radius is half a wall below it. For example, R =
			// 100 and B = 10 give Ri = 95.
			decimal Ri = R - B / 2;

			if (B <= 0) return string.Format (CommonStrings.STR_ErrorB, Flaw.B);
			// This reaches a/B only after B has been checked positive. It repeats the a/B limit so
			// the error also shows against B when B is edited.
			if (a / B > 0.8m) return string.Format (CommonStrings.STR_ErroraBlt08, Flaw.a, Flaw.B);
			if (Ri <= 0) return string.Format (CommonStrings.STR_ErrorRi, Ri, Flaw.R + Flaw.B / 2, Flaw.B);
			// B/Ri must lie within 0.001 to 0.33. For example, B = 10 and Ri = 95 give 0.105,
			// which passes.
			if (B / Ri < 0.001m || B / Ri > 0.33m) return string.Format (CommonStrings.STR_ErrorBrilt0001gt033, Flaw.B, Ri);
			return null;
		}

		/// <summary>
		/// Validate the W attribute.
		/// </summary>
		/// <returns></returns>
		private string ValidateW () {
			// The cast to decimal matches the other checks. A NaN or out-of-range W throws here
			// instead of returning a message.
			if ((decimal)Flaw.W <= 0) return string.Format (CommonStrings.STR_ErrorW, Flaw.W);
			return null;
		}

		/// <summary>
		/// Validate L attribute.
		/// </summary>
		/// <returns></returns>
		private string ValidateL () {
			// L must be positive only for the full-penetration non-load-bearing Mk solution and
			// the 3D Mk solution. For other Mk solutions any L is accepted.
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

			// This check comes first so that B/Ri below never divides by zero or a negative
			// radius.
			if (Ri <= 0) return string.Format (CommonStrings.STR_ErrorRi, Ri, Flaw.R + Flaw.B / 2, Flaw.B);
			// This uses the same 0.001 to 0.33 range as ValidateB, so editing either B or R
			// reports the limit.
			if (B / Ri < 0.001m || B / Ri > 0.33m) return string.Format (CommonStrings.STR_ErrorBrilt0001gt033, Flaw.B, Ri);
			return null;
		}

	}
}
