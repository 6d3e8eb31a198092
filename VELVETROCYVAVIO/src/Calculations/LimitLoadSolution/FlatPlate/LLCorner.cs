/*
 * Corner-flaw variant of LLSurface that supplies its own depth ratio: a/B scaled by a factor
 * chosen by whether the plate width W exceeds c + 2B. Its global and local solution hooks only
 * write a debug log entry.
 */
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    public class LLCorner : LLSurface
    {
        private static readonly ILog log = LogManager.GetLogger(nameof(LLCorner));

        
        public LLCorner(IVMFlaw _vmSurface, MaterialProperties baseMaterial, MaterialProperties weldMaterial, VELVETRO.CYVAVIO.Calculations.Stresses.IPrimaryStress ps)
            : base(_vmSurface, baseMaterial, weldMaterial, ps)
        {
        }


        public LLCorner(MaterialProperties baseMaterial, MaterialProperties weldMaterial) : base(baseMaterial, weldMaterial)
        {
        }

        protected override double alphaprime2()
        {
            var alpha_prime_2 = this.ViewModel.a / this.Flaw.B;
            // Example: with a = 10, B = 20, c = 30 and W = 100, W exceeds 70, giving 0.5 / (1 +
            // 40/30) ≈ 0.214. With W = 60 the else branch gives 0.5 × 30/60 = 0.25.
            if (this.Flaw.W > (this.Flaw.c + 2 * this.Flaw.B))
            {
                return alpha_prime_2 / (1 + 2 * this.Flaw.B / this.Flaw.c);
            }
            else
            {
                return alpha_prime_2 * (this.Flaw.c / this.Flaw.W);
            }
        }

        protected override void GlobalSolution(double alpha, double beta, double lambda) // Not needed anymore, BS7910 handles by K calcs
        {
            log.Debug("Solution not implemented");
        }

        protected override void LocalSolution(double alpha, double psi, double lambda) // Not needed anymore, BS7910 handles by K calcs
        {
            log.Debug("Solution not implemented");
        }
    }
}
