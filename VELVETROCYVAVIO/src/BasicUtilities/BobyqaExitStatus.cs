/*
 * Outcome codes for a BOBYQA run. Normal is 3, not 0, because three input-check failures come
 * before it.
 */
namespace VELVETRO.CYVAVIO.BasicUtilities
{
    public enum BobyqaExitStatus
    {
        TooFewVariables,
        VariableBoundsArrayTooShort,
        InvalidBoundsSpecification,
        Normal,
        InvalidInterpolationConditionNumber,
        BoundsRangeTooSmall,
        DenominatorCancellation,
        TrustRegionStepReductionFailure,
        MaximumIterationsReached
    }
}
