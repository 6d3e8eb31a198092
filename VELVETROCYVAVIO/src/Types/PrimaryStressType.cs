/*
 * Primary stress form; the values are explicit, so undefined stays 0 even though it is listed
 * last.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum PrimaryStressType
    {
        polynomial = 2,
        linear = 1,
        undefined = 0
    }
}
