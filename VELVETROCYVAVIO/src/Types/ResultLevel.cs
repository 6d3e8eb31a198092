/*
 * Result level choice, from Normal at 0 through Fast at 4.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ResultLevel
    {
        Normal,
        Info,
        Testing,
        Debug,
        Fast
    }
}
