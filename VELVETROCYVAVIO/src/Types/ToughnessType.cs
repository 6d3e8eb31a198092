/*
 * Toughness parameter kind: K, J or CTOD; K is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ToughnessType
    {
        K,
        J,
        CTOD
    }

}
