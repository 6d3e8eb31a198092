/*
 * Broad geometry family for misalignment; FlatPlates is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum MisalignmentGeometryType
    {
        FlatPlates,
        Vessels,
        Cruciform,
        UserDefined
    }
}
