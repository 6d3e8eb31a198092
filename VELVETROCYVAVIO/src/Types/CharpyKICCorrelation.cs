/*
 * Charpy-to-KIC correlation choice; NotSet is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum CharpyKICCorrelation
    {
        NotSet,
        Lowershelf,
        LowershelfMasterCurve,
        Upperlimit,
        SubsizeCharpy,
        IncompleteCharpyTransitionCurve
    }
}
