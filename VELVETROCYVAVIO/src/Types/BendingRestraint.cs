/*
 * Bending restraint, normal or negligible; normal is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum BendingRestraint
    {
        normal,
        negligible
    }
}
