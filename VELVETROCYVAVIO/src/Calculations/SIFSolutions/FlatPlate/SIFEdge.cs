/*
 * Gives the factors for an edge flaw in a flat plate, using the same validate-then-KI flow as the
 * other plate solutions but with one fatigue location label. Mm is a fourth-order polynomial in
 * a/W cached under Mm in Results, and Mb reuses that same value.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.WeightFunctions;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate
{
	/// <summary>
	/// calculations for an edge flaw in a plate.
	/// </summary>	
	public class SIFEdge : BaseSIFSolution, ICalculation
	{
		public SIFEdge( IVMFlaw vmFlaw ) : this()
		{
			ViewModel = vmFlaw;
			Flaw = ViewModel.Flaw;
		}
		private SIFEdge()
		{
			SIFLocationStringsForFatigue = new string[] { "YσP"};
		}

		#region Public methods

		/// <summary>
		/// Returns before raising ResultsReady if any check added an error.
		/// </summary>
		public void Calculate()
		{
			Results.Clear();
			Results.AddErrors( CheckValues() );
			CheckStresses( Results.Errors );
			if ( Results.Errors.Count > 0 )
				return;
			// calculate
			if ( (StandardToUseForCalculation & VELVETRO.CYVAVIO.Types.CalculationStandard.BS7910_2008) == VELVETRO.CYVAVIO.Types.CalculationStandard.BS7910_2008 )
			{
				KI( ViewModel.a );
			}
			OnResultsReady();
		}
		/// <summary>
		///  checks values for the flaw geometry and stresses
		/// </summary>
		/// <returns>List of errors found</returns>		
		public ErrorList CheckValues( DataModel.AssessmentCases.AssessmentCase acase )
		{
			// Flaw comes from the case before CommonSetup, so later steps use that geometry.
			Flaw = acase.GeometryData;
			CommonSetup( acase, ViewModel );
			return CheckValues();
		}
		/// <summary>
		///  checks values for the flaw geometry and stresses
		/// </summary>
		public ErrorList CheckValues()
		{
			ErrorList errList = new ErrorList();
			errList.AddRange( ViewModel.CheckParameters() );
			// otherwise, specific checks
			if ( StandardToUseForCalculation == CalculationStandard.NotSet )
			{
				// BS7910 by default
				BS7910Check( errList );
				// NotSet still runs the checks but adds an Error, so no result is produced;
				// unsupported standards throw.
				errList.Add( new ErrorMessage( "CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error ) );
			}
			else if ( StandardToUseForCalculation == CalculationStandard.BS7910_2008 )
			{
				BS7910Check( errList );
			}
			else throw new NotImplementedException( string.Format( "Default branch entered but not supported : {0}", StandardToUseForCalculation ) );
			return errList;
		}
		#endregion

		#region  Events
		public event EventHandler ResultsReady;
		private void OnResultsReady() { if ( ResultsReady != null ) ResultsReady( this, new EventArgs() ); }
		#endregion

		#region  Private methods

		#region  BSI7910

		private void BS7910Check( ErrorList errList )
		{
			CheckStresses( errList );
			if ( MkSolution != null ) errList.AddRange( MkSolution.CheckValues() );
		}

		protected override double Mm()
		{
			if ( Results.dResults.ContainsKey( "Mm" ) ) return Results.dResults["Mm"];
			// The ratio here divides by the plate width W; a/W = 0.1 gives 1.12 − 0.023 + 0.106 −
			// 0.0217 + 0.003 ≈ 1.184.
			double a_W = ViewModel.a / Flaw.W;
			double result = 1.12 - 0.23 * a_W + 10.6 * Math.Pow( a_W, 2.0 ) -
				21.7 * Math.Pow( a_W, 3.0 ) + 30.4 * Math.Pow( a_W, 4.0 );
			Results.AddResult( "Mm", result );
			return result;
		}
		protected override double Mb()
		{
			if ( Results.dResults.ContainsKey( "Mb" ) ) return Results.dResults["Mb"];
			// Bending reuses the membrane factor unchanged, going through Mm so that both keys end
			// up cached.
			double result = Mm();
			Results.AddResult( "Mb", result );
			return result;
			
		}

		#endregion
		#endregion

	}
}
