/*
 * Gives the factors for an embedded flaw in a flat plate, where depth ratios use the view model's
 * BPrime and Mb also depends on the offset p. Calculate validates first and, when the BS7910 flag
 * bit is set, calls the inherited KI at depth a. Mm evaluates the angle helpers g and ftheta at 0,
 * 90 and −90 degrees and picks one by Theta and location. Mb is a single value independent of
 * angle, stored under every angle key. Most helpers memoise in Results.dResults, which Calculate
 * clears at its start.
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
	/// calculations for a embedded flaw in a plate.
	/// </summary>	
	public class SIFEmbedded : BaseSIFSolution, ICalculation
	{
		public SIFEmbedded( IVMFlaw vmFlaw ) : this()
		{
			ViewModel = vmFlaw;
			Flaw = ViewModel.Flaw;

		}
		private SIFEmbedded()
		{
			SIFLocationStringsForFatigue = new string[] { "YσP(90)", "YσP(0)" , "YσP(90)"};
		}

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
			// Flaw is taken from the case before CommonSetup, so later steps use that geometry.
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
				// NotSet runs the checks but adds an Error so Calculate stops; unsupported
				// standards throw.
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
			// The limit applies only for 0 < a/c < 0.2; for example a/c = 0.1 sets it at 0.625·0.7
			// = 0.4375, so a/B' = 0.5 flags both a and c.
			double a_2BPrime = ViewModel.a / ViewModel.BPrime;
			double ac = ViewModel.a / ViewModel.Flaw.c;
			if ( a_2BPrime >= 0.625 * (ac + 0.6) && ac > 0 && ac < .2 )
			{
				errList.AddUniqueError( new ErrorMessage( "a", "a/B' < 0.625 (a/c + 0.6), for 0 < a/2c <= 0.1", 0, ErrorLevel.Error ) );
				errList.AddUniqueError( new ErrorMessage( "c", "a/B' < 0.625 (a/c + 0.6), for 0 < a/2c <= 0.1", 0, ErrorLevel.Error ) );
			}
			CheckStresses( errList );
			if ( MkSolution != null ) errList.AddRange( MkSolution.CheckValues() );
		}

		protected override double Mm()
		{
			if ( Results.dResults.ContainsKey( "Mm" ) ) return Results.dResults["Mm"];
			// The ratio here is 2a/B', so the M2 and M3 terms use (2a/B')² and (2a/B')⁴.
			double a_BPrime = 2.0 * ViewModel.a / ViewModel.BPrime;
			double M = M1() + M2() * Math.Pow( a_BPrime, 2.0 ) + M3() * Math.Pow( a_BPrime, 4.0 );
			double result0 = Mm( M, 0.0 );
			double result90 = Mm( M, 90.0 );
			// -90 is the far tip; Mm(M, theta) caches each angle, and this result is returned
			// when theta is -90.
			double result270 = Mm( M, -90.0 );
			// An angle other than 0, 90 and −90 is computed directly and −90 returns the far-tip
			// value. Theta 0 returns the 0° value unless the location is deepest, which selects
			// the 90° value.
			if ( Flaw.Theta != 0 && Flaw.Theta != 90 && Flaw.Theta != -90 )
			{
				// my addition: calculate for the values other that 0 and 90/-90
				return Mm( M, Flaw.Theta );
			}
			else if ( Flaw.Theta == -90 ) return result270;
			else if ( Flaw.Theta == 90 || Flaw.FlawLocation == FlawLocation.deepest ) return result90;
			else return result0;
		}
		protected override double Mb()
		{
			if ( Results.dResults.ContainsKey( "Mb" ) ) return Results.dResults["Mb"];
			double a_B = ViewModel.a / Flaw.B;
			double p_B = Flaw.p / Flaw.B;
			// The last term equals λ4·(p/B)(a/B). For p/B ≤ 0.1841 the lambdas are 1.044, −2.44, 0
			// and −3.166, so p/B = a/B = 0.1 gives 1.044 − 0.244 − 0.0317 ≈ 0.768. Dividing by phi
			// ≈ 1.211 (a/c = 0.5) gives about 0.634.
			double result = lambda1() + lambda2() * p_B + lambda3() * a_B + lambda4() * Flaw.p *
				(ViewModel.a / Math.Pow( Flaw.B, 2.0 ));
			result = result / phi();
			// The same bending factor is stored under each angle key and under Mb, so a lookup by
			// any angle finds it.
			Results.AddResult( "Mb(0)", result );
			Results.AddResult( "Mb(90)", result );
			Results.AddResult( "Mb(-90)", result );
			Results.AddResult( "Mb", result );
			return result;
		}
		protected override double fw()
		{
			if ( Results.dResults.ContainsKey( "fw" ) ) return Results.dResults["fw"];
			// The secant argument π(c/W)√(2a/B') must stay below π/2: near it the value grows
			// without bound, and beyond it the cosine turns negative and Math.Sqrt returns NaN.
			double result = Math.Sqrt( 1.0 / Math.Cos( Math.PI * Flaw.c / Flaw.W *
				Math.Sqrt( 2.0 * ViewModel.a / ViewModel.BPrime ) ) );
			Results.AddResult( "fw", result );
			return result;
		}

		/// <summary>
		/// Records its result under Mm(θ) on every call, without looking for an earlier entry.
		/// </summary>
		private double Mm( double mm, double theta )
		{
			double result = (mm * (g( theta ) * ftheta( theta ))) / phi();
			Results.AddResult( string.Format( "Mm({0})", theta ), result );
			return result;
		}

		private double M1()
		{
			if ( Results.dResults.ContainsKey( "M1" ) ) return Results.dResults["M1"];
			double result = 0;
			double ac = ViewModel.a / Flaw.c;
			// M1 is 1 for a/c ≤ 1 and (a/c)^−0.5 above that, e.g. about 0.707 for a/c = 2.
			result = ac <= 1 ? 1 : Math.Pow( ac, -0.5 );
			Results.AddResult( "M1", result );
			return result;
		}

		/// <summary>
		/// a/c factor
		/// </summary>
		/// <returns></returns>
		private double M2()
		{
			if ( Results.dResults.ContainsKey( "M2" ) ) return Results.dResults["M2"];
			double result = 0;
			double ac = ViewModel.a / Flaw.c;
			// For a/c = 0.5 this gives 0.05/(0.11 + 0.354) ≈ 0.108.
			result = 0.05 / (0.11 + Math.Pow( ac, 1.5 ));
			Results.AddResult( "M2", result );
			return result;
		}
		/// <summary>
		/// a/c factor
		/// </summary>
		private double M3()
		{
			if ( Results.dResults.ContainsKey( "M3" ) ) return Results.dResults["M3"];
			double result = 0;
			double ac = ViewModel.a / Flaw.c;
			// For a/c = 0.5 this gives 0.29/(0.23 + 0.354) ≈ 0.497.
			result = 0.29 / (0.23 + Math.Pow( ac, 1.5 ));
			Results.AddResult( "M3", result );
			return result;
		}
		private double g( double thetaDeg )
		{
			string msg = string.Format( "g({0})", thetaDeg );
			double result = 0;
			double a_bPrime = ViewModel.a / ViewModel.BPrime;
			double ac = ViewModel.a / Flaw.c;
			// The absolute cosine makes 0° reduce g the most and leaves g at about 1 at ±90°; the
			// square root needs a/B' ≤ 0.65, and beyond that Math.Sqrt returns NaN.
			double cosOfThetaInRad = Math.Abs(Math.Cos( UnitConversion.ToRadians( thetaDeg ) ));
			result = Math.Pow( 2.0 * a_bPrime, 4.0 ) * Math.Sqrt( 2.6 - 4.0 * a_bPrime ) / (1.0 + 4.0 * ac);
			result *= cosOfThetaInRad;
			result = 1.0 - result;			
			Results.AddResult( msg, result );
			return result;
		}
		private double ftheta( double thetaDeg )
		{
			string msg = string.Format( "fθ({0})", thetaDeg );
			double result = 0;
			double thetaInRad = UnitConversion.ToRadians( thetaDeg );
			double cos2 = Math.Cos( thetaInRad ) * Math.Cos( thetaInRad );
			double sin2 = Math.Sin( thetaInRad ) * Math.Sin( thetaInRad );
			double ac = ViewModel.a / Flaw.c;
			// Above a/c = 1 the (a/c)^−2 factor equals (c/a)², so the value is 1 at 0° and √(c/a)
			// at 90°; below it is √(a/c) at 0° and 1 at 90°.
			if ( ac <= 1 )
			{
				result = Math.Pow( Math.Pow( ac, 2.0 ) * cos2 + sin2, 0.25 );
			}
			else
			{
				result = Math.Pow( Math.Pow( ac, -2.0 ) * sin2 + cos2, 0.25 );
			}
			Results.AddResult( msg, result );
			return result;
		}

		private double lambda1()
		{
			if ( Results.dResults.ContainsKey( "ƛ1" ) ) return Results.dResults["ƛ1"];
			double result = 0;
			double a_B = ViewModel.a / Flaw.B;
			double p_B = Flaw.p / Flaw.B;
			// The branches split on p/B at 0.1841 and, above that, on a/B at 0.125; lambda2 to
			// lambda4 use the same split.
			if ( p_B <= .1841 )
			{
				result = 1.044;
			}
			else if ( p_B > .1841 && a_B > 0.125 )
			{
				result = 1.060;
			}
			else if ( p_B > .1841 && a_B <= 0.125 )
			{
				result = .94;
			}
			Results.AddResult( "ƛ1", result );
			return result;
		}

		private double lambda2()
		{
			if ( Results.dResults.ContainsKey( "ƛ2" ) ) return Results.dResults["ƛ2"];
			double result = 1;
			double a_B = ViewModel.a / Flaw.B;
			double p_B = Flaw.p / Flaw.B;
			if ( p_B <= .1841 )
			{
				result = -2.44;
			}
			else if ( p_B > .1841 && a_B > 0.125 )
			{
				result = -2.20;
			}
			else if ( p_B > .1841 && a_B <= 0.125 )
			{
				result = -1.875;
			}
			Results.AddResult( "ƛ2", result );
			return result;
		}

		private double lambda3()
		{
			if ( Results.dResults.ContainsKey( "ƛ3" ) ) return Results.dResults["ƛ3"];
			double result = 1;
			double a_B = ViewModel.a / Flaw.B;
			double p_B = Flaw.p / Flaw.B;
			if ( p_B <= .1841 )
			{
				result = 0;
			}
			else if ( p_B > .1841 && a_B > 0.125 )
			{
				result = -0.6666;
			}
			else if ( p_B > .1841 && a_B <= 0.125 )
			{
				result = -.1146;
			}
			Results.AddResult( "ƛ3", result );
			return result;
		}
		private double lambda4()
		{
			if ( Results.dResults.ContainsKey( "ƛ4" ) ) return Results.dResults["ƛ4"];
			double a_B = ViewModel.a / Flaw.B;
			double p_B = Flaw.p / Flaw.B;
			double result = 1;
			if ( p_B <= .1841 )
			{
				result = -3.166;
			}
			else if ( p_B > .1841 && a_B > 0.125 )
			{
				result = -0.6666;
			}
			else if ( p_B > .1841 && a_B <= 0.125 )
			{
				result = -1.844;
			}
			Results.AddResult( "ƛ4", result );
			return result;
		}

		/// <summary>
		/// a/c factor
		/// </summary>
		/// <returns></returns>
		private double phi()
		{
			if ( Results.dResults.ContainsKey( "ɸ" ) ) return Results.dResults["ɸ"];
			// Taking the smaller of a/c and c/a gives the same phi for a flaw and its inverse
			// aspect, e.g. about 1.211 for a/c = 0.5 or 2.
			double ac = ViewModel.a / Flaw.c <= 1 ? ViewModel.a / Flaw.c : Flaw.c / ViewModel.a;
			double result = Math.Sqrt( 1 + 1.464 * Math.Pow( ac, 1.65 ) );
			Results.AddResult( "ɸ", result );
			return result;
		}
		#endregion
		#endregion
	}
}
