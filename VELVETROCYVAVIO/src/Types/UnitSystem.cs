/*
 * Unit system; SI is 0, so an unassigned value reads as SI, not NotSet.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum UnitSystem
    {
        SI,
        US,
        NotSet
    }
}
