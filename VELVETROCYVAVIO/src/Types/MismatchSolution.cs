/*
 * Mismatch solution choice; NotUsed sits last with value 4, so it is not the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum MismatchSolution
    {
        PlaneStress,
        PlaneStrain,
        P68a,
        P68bc,
        NotUsed
    }
}
