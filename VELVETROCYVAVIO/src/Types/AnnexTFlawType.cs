/*
 * Annex T flaw position: sub-surface, back surface or accessible surface.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexTFlawType
    {
        SubSurface,
        BackSurface,
        AccessibleSurface
    }
}
