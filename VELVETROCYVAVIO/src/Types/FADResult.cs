/*
 * Where an assessed point lies against the FAD line; Unknown is the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum FADResult
    {
        Unknown,
        BelowLine,
        OnLine,
        AboveLine
    }
}
