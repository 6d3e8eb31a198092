/*
 * Works out girth weld limit loads, with beta = 2a/W and ligament ratio psi = (B − a)/h. When weld
 * material and a Mismatch object are present, M = weld yield / base yield. The mismatch factors
 * are then written into Results, and the reduced strength "Lr ReM" is read back from them.
 * Otherwise "Lr ReM" is just the base yield strength.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.Cylinder
{
	public class LLGirthWeld : BaseLimitLoadSolution
	{
		public LLGirthWeld(IVMFlaw _vmTT, MaterialProperties baseMaterial, MaterialProperties weldMaterial) : base(baseMaterial, weldMaterial)
		{
			ViewModel = _vmTT;
			Flaw = _vmTT.Flaw;
		}

		internal override void CalculateResults()
		{
			double beta = 2 * ViewModel.a / Flaw.W;
			double gamma = 2 / Math.Sqrt(3.0);
			double psi = (Flaw.B - ViewModel.a) / Flaw.h;

			Results.AddResult("Lr β", beta);
			Results.AddResult("Lr gamma", gamma);
			Results.AddResult("Lr ψ", psi);

			if (TensileViewModel.WeldMaterial != null && Mismatch != null)
			{
				double M = TensileViewModel.WeldMaterial.YieldStrength / TensileViewModel.BaseMaterial.YieldStrength;
				Results.AddResult("Lr M", M);

				Mismatch.MismatchPlaneStress(psi, M, ViewModel.a / Flaw.B);
				Mismatch.MismatchPlaneStrain(psi, M, ViewModel.a / Flaw.B);

				// This lookup relies on MismatchPlaneStress having already added "Lr FeM/FeP
				// (Stress)" to this same Results, so it must stay after that call.
				Results.AddResult("Lr ReM", Results.dResults["Lr FeM/FeP (Stress)"] * TensileViewModel.BaseMaterial.YieldStrength);
			}
			else
			{
				Results.AddResult("Lr ReM", TensileViewModel.BaseMaterial.YieldStrength);
			}

			PlaneStrain(beta, gamma);
			PlaneStress(beta);
		}

		private void PlaneStress(double beta)
		{
			if (beta >= 0.0)
				Results.AddResult("LrN (Stress)", 1.0 - beta);
		}

		private void PlaneStrain(double beta, double gamma)
		{
			// Example: a = 5 and W = 20 give beta = 0.5, so strain LrN = 1.155 × 0.5 ≈ 0.577 and
			// stress LrN = 0.5. At beta ≥ 1 no strain value is recorded.
			if (beta >= 0.0 && beta < 1)
				Results.AddResult("LrN (Strain)", gamma * (1.0 - beta));
		}
	}
}
