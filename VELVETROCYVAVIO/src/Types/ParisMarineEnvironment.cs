/*
 * Marine sub-case for Paris data: free corrosion or one of two cathodic protection levels.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ParisMarineEnvironment
    {
        NotSet,
        FreeCorrosion,
        CathodicProtection850,
        CathodicProtection1100
    }
}
