/*
 * Paris data reliability, MeanPlus2 or Mean; NotSet is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ParisReliability
    {
        NotSet,
        MeanPlus2,
        Mean
    }
}
