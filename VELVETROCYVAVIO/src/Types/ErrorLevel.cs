/*
 * Severity of a reported problem; Warning is 0, below Error at 1.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ErrorLevel
    {
        Warning,
        Error
    }
}
