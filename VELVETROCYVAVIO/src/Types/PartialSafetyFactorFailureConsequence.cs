/*
 * Failure-consequence class for partial safety factors, from Moderate at 0 to ExtremelySevere at
 * 3.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum PartialSafetyFactorFailureConsequence
    {
        Moderate,
        Severe,
        VerySevere,
        ExtremelySevere
    }
}
