/*
 * Annex Q orientation; Longitudinal is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexQOrientation
    {
        Longitudinal,
        Transverse
    }
}
