/*
 * Partial safety factor source, BS7910 or user-defined; BS7910 is the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum PartialSafetyFactorSource
    {
        BS7910,
        UserDefined
    }
}
