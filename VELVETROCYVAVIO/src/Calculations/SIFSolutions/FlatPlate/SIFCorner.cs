/*
 * Computes the stress intensity magnification factors for a corner flaw in a flat plate. Calculate
 * validates the geometry and stresses and, when the BS7910 flag bit is set, calls the inherited KI
 * at depth a; Mm, Mb and fw override base members. Each factor is built from smaller helpers
 * (M1–M3, g1, g2, fTheta, phi, H, H1, H2, G1, G2, q). Each of these helpers first looks up its key
 * in Results.dResults and otherwise computes and stores its value, so Results acts as a memo they
 * all share. Calculate clears Results at its start, and most helpers switch formulas at a/c = 1,
 * using c/a above it.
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
	/// calculations for a corner flaw in a plate.
	/// </summary>	
	public class SIFCorner : BaseSIFSolution, ICalculation
	{
		/// <summary>
		/// Runs the private constructor first to set the two fatigue location labels, then binds
		/// the view model and takes its flaw geometry.
		/// </summary>
		public SIFCorner( IVMFlaw vmFlaw ) : this()
		{
			ViewModel = vmFlaw;
			Flaw = ViewModel.Flaw;
		}
		private SIFCorner()
		{
			SIFLocationStringsForFatigue = new string[] { "YσP(90)", "YσP(0)" };
		}

		#region Public methods

		/// <summary>
		/// Any error stops the run before a factor is computed, and then ResultsReady is not
		/// raised; factors are evaluated only when the BS7910 bit is set, tested as a flag.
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
			// Flaw is taken from the case before CommonSetup runs, so the setup and the checks
			// that follow use that geometry.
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
				// With no standard chosen the checks still run, but this Error-level entry makes
				// Calculate stop; any standard other than NotSet or BS7910_2008 throws instead of
				// returning a list.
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
			string msg = string.Format( "Mm({0})", Flaw.Theta );
			if ( Results.dResults.ContainsKey( msg ) ) return Results.dResults[msg];
			double ratio = (ViewModel.a / Flaw.B);
			// For a/c = 0.5 and a/B = 0.25, M = 1.065 + 0.885·0.0625 − 0.3745·0.0039 ≈ 1.119.
			double M = M1() + M2() * Math.Pow( ratio, 2.0 ) + M3() * Math.Pow( ratio, 4.0 );
			// Both ends are stored as Mm(0) and Mm(90) on each uncached call, and Mb reads those
			// entries directly.
			double result0 = (M * g1( 0 ) * g2( 0 ) * fTheta( 0 )) / phi();
			double result90 = (M * g1( 90 ) * g2( 90 ) * fTheta( 90 )) / phi();
			Results.AddResult( "Mm(0)", result0 );
			Results.AddResult( "Mm(90)", result90 );
			double result = 0;
			// The requested angle is used only for location other at an angle away from 0 and 90.
			// Surface picks the 0° value and deepest the 90° value whatever Theta is, and the last
			// branch reads back the cached entry for location other at 0 or 90.
			if ( Flaw.Theta != 0 && Flaw.Theta != 90 && Flaw.FlawLocation == FlawLocation.other )
			{
				// my addition: calculate for the values other that 0 and 90
				result = (M * g1( Flaw.Theta ) * g2( Flaw.Theta ) * fTheta( Flaw.Theta )) / phi();
				Results.AddResult( msg, result );
			}
			else if ( Flaw.FlawLocation == FlawLocation.surface ) result = result0;
			else if ( Flaw.FlawLocation == FlawLocation.deepest ) result = result90;
			else result = Results.dResults[msg];
			return result;
		}
		protected override double Mb()
		{
			string msg = string.Format( "Mb({0})", Flaw.Theta );
			if ( Results.dResults.ContainsKey( msg ) ) return Results.dResults[msg];
			// Mm() runs first so that the Mm(0) and Mm(90) entries read on the next lines already
			// exist.
			double result = H( Flaw.Theta ) * Mm();
			Results.AddResult( msg, result );
			double result0 = H( 0.0 ) * Results.dResults["Mm(0)"];
			double result90 = H( 90.0 ) * Results.dResults["Mm(90)"];
			Results.AddResult( "Mb(0)", result0 );
			Results.AddResult( "Mb(90)", result90 );
			// Angle selection follows the same rules as Mm, using the H-weighted end values.
			if ( Flaw.Theta != 0 && Flaw.Theta != 90 && Flaw.FlawLocation == FlawLocation.other )
			{
				// my addition: calculate for the values other that 0 and 90
				Results.AddResult( msg, result );
			}
			else if ( Flaw.FlawLocation == FlawLocation.surface ) result = result0;
			else if ( Flaw.FlawLocation == FlawLocation.deepest ) result = result90;
			else result = Results.dResults[msg];
			return result;
		}
		protected override double fw()
		{
			if ( Results.dResults.ContainsKey( "fw" ) ) return Results.dResults["fw"];
			double f = 0;
			// For c/W = 0.1 and a/B = 0.25, ƛ = 0.05 and fw = 1 − 0.01 + 0.0235 − 0.0024 + 0.0002
			// ≈ 1.011.
			double ƛ = (Flaw.c / Flaw.W) * Math.Sqrt( ViewModel.a / Flaw.B );
			Results.AddResult( "ƛ", ƛ );
			f = 1.0 - 0.2 * ƛ + 9.4 * Math.Pow( ƛ, 2.0 ) - 19.4 * Math.Pow( ƛ, 3.0 ) + 27.1 * Math.Pow( ƛ, 4.0 );
			Results.AddResult( "fw", f );
			return f;
		}



		/// <summary>
		/// a/c factor
		/// </summary>
		/// <returns></returns>
		private double phi()
		{
			if ( Results.dResults.ContainsKey( "ɸ" ) ) return Results.dResults["ɸ"];
			double f = 0;
			double ϕ = ViewModel.a / Flaw.c;
			// Using the smaller of a/c and c/a makes a/c = 0.5 and a/c = 2 both give √(1 +
			// 1.464·0.5^1.65) ≈ 1.211.
			double arcc = ϕ <= 1 ? ϕ : 1 / ϕ;
			f = Math.Sqrt( 1 + 1.464 * Math.Pow( arcc, 1.65 ) );
			Results.AddResult( "ɸ", f );
			return f;
		}
		/// <summary>
		/// a/c factor
		/// </summary>
		/// <returns></returns>
		private double M1()
		{
			if ( Results.dResults.ContainsKey( "M1" ) ) return Results.dResults["M1"];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			// For a/c = 0.5, M1 = 1.065; for a/c = 2 the c/a branch gives 1.065·√0.5 ≈ 0.753.
			if ( ac <= 1 )
			{
				f = 1.08 - 0.03 * ac;
			}
			else
			{
				f = (1.08 - 0.03 * ca) * Math.Sqrt( ca );
			}
			Results.AddResult( "M1", f );
			return f;
		}
		private double M2()
		{
			if ( Results.dResults.ContainsKey( "M2" ) ) return Results.dResults["M2"];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			if ( ac <= 1 )
			{
				// For a/c = 0.5 this gives 1.06/0.8 − 0.44 = 0.885.
				f = 1.06 / (0.3 + ac) - 0.44;
			}
			else
			{
				f = 0.375 * Math.Pow( ca, 2.0 );
			}
			Results.AddResult( "M2", f );
			return f;
		}
		private double M3()
		{
			if ( Results.dResults.ContainsKey( "M3" ) ) return Results.dResults["M3"];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			if ( ac <= 1 )
			{
				// The (1 − a/c)^15 term dominates as a/c approaches 0; for a/c = 0.5 it is
				// negligible and M3 ≈ −0.3745.
				f = -0.5 + 0.25 * ac + 14.8 * Math.Pow( 1.0 - ac, 15 );
			}
			else
			{
				f = -0.25 * Math.Pow( ca, 2.0 );
			}
			Results.AddResult( "M3", f );
			return f;
		}
		private double g1( double theta )
		{
			string msg = string.Format( "g1({0})", theta );
			if ( Results.dResults.ContainsKey( msg ) ) return Results.dResults[msg];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double a_W = ViewModel.a / Flaw.B;
			double c_W = Flaw.c / Flaw.B;
			// The ratio is a/B for a/c ≤ 1 and c/B otherwise; at 90° the sine term vanishes so g1
			// = 1, while at 0° g1 = 1.08 + 0.4x².
			double x = ac <= 1 ? a_W : c_W;
			double thetaInRad = UnitConversion.ToRadians( theta );
			f = 1.0 + (0.08 + 0.4 * Math.Pow( x, 2 )) *
				Math.Pow( 1.0 - Math.Sin( thetaInRad ), 3.0 );
			Results.AddResult( msg, f );
			return f;
		}
		private double g2( double theta )
		{
			string msg = string.Format( "g2({0})", theta );
			if ( Results.dResults.ContainsKey( msg ) ) return Results.dResults[msg];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double a_W = ViewModel.a / Flaw.B;
			double c_W = Flaw.c / Flaw.B;
			// The cosine version mirrors g1: it is 1 at 0° and 1.08 + 0.15x² at 90°.
			double x = ac <= 1 ? a_W : c_W;
			double thetaInRad = UnitConversion.ToRadians( theta );
			f = 1.0 + (0.08 + 0.15 * Math.Pow( x, 2 )) *
				Math.Pow( 1.0 - Math.Cos( thetaInRad ), 3.0 );
			Results.AddResult( msg, f );
			return f;
		}
		private double fTheta( double theta )
		{
			string msg = string.Format( "fθ({0})", theta );
			if ( Results.dResults.ContainsKey( msg ) ) return Results.dResults[msg];
			double f = 0;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			double thetaInRad = UnitConversion.ToRadians( theta );
			// For a/c ≤ 1 the value is √(a/c) at 0° (0.7071 for a/c = 0.5) and 1 at 90°; above 1
			// it is 1 at 0° and √(c/a) at 90°.
			if ( ac <= 1 )
			{
				f = Math.Pow( Math.Pow( ac, 2.0 ) * Math.Pow( Math.Cos( thetaInRad ), 2.0 ) +
					Math.Pow( Math.Sin( thetaInRad ), 2.0 ), 0.25 );
			}
			else
			{
				f = Math.Pow( Math.Pow( ca, 2.0 ) * Math.Pow( Math.Sin( thetaInRad ), 2 ) +
					Math.Pow( Math.Cos( thetaInRad ), 2.0 ), 0.25 );
			}
			Results.AddResult( msg, f );
			return f;
		}

		private double q()
		{
			if ( Results.dResults.ContainsKey( "q" ) ) return Results.dResults["q"];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			double a_W = ViewModel.a / Flaw.B;
			// The smaller of a/c and c/a keeps q positive for positive dimensions.
			double x = ac <= 1 ? ac : ca;
			f = 0.2 + x + 0.6 * a_W;
			Results.AddResult( "q", f );
			return f;
		}
		private double H( double theta )
		{
			string msg = string.Format( "H({0})", theta );
			if ( Results.dResults.ContainsKey( msg ) ) return Results.dResults[msg];
			double f;
			double thetaInRad = UnitConversion.ToRadians( theta );
			// H runs from H1 at 0° to H2 at 90°, since sin^q is 0 and 1 there.
			f = H1() + (H2() - H1()) * Math.Pow( Math.Sin( thetaInRad ), q() );
			Results.AddResult( msg, f );
			return f;
		}
		private double H1()
		{
			if ( Results.dResults.ContainsKey( "H1" ) ) return Results.dResults["H1"];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			double a_W = ViewModel.a / Flaw.B;
			if ( ac <= 1 )
			{
				// For a/B = 0.25 and a/c = 0.5 this gives 1 − 0.085 − 0.01375 ≈ 0.901.
				f = 1 - 0.34 * a_W - 0.11 * ac * a_W;
			}
			else
			{
				f = 1 - (0.04 + 0.41 * ca) * a_W +
					(0.55 - 1.93 * Math.Pow( ca, 0.75 ) + 1.38 * Math.Pow( ca, 1.5 )) * Math.Pow( a_W, 2.0 );
			}
			Results.AddResult( "H1", f );
			return f;
		}
		private double H2()
		{
			if ( Results.dResults.ContainsKey( "H2" ) ) return Results.dResults["H2"];
			double f;
			double a_W = ViewModel.a / Flaw.B;
			// With a/c = 0.5 (G1 = −1.28, G2 ≈ 0.182) and a/B = 0.25, H2 ≈ 1 − 0.32 + 0.011 ≈
			// 0.691.
			f = 1.0 + G1() * a_W + G2() * Math.Pow( a_W, 2.0 );
			Results.AddResult( "H2", f );
			return f;
		}

		/// <summary>
		/// a/c factor
		/// </summary>
		/// <returns></returns>
		private double G1()
		{
			if ( Results.dResults.ContainsKey( "G1" ) ) return Results.dResults["G1"];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			if ( ac <= 1 )
			{
				f = -1.22 - 0.12 * ac;
			}
			else
			{
				f = -2.11 + 0.77 * ca;
			}
			Results.AddResult( "G1", f );
			return f;
		}
		/// <summary>
		/// a/c factor
		/// </summary>
		private double G2()
		{
			if ( Results.dResults.ContainsKey( "G2" ) ) return Results.dResults["G2"];
			double f;
			double ac = ViewModel.a / Flaw.c;
			double ca = Flaw.c / ViewModel.a;
			if ( ac <= 1 )
			{
				f = 0.64 - 1.05 * Math.Pow( ac, 0.75 ) + 0.47 * Math.Pow( ac, 1.5 );
			}
			else
			{
				f = 0.64 - 0.72 * Math.Pow( ca, 0.75 ) + 0.14 * Math.Pow( ca, 1.5 );
			}
			Results.AddResult( "G2", f );
			return f;
		}
		#endregion
		#endregion
	}
}
