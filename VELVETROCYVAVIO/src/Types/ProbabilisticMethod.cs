/*
 * Probabilistic solver choice; MonteCarlo is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ProbabilisticMethod
    {
        MonteCarlo,
        LatinHypercubeSampling,
        FORM,
        LinearTesting
    }
}
