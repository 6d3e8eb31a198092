/*
 * Flaw location choices; max is 0, the default value, and other closes the list.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum FlawLocation
    {
        max,
        surface,
        deepest,
        inside,
        outside,
        other
    }
}
