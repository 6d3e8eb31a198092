using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    public class LLEdge : BaseLimitLoadSolution
    {
        public LLEdge(VELVETRO.CYVAVIO.ViewModel.Geometry.IVMFlaw _vm, MaterialProperties baseMaterial, MaterialProperties weldMaterial, VELVETRO.CYVAVIO.Calculations.Stresses.IPrimaryStress ps)
            : base(baseMaterial, weldMaterial)
        {
            this.ViewModel = _vm;
            this.Flaw = _vm.Flaw;
            this.PrimaryStresses = ps;
        }

        public LLEdge(MaterialProperties baseMaterial, MaterialProperties weldMaterial)
            : base(baseMaterial, weldMaterial)
        {
        }

        /// <summary>
        /// Pm from primary stresses model.
        /// P_b from primary stresses model.
        /// Adds the reference stress for Lr(Pm, P_b) to the results.
        /// </summary>
        internal override void CalculateResults()
        {
            this.BS7910_P_5_2(false);
            if (this.PrimaryStresses.ConsiderProofRelaxation)
            {
                this.BS7910_P_5_2(true);
            }
        }

        /// <summary>
        /// BS 7910 P.5.2 reference stress for an edge flaw. It runs once for normal loading and
        /// again for proof test when proof relaxation is considered.
        /// </summary>
        private void BS7910_P_5_2(bool proofTest)
        {
            var alphaDash = alpha();
            var Pm = this.PrimaryStresses.Pm(proofTest);
            var Pb = this.PrimaryStresses.Pb(proofTest);
            var stressLabel = proofTest ? "Lr σref Proof" : "Lr σref";
            this.Results.AddResult("Lr α\"", alphaDash);
            // With Pb = 0 this gives 3Pm(1 − α)/(3(1 − α)²) = Pm/(1 − α); e.g. Pm = 100, α = 0.2 gives 125
            // before the reference stress factor.
            var result = Pb + System.Math.Sqrt(System.Math.Pow(Pb, 2) + 9 * System.Math.Pow(Pm * (1 - alphaDash), 2));
            // α = a/W of 1 divides by zero.
            result /= 3 * System.Math.Pow(1 - alphaDash, 2);
            result *= this.PrimaryStresses.ReferenceStressFactor();
            this.Results.AddResult(stressLabel, result);
        }

        private double alpha()
        {
            return this.ViewModel.a / this.Flaw.W;
        }
    }
}
