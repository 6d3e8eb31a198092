/*
 * Flaw orientation, parallel or transverse; undefined is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum FlawOrientation
    {
        undefined,
        parallel,
        transverse
    }
}
