/*
 * Material continuity codes CC, DD, CD and DC, valued 0 to 3.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum MaterialContinuity
    {
        CC,
        DD,
        CD,
        DC
    }
}
