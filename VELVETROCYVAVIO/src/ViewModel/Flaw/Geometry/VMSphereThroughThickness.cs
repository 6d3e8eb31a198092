/*
 * Provides the view-model for a flaw described by a, B, R and L. It registers four geometry values
 * for sensitivity and criticality studies, reports the assessment options it supports, grows a
 * during tearing and validates input. The validators for a, B and R all tie these fields together.
 * ValidateB and ValidateR repeat the same R-against-B, range and 2a checks, so editing either
 * field raises the same cross-field error. IDataErrorInfo lookups pass through GetValidationError,
 * which ignores names outside ValidatedProperties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry
{
	public class VMSphereThroughThickness : AbstractVMFlaw, IDataErrorInfo
	{
		#region Constructors and destructors

		private readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("VMSphereThroughThickness");

		public VMSphereThroughThickness(FlawData Flaw)
			: this()
		{
			Initialize(Flaw);
		}

		/// <summary>
		/// For critical flaw size
		/// </summary>
		public VMSphereThroughThickness()
		{
			ValidatedProperties = new string[] { "a", "B", "R", "L", "User Defined Mk" };

			SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
			CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

			AddSensCritParameter(SensitiveCriticalParameter.FlawHeight, "Flaw Height (a)",
				c => c.GeometryData.a,
				(c, x) => { c.GeometryData.a = x; });

			// R is read and written as stored, with no B/2 offset, while validation works with R -
			// B/2.
			AddSensCritParameter(SensitiveCriticalParameter.SectionRadius, "Radius (R)",
				c => c.GeometryData.R,
				(c, x) => { c.GeometryData.R = x; });

			AddSensCritParameter(SensitiveCriticalParameter.SectionThickness, "Wall Thickness (B)",
				c => c.GeometryData.B,
				(c, x) => { c.GeometryData.B = x; });

			AddSensCritParameter(SensitiveCriticalParameter.AttachmentLength, "Attachment Length (L)",
				c => c.GeometryData.L,
				(c, x) => { c.GeometryData.L = x; });
		}

		#endregion

		#region ParametricModifier Abstract Class Members Implementation

		/// <summary>
		/// Returns ZeroPoint15Length, or 0 when bypassZLimit is set. The flaw's a is not part of
		/// the result.
		/// </summary>
		public override double ParametricDepth(bool bypassZLimit)
		{
			double preThresh = ZeroPoint15Length;
			if (bypassZLimit)
				preThresh = 0;

			double value = preThresh;

			return value;
		}

		/// <summary>
		/// Both branches add dx to a, so the requested direction does not change the result.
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
			}
		}

		public override bool UsesA => true;
		public override double R => Flaw.R;
		public override bool MkPossible => true;
		public override bool Possible2DFullPenetration => true;
		public override bool MultipleSIFLocations => true;
		public override bool IsDepthVisible => true;
		public override bool IsLengthVisible => false;

		#endregion

		#region IDataErrorInfo Members


		/// <summary>
		/// No object-level error is reported; all errors come from the per-property indexer.
		/// </summary>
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
				case ("R"):
					error = ValidateR();
					break;
				case ("B"):
					error = ValidateB();
					break;
				case ("L"):
					error = ValidateL();
					break;
				case ("User Defined Mk"):
					error = ValidateUDMk();
					break;
			}

			return error;
		}

		#endregion

		#region Validation

		/// <summary>
		/// The limit is pi times (R - B/2), and 2a must not exceed it. For example, R = 105 and B =
		/// 10 give 100, so the limit is about 314.16; a = 160 gives 320, which fails. The decimal
		/// casts run before the a &lt;= 0 check, so a non-finite value throws before any message is
		/// built.
		/// </summary>
		private string Validatea()
		{
			decimal aDMNumber = (decimal)Flaw.a;
			decimal BDMNumber = (decimal)Flaw.B;
			decimal RDMNumber = (decimal)Flaw.R - BDMNumber / 2;
			decimal DMMaxa = 3.14159265358979m * RDMNumber;

			if (Flaw.a <= 0)
				return string.Format(CommonStrings.STR_Errora, Flaw.a);

			if (2 * aDMNumber > DMMaxa)
				return string.Format(CommonStrings.STR_Error2a_rmlt0gt1, 2 * Flaw.a, RDMNumber, Flaw.B);
			return null;

		}

		/// <summary>
		/// Checks run in order and the first failure wins: B must be positive, R must exceed B, R -
		/// B/2 must lie between 3B and 100B, and then the 2a limit applies. With B = 10, R = 40
		/// gives 35 and passes the range, while R = 30 gives 25, which is below 30, and fails.
		/// </summary>
		private string ValidateB()
		{
			decimal aDMNumber = (decimal)Flaw.a;
			decimal BDMNumber = (decimal)Flaw.B;
			decimal RDMNumber = (decimal)Flaw.R;
			decimal RmtB = RDMNumber - BDMNumber / 2;
			decimal DMMaxa = 3.14159265358979m * RmtB;

			if (BDMNumber <= decimal.Zero)
				return string.Format(CommonStrings.STR_ErrorB, Flaw.B);

			if (RDMNumber <= BDMNumber)
				return string.Format(CommonStrings.STR_ErrorRltB, Flaw.R, Flaw.B);

			if (RmtB < 3 * BDMNumber ||
				RmtB > 100 * BDMNumber)
				return string.Format(CommonStrings.STR_ErrorrBlt3gt100, RmtB, Flaw.B);

			if (2 * aDMNumber > DMMaxa)
				return string.Format(CommonStrings.STR_Error2a_rmlt0gt1, 2 * Flaw.a, RmtB, Flaw.B);
			return null;

		}

		/// <summary>
		/// As elsewhere, L must be positive only under the two listed Mk solutions.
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
		/// Follows the same order as ValidateB, but first requires R itself to be positive. The
		/// R-against-B error here is formatted with the decimal values rather than the stored
		/// doubles.
		/// </summary>
		private string ValidateR()
		{
			decimal aDMNumber = (decimal)Flaw.a;
			decimal BDMNumber = (decimal)Flaw.B;
			decimal RDMNumber = (decimal)Flaw.R;
			decimal RmtB = RDMNumber - BDMNumber / 2;
			decimal DMMaxa = 3.14159265358979m * RmtB;

			if (RDMNumber <= decimal.Zero)
				return string.Format(CommonStrings.STR_ErrorR, RDMNumber);

			if (RDMNumber <= BDMNumber)
				return string.Format(CommonStrings.STR_ErrorRltB, RDMNumber, BDMNumber);

			if (RmtB < 3 * BDMNumber ||
					RmtB > 100 * BDMNumber)
				return string.Format(CommonStrings.STR_ErrorrBlt3gt100, RmtB, Flaw.B);

			if (2 * aDMNumber > DMMaxa)
				return string.Format(CommonStrings.STR_Error2a_rmlt0gt1, 2 * Flaw.a, RmtB, Flaw.B);
			return null;

		}


		#endregion
	}
}
