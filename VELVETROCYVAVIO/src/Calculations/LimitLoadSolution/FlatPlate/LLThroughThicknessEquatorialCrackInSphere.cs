using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    /// <summary>
    /// Reference stress for a through-thickness equatorial crack in a sphere, following BS 7910
    /// P.12.
    /// </summary>
    public class LLThroughThicknessEquatorialCrackInSphere : BaseLimitLoadSolution
    {
        public LLThroughThicknessEquatorialCrackInSphere(IVMFlaw _vmTT, MaterialProperties baseMaterial, MaterialProperties weldMaterial, VELVETRO.CYVAVIO.Calculations.Stresses.IPrimaryStress ps)
            : base(baseMaterial, weldMaterial)
        {
            this.ViewModel = _vmTT;
            this.Flaw = _vmTT.Flaw;
            this.PrimaryStresses = ps;
        }

        public LLThroughThicknessEquatorialCrackInSphere(MaterialProperties baseMaterial, MaterialProperties weldMaterial)
            : base(baseMaterial, weldMaterial)
        {
        }

        internal override void CalculateResults()
        {
            // The normal result is always recorded; the proof-test result is added under its own
            // label only when proof relaxation is considered.
            BS7910_Solution_P_12(false);
            if (PrimaryStresses.ConsiderProofRelaxation)
            {
                BS7910_Solution_P_12(true);
            }
        }

        /// <summary>
        /// Solution for BS7910, Annex P, Clause P.12 .
        /// It is assumed that the stress distributions that comprise the reference stress are uniform across the ligament. 
        /// Stresses thus calculated are total stresses and thus residual stresses must be treated as a separate category of stress.
        /// Stresses to be used in this solution are denoted with the symbol σ.  
        /// </summary>
        /// <param name="proofTest">Should be calling the proof version or not?</param>
        private void BS7910_Solution_P_12(bool proofTest)
        {
            var Pm = this.PrimaryStresses.Pm(proofTest);
            var Pb = this.PrimaryStresses.Pb(proofTest);
            // Ri is R less the wall thickness B, so Ri + B/2 in both shell parameters is the
            // mid-wall radius.
            var Ri = (this.ViewModel.R - this.ViewModel.Flaw.B);
            var stressLabel = proofTest ? "Lr σref Proof" : "Lr σref";
            double lam = this.LambdaS(Ri);
            double phi = this.PhiS(Ri);
            // With λ = 0 the membrane term reduces to Pm, e.g. Pm = 100 gives 0.5·(1 + 1)·100 =
            // 100; cos φ = 0 divides by zero.
            double value = Pm * 0.5 * (1 + System.Math.Sqrt(1 + 8 * System.Math.Pow(lam, 2) / System.Math.Pow(System.Math.Cos(phi), 2)));
            // The bending term is 2Pb/3 when a = 0 and grows as a approaches πRi, where the
            // denominator reaches zero.
            value += 2 * Pb / (3 * (1 - this.ViewModel.a / (System.Math.PI * Ri)));
            value *= this.PrimaryStresses.ReferenceStressFactor();
            this.Results.AddResult(stressLabel, value);
        }

        private double PhiS(double Ri)
        {
            double phi_S = 0.0;
            phi_S = this.ViewModel.a / (Ri + ViewModel.Flaw.B / 2);
            this.Results.AddResult("Lr ɸs", phi_S);
            return phi_S;
        }

        private double LambdaS(double Ri)
        {
            double lambda_S = 0.0;
            lambda_S = ViewModel.a / System.Math.Sqrt(ViewModel.Flaw.B * (Ri + ViewModel.Flaw.B / 2));
            this.Results.AddResult("Lr ƛs", lambda_S);
            return lambda_S;
        }
    }
}
