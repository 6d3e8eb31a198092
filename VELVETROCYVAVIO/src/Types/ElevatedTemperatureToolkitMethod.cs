/*
 * Elevated-temperature toolkit method, API579AnnexF or DNVOSF101; the first is the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ElevatedTemperatureToolkitMethod
    {
        API579AnnexF,
        DNVOSF101
    }
}
