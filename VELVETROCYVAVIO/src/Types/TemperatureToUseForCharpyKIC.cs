/*
 * Temperature choice for the Charpy KIC correlation; T0 is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum TemperatureToUseForCharpyKIC
    {
        T0,
        T27,
        T40,
        T27CvUS
    }
}
