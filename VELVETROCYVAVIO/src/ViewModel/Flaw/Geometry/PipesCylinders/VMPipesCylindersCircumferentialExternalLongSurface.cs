/*
 * Builds the view-model for a flaw described by a, B, L and R. It registers the geometry values
 * that sensitivity and criticality studies can vary, reports which assessment options apply, grows
 * a during tearing, and validates entered values. Either constructor sets up ValidatedProperties
 * and the two parameter dictionaries, and the FlawData constructor then calls Initialize.
 * IDataErrorInfo lookups go through GetValidationError, which sends each listed property name to
 * its own Validate method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry.PipesCylinders
{
	public class VMPipesCylindersCircumferentialExternalLongSurface : AbstractVMFlaw, IDataErrorInfo
	{
		public override bool IsDepthVisible => true;
		public override bool IsLengthVisible => false;

		#region Constructors and destructors

		private Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("VMPipesCylindersCircumferentialExternalLongSurface");

		public VMPipesCylindersCircumferentialExternalLongSurface(FlawData _flaw)
			: this()
		{
			// The chained this() call runs first, so ValidatedProperties and both dictionaries are
			// already set when Initialize is called.
			this.Initialize(_flaw);
		}

		/// <summary>
		/// For critical flaw size
		/// </summary>
		public VMPipesCylindersCircumferentialExternalLongSurface()
		{
			// Only these names are checked; GetValidationError returns null for any other property
			// name.
			this.ValidatedProperties = new string[] { "a", "B", "L", "R", "User Defined Mk" };

			this.SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
			this.CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

			this.AddSensCritParameter(SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)",
				c => c.GeometryData.a,
				(c, x) => { c.GeometryData.a = x; });

			this.AddSensCritParameter(SensitiveCriticalParameter.SectionThickness, "Section Thickness (B)",
				c => c.GeometryData.B,
				(c, x) => { c.GeometryData.B = x; });

			this.AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)",
				c => c.GeometryData.L,
				(c, x) => { c.GeometryData.L = x; });

			// The study sees R + B/2, and setting it undoes that offset. With B = 10 and R = 100
			// the getter gives 105, and setting 120 stores R = 115.
			this.AddSensCritParameter(SensitiveCriticalParameter.SectionRadius, "Section Radius (Ro)",
				c => (c.GeometryData.R + c.GeometryData.B / 2),
				(c, x) => { c.GeometryData.R = x - c.GeometryData.B / 2; });

			// The ratio is converted back to a with B held fixed. With B = 10, a = 2 reads as 0.2,
			// and entering 0.3 stores a = 3.
			this.AddSensCritParameter(SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, "a/B ratio, varying a, enter ratios",
				c => c.GeometryData.a / c.GeometryData.B,
				(c, x) => { c.GeometryData.a = x * c.GeometryData.B; });

			// B stays fixed and R is rebuilt from the ratio. With B = 10 and R = 100 the ratio is
			// 105 / 10 = 10.5, and entering 12 stores R = 12 * 10 - 5 = 115.
			this.AddSensCritParameter(SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, "Ro/B ratio, varying Ro, enter ratios ", 
				c => ((c.GeometryData.R + c.GeometryData.B / 2) / c.GeometryData.B), 
				(c, x) => { c.GeometryData.R = x * c.GeometryData.B - c.GeometryData.B / 2; });
		}

		#endregion

		/// <summary>
		/// Every direction adds dx to a. Directions other than DepthOnly are also logged at info
		/// level, because a is the only dimension grown here.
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
				_logger.InfoFormat("Tearing direction fall through case (only 1 option possible) : Requested {0}", direction);
			}
		}

		#region ParametricModifier Abstract Class Members Implementation

		public override bool MkPossible => true;
		public override bool Possible2DFillet => false;
		public override bool Possible2DFullPenetration => true;
		public override bool PossibleToUse3D => false;
		public override bool UsesA => true;

		/// <summary>
		/// Returns a, but never less than ZeroPoint15Length unless bypassZLimit drops that floor to
		/// 0. With the bypass set, a is returned as it is.
		/// </summary>
		public override double ParametricDepth(bool bypassZLimit)
		{
			double preThresh = ZeroPoint15Length;
			if (bypassZLimit)
				preThresh = 0;

			double value = Math.Max(this.a, preThresh);

			return value;
		}

		public override double R => Flaw.R;
		public override bool WeightFunctionPossible => true;

		#endregion

		#region IDataErrorInfo Members

		string IDataErrorInfo.Error => null;

		string IDataErrorInfo.this[string propertyName] => GetValidationError(propertyName);

		protected override string GetValidationError(string propertyName)
		{
			// Check if this is a property which needs validation.
			if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
				return null;

			// Return validation error for the property.
			string error = null;

			switch (propertyName)
			{
				case ("a"):
					error = Validatea();
					break;
				case ("B"):
					error = this.ValidateB();
					break;
				case ("L"):
					error = this.ValidateL();
					break;
				case ("R"):
					error = ValidateR();
					break;
				case ("User Defined Mk"):
					error = ValidateUDMk();
					break;
			}

			return error;
		}

		#endregion

		#region Validation

		private string Validatea()
		{
			if (Flaw.a <= 0)
				return string.Format(CommonStrings.STR_Errora, Flaw.a);
			return null;
		}

		private string ValidateB()
		{
			if (Flaw.B <= 0)
				return string.Format(CommonStrings.STR_ErrorB, Flaw.B);
			return null;
		}

		/// <summary>
		/// L is checked only for these two Mk solutions; under any other solution every L passes.
		/// </summary>
		private string ValidateL()
		{
			if (Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing ||
				Flaw.MkSolution == MkType.MK3D)
			{
				if (Flaw.L <= 0)
					return string.Format(CommonStrings.STR_ErrorL, Flaw.L);
			}

			return null;
		}

		/// <summary>
		/// The check uses R - B/2 in decimal. With R = 4 and B = 10 that gives -1, so an error is
		/// returned. The casts throw OverflowException when a value is NaN, infinite or outside the
		/// decimal range.
		/// </summary>
		private string ValidateR()
		{
			decimal RDMNumber = (decimal)Flaw.R;
			decimal BDMNumber = (decimal)Flaw.B;
			decimal RmtB = RDMNumber - BDMNumber / 2;

			if (RmtB <= decimal.Zero)
				return string.Format(CommonStrings.STR_ErrorRi, RmtB, Flaw.R + Flaw.B / 2, Flaw.B);

			return null;
		}

		#endregion
	}
}
