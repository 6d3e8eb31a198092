using System;
using VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate;
using VELVETRO.CYVAVIO.Types;

/*
 * Calculation of the mismatch factor for a cylinder @ centreline
 * of the weld
 */

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.Cylinder
{
	/// <summary>
	/// Deals with a mismatch weld @ weld centreline
	/// This file handles an over matched cylinder to correct error in interface between parent and weld where under match 
	/// is no defined according to standard. This equation does not exist in Flat plate thus naming is backward.
	/// </summary>
	public class MismatchWeldCentrelineCylinder : IMismatch
	{
		/// <summary>
		/// Results must be assigned before use, because the parameterless constructor leaves it
		/// null.
		/// </summary>
		public Result Results { get; set; }

		public MismatchWeldCentrelineCylinder() { }

		public MismatchWeldCentrelineCylinder(Result results)
		{
			Results = results;
		}

		public void MismatchPlaneStress(double psi, double M, double aow)
		{
			if (M < 1.0)
				UnderMatchingStress(psi, M);
			else
				OverMatchingStress(psi, M, aow);
		}

		private void UnderMatchingStress(double psi, double M)
		{
			// Below or at psi = 1, where M1 and M2 meet it, the factor is M itself.
			if (psi <= 1.0)
			{
				Results.AddResult("Lr FeM/FeP (Stress)", M);
			}
			else
			{
				var sq3 = Math.Sqrt(3);
				// Both M1 and M2 equal M at psi = 1.
				double M1 = M * (1 + (psi - 1) / (3 * sq3));
				double M2 = 1 - (1 - M) * (1.0 / psi);

				Results.AddResult("Lr FeM[1]/FeP (Stress)", M1);
				Results.AddResult("Lr FeM[2]/FeP (Stress)", M2);
				Results.AddResult("Lr FeM/FeP (Stress)", Math.Min(M1, M2));
			}
		}

		private static double M3(double M, double psi, double psi1)
		{
			double M3 = 0.0;

			// When psi does not exceed psi1, M3 is just M. Otherwise it moves toward (M + 24) / 25
			// in proportion to psi1 / psi.
			if (psi > psi1)
				M3 = 24.0 * (M - 1) / 25.0 * (psi1 / psi) + (M + 24.0) / 25.0;
			else
				M3 = M;

			return M3;
		}

		private void OverMatchingStress(double psi, double M, double aow)
		{
			// At M = 1, psi1 = 1. It falls as M rises, for example M = 1.5 gives psi1 = e^-0.2 ≈
			// 0.819.
			double psi1 = Math.Exp((2 - 2 * M) / 5.0);
			Results.AddResult("Lr ψ1 (Stress)", psi1);
			double M3 = MismatchWeldCentrelineCylinder.M3(M, psi, psi1);
			Results.AddResult("Lr FeM[3]/FeP (Stress)", M3);
			// An aow of 1 makes the cap divide by zero.
			Results.AddResult("Lr FeM/FeP (Stress)", Math.Min(M3, 1.0 / (1.0 - aow)));
		}

		public void MismatchPlaneStrain(double psi, double M, double aow)
		{
			// Plane strain is not specified in BS 7910 for this solution, so nothing is recorded.
		}
	}
}
