/*
 * Surface at which an Annex Q calculation is made.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexQCalculationPosition
    {
        LastWeldedSurface,
        OppositeSurface
    }    
}
