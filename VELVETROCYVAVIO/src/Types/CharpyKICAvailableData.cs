/*
 * Available-data choice for the Charpy KIC correlation: J6 is 0 and J9 is 1.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum CharpyKICAvailableData
    {
        J6,
        J9
    }
}
