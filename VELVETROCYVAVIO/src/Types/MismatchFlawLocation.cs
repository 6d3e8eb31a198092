/*
 * Flaw position for mismatch: weld centre line, weld-parent interface, or NotUsed.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum MismatchFlawLocation
    {
        WeldCentreLine,
        InterfaceBetweenWeldMaterialAndParentMaterial,
        NotUsed
    }
}
