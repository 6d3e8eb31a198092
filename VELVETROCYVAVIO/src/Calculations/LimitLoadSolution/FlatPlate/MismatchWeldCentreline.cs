/*
 * Calculation of the mismatch factor for a component @ centreline
 * of the weld
 */

using System;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
	/// <summary>
	/// Deals with a mismatch weld @ weld centreline
	/// </summary>
	public class MismatchWeldCentreline : IMismatch
	{
		public Result Results { get; set; }

		public MismatchWeldCentreline() { }

		public MismatchWeldCentreline(Result results)
		{
			Results = results;
		}

		/// <summary>
		/// M equal to 1 goes to the overmatching branch. There psi1 = (1 + 0.43) × 1 = 1.43, and M3
		/// works out to 1, which meets the undermatching threshold.
		/// </summary>
		public void MismatchPlaneStress(double psi, double M, double aow)
		{
			if (M < 1.0)
				UnderMatchingStress(psi, M);
			else
				OverMatchingStress(psi, M, aow);
		}

		private void UnderMatchingStress(double psi, double M)
		{
			// At psi = 1.43 both M1 and M2 reduce to M, so the two branches join without a step.
			if (psi <= 1.43)
			{
				Results.AddResult("Lr FeM/FeP (Stress)", M);
			}
			else
			{
				var sq3 = Math.Sqrt(3);
				// Example: M = 0.8 and psi = 2.86 give a ratio of 0.5, so M1 = 0.8 × (1.155 −
				// 0.155 × 0.5) ≈ 0.862 and M2 = 0.9. The minimum, 0.862, is kept.
				double M1 = M * (2 / sq3 - (2 - sq3) / sq3 * (1.43 / psi));
				double M2 = 1 - (1 - M) * (1.43 / psi);

				Results.AddResult("Lr FeM[1]/FeP (Stress)", M1);
				Results.AddResult("Lr FeM[2]/FeP (Stress)", M2);
				Results.AddResult("Lr FeM/FeP (Stress)", Math.Min(M1, M2));
			}
		}

		/// <summary>
		/// Shared by the stress and strain overmatching paths. It equals M at psi = psi1, since
		/// 24(M − 1)/25 + (M + 24)/25 = M, and it tends to (M + 24)/25 as psi grows.
		/// </summary>
		private static double M3(double M, double psi, double psi1)
		{
			double M3 = 0.0;

			if (psi > psi1)
				M3 = 24.0 * (M - 1) / 25.0 * (psi1 / psi) + (M + 24.0) / 25.0;
			else
				M3 = M;

			return M3;
		}

		private void OverMatchingStress(double psi, double M, double aow)
		{
			double psi1 = (1 + 0.43 * Math.Exp(-5.0 * (M - 1.0))) * Math.Exp((1.0 - M) / 5.0);
			Results.AddResult("Lr psi1 (Stress)", psi1);
			double M3 = MismatchWeldCentreline.M3(M, psi, psi1);
			Results.AddResult("Lr FeM[3]/FeP (Stress)", M3);
			// The factor is capped by 1/(1 − aow); for example, aow = 0.5 limits it to 2.
			Results.AddResult("Lr FeM/FeP (Stress)", Math.Min(M3, 1.0 / (1.0 - aow)));
		}

		public void MismatchPlaneStrain(double psi, double M, double aow)
		{
			if (M < 1.0)
				UnderMatchingStrain(psi, M);
			else
				OverMatchingStrain(psi, M, aow);
		}

		private void UnderMatchingStrain(double psi, double M)
		{
			if (psi <= 1.0)
			{
				Results.AddResult("Lr FeM/FeP (Strain)", M);
			}
			else
			{
				// At psi = 1, M4 and M5 both equal M. M5 is a piecewise fit that switches at psi
				// 3.6 and 5.0.
				double M4 = 1 - (1 - M) / psi;
				double M5 = 0.0;

				if (psi < 3.6)
					M5 = M * (1 + 0.465 * (Math.Pow((psi - 1.0), 2.0) / psi) - 0.04 * (Math.Pow((psi - 1.0), 3.0) / psi));
				else
				{
					if (psi < 5.0)
						M5 = M * (2.571 - 3.254 / psi);
					else
						M5 = M * (0.125 * psi + 1.291 + 0.019 / psi);
				}

				Results.AddResult("Lr FeM[4]/FeP (Strain)", M4);
				Results.AddResult("Lr FeM[5]/FeP (Strain)", M5);
				Results.AddResult("Lr FeM/FeP (Strain)", Math.Min(M4, M5));
			}
		}

		private void OverMatchingStrain(double psi, double M, double aow)
		{
			// psi2 is 1 at M = 1, where M3 gives 1 for any psi.
			double psi2 = Math.Exp((1.0 - M) / 5.0);
			Results.AddResult("Lr ψ2 (Strain)", psi2);
			double M3 = MismatchWeldCentreline.M3(M, psi, psi2);
			Results.AddResult("Lr FeM[6]/FeP (Strain)", M3);
			Results.AddResult("Lr FeM/FeP (Strain)", Math.Min(M3, 1.0 / (1.0 - aow)));
		}
	}
}
