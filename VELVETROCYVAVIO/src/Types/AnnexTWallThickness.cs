/*
 * Annex T wall-thickness range: limited to 10 to 25 mm, or unlimited.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexTWallThickness
    {
        limited_10to25mm,
        unlimited
    }
}
