/*
 * Long-surface-flaw variant of LLSurface whose depth ratio is plain a/B, with no width or length
 * correction. Its global and local solution hooks only write a debug log entry.
 */
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    public class LLLongSurface : LLSurface
    {
        private static readonly ILog log = LogManager.GetLogger(nameof(LLLongSurface));

        public LLLongSurface(VELVETRO.CYVAVIO.ViewModel.Geometry.IVMFlaw _vmSurface, MaterialProperties baseMaterial, MaterialProperties weldMaterial, VELVETRO.CYVAVIO.Calculations.Stresses.IPrimaryStress ps)
            : base(_vmSurface, baseMaterial, weldMaterial, ps)
        {
        }

        public LLLongSurface(MaterialProperties baseMaterial, MaterialProperties weldMaterial)
            : base(baseMaterial, weldMaterial)
        {
        }

        protected override double alphaprime2()
        {
            // For example, a = 5 and B = 20 give 0.25. The corner variant applies an extra factor
            // to this same ratio.
            return this.ViewModel.a / this.Flaw.B;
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
