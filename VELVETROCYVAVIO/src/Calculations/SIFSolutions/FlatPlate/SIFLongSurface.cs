using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.WeightFunctions;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate
{
	/// <summary>
	/// calculations for a long surface flaw in a plate.
	/// </summary>	
	public class SIFLongSurface : BaseSIFSolution, ICalculation
	{
		#region Constructors		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="vmFlaw">the geeometry viewModel</param>		
		public SIFLongSurface( IVMFlaw vmFlaw ) : this()
		{
			ViewModel = vmFlaw;
			Flaw = ViewModel.Flaw;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="vflaw">the geeometry viewModel</param>
		/// <param name="_ps">the primary stress</param>
		/// <param name="_ss">the secondary stress</param>		
		public SIFLongSurface( IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss ) : this( vflaw)
		{
			PrimaryStress = _ps;
			SecondaryStress = _ss;
		}
		public SIFLongSurface(): base()
		{
			SIFLocationStringsForFatigue = new string[] { "YσP" };
		}
		#endregion

		#region Public methods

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
			// The name says W, but the ratio is against plate thickness B, since a long surface
			// flaw spans the width.
			double a_W = ViewModel.a / Flaw.B;
			double result = 1.12 - 0.23 * a_W + 10.6 * Math.Pow( a_W, 2.0 ) -
				21.7 * Math.Pow( a_W, 3.0 ) + 30.4 * Math.Pow( a_W, 4.0 );
			Results.AddResult( "Mm", result );
			return result;
		}

		/// <summary>
		/// Example: a/B = 0.1 gives Mm of about 1.196 and Mb of about 1.043.
		/// </summary>
		protected override double Mb()
		{
			if ( Results.dResults.ContainsKey( "Mb" ) ) return Results.dResults["Mb"];
			double a_W = ViewModel.a / Flaw.B;
			double result = 1.12 - 1.39 * a_W + 7.32 * Math.Pow( a_W, 2.0 ) -
				13.1 * Math.Pow( a_W, 3.0 ) + 14.0 * Math.Pow( a_W, 4.0 );
			Results.AddResult( "Mb", result );
			return result;
		}
		/// <summary>
		/// weight function solution for the flaw
		/// </summary>
		/// <param name="polynomial">stress polynomial terms</param>
		/// <returns>the weight function result</returns>
		public override double WeightFunction( double[] polynomial )
		{
			// The weight-function route gets the view model and Results so its terms are recorded
			// with the other intermediates.
			return WeightFunctions.WeightFunctions.WeightFunctionQ19(polynomial, ViewModel, Results);
		}
		#endregion
		#endregion
	}
}
