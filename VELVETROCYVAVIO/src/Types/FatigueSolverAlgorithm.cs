/*
 * Fatigue solver algorithm choice; BlocksAtOnce is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum FatigueSolverAlgorithm
    {
        BlocksAtOnce,
        BlockIndependent,
        ASMEBPV_32904
    }
}
