/*
 * Assessment option level; the M variants come after, so Option1M is 2.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum CalculationLevel
    {
        Option1,
        Option2,
        Option1M,
        Option2M
    }
}
