/*
 * Material choices for ASME fatigue data, from single stainless grades to broad alloy families.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ASMEFatigueMaterial
    {
        Stainless304,
        Stainless316,
        Stainless304L,
        Stainless316L,
        CarbonAndLowAlloySteels,
        Austenitic,
        Ferritic,
        Nickel
    }
}
