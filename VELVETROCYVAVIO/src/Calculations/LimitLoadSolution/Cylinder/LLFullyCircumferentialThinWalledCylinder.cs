/*
 * Works out limit load values for a cylinder wall with a flaw running all the way round it.
 * CalculateResults takes flaw depth a from ViewModel and thickness B and outer radius R from Flaw,
 * and derives the radii from them. It then records two normalised limit loads LrN, each with Lr =
 * Pm / (LrN × base yield strength). One LrN comes from the depth ratio alone (B120). The other is
 * an axial collapse force from B311 divided by the yield load of the whole section.
 */
using System;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.Cylinder
{
    public class LLFullyCircumferentialThinWalledCylinder : BaseLimitLoadSolution
	{
		public LLFullyCircumferentialThinWalledCylinder(IVMFlaw _vmTT, MaterialProperties baseMaterial, MaterialProperties weldMaterial, IPrimaryStress ps) : base(baseMaterial, weldMaterial)
		{
			ViewModel = _vmTT;
			Flaw = _vmTT.Flaw;
			PrimaryStresses = ps;
		}

		internal override void CalculateResults()
		{
			double a = ViewModel.a;
			double alpha = a / Flaw.B;
			double ro = Flaw.R; // Outer radi
			double ri = ro - Flaw.B; // Inner radi
			double rm = ro - Flaw.B / 2; // Middle radi

			// Limit load
			double FeB = B311(TensileViewModel.BaseMaterial.YieldStrength, ri, ro, a);
			// Worked values: at alpha = 0 the first branch gives 0.5 × sqrt(16 − 12) = 1. At alpha
			// = 0.5 the second gives 1.155 × 0.5 ≈ 0.577.
			double LrN = B120(alpha);

			Results.AddResult("Lr ɑ", alpha);
			Results.AddResult("Lr ro", ro);
			Results.AddResult("Lr ri", ri);
			Results.AddResult("Lr rm", rm);
			Results.AddResult("LrN (B.120)", LrN);
			Results.AddResult("Lr (B.120)", PrimaryStresses.Pm() / (LrN * TensileViewModel.BaseMaterial.YieldStrength));
			Results.AddResult("FeB (B.311)", FeB);

			// B.6.3 (c)
			LrN = B_6_3_c_ii_LrN(FeB, TensileViewModel.BaseMaterial.YieldStrength, rm, Flaw.B);
			Results.AddResult("LrN (B.6.3.c(ii))", LrN);
			Results.AddResult("Lr (B.6.3.c(ii))", PrimaryStresses.Pm() / (LrN * TensileViewModel.BaseMaterial.YieldStrength));
		}

		private static double B120(double alpha)
		{
			double limitLoadSolution = 0.0;
			// The switch point is alpha = 1 / (1 + sqrt(3)) ≈ 0.366, where both branches meet.
			if (alpha < 1 / (1 + Math.Sqrt(3.0)))
			{
				limitLoadSolution = 0.5 * (alpha + Math.Sqrt(Math.Pow(4 - alpha, 2) - 12));
			}
			else
			{
				limitLoadSolution = 2 / Math.Sqrt(3.0) * (1 - alpha);
			}

			return limitLoadSolution;
		}

		private static double B311(double Re, double ri, double ro, double a)
		{
			// The force is 2/√3 × Re times the annulus area π(ro² − (ri + a)²) that lies between
			// radius ri + a and ro.
			return 2 * (Re / Math.Sqrt(3)) * Math.PI * (Math.Pow(ro, 2) - Math.Pow(ri + a, 2));
		}

		private static double B_6_3_c_ii_LrN(double FeN, double yieldStrength, double rm, double B)
		{
			// 2π·rm·B is the thin-wall area of the whole section, so the result is FeN over the
			// yield load of that full area.
			return FeN / (2 * Math.PI * rm * B * yieldStrength);
		}
	}
}
