/*
 * Mk choice among 2D variants, 3D and user-defined; none is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum MkType
    {
        none,
        MK2DFullPenetrationNonLoadBearing,
        MK2DLoadBearingFilletWeld,
        MK3D,
        MKUserDefined
    }
}
