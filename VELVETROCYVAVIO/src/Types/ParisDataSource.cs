/*
 * Source of Paris law constants; NotSet is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ParisDataSource
    {
        NotSet,
        BS7910Recommended,
        BS7910Simplified,
        UserDefined
    }
}
