using System;
using VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate;
using VELVETRO.CYVAVIO.Types;

/*
 * Calculation of the mismatch factor for a cylinder @ interface between
 * weld and parent material
 */

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.Cylinder
{
	/// <summary>
	/// Deals with a mismatch between weld and parent cylinder
	/// </summary>
	public class MismatchInterfaceBetweenWeldAndParentCylinder : IMismatch
	{
		public Result Results { get; set; }

		public MismatchInterfaceBetweenWeldAndParentCylinder() { }

		public MismatchInterfaceBetweenWeldAndParentCylinder(Result results)
		{
			Results = results;
		}

		public void MismatchPlaneStress(double psi, double M, double aow)
		{
			if (M < 1.0)
				UnderMatchingStress(psi, M);
			else
				OverMatchingStress();
		}

		private void UnderMatchingStress(double psi, double M)
		{
			// BS 7910:2013 Amendment 1:2015 (7.2.4.4) no underMatchingStrain method is prescribed, hence stress only calculation
			if (psi <= 2)
			{
				Results.AddResult("Lr FeM/FeP (Stress)", M);
			}
			else
			{
				// M4 and M5 both equal M at psi = 2. Example: M = 0.8, psi = 4 gives M5 = 1 - 0.2
				// * 0.5 = 0.9.
				var M4 = M * (1 + (psi - 2) / (6 * Math.Sqrt(3.0)));
				var M5 = 1 - (1 - M) * (2.0 / psi);

				Results.AddResult("Lr FeM[4]/FeP (Stress)", M4);
				Results.AddResult("Lr FeM[5]/FeP (Stress)", M5);
				Results.AddResult("Lr FeM/FeP (Stress)", Math.Min(M4, M5));
			}
		}

		private void OverMatchingStress()
		{
			// An over-matched interface is given a factor of exactly 1, whatever psi or M is.
			Results.AddResult("Lr FeM/FeP (Stress)", 1);
		}

		public void MismatchPlaneStrain(double psi, double M, double aow)
		{
			// BS 7910 gives no plane strain factor for this location, so nothing is recorded.
		}
	}
}
