/*
 * Material class for Paris data; NotSet is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ParisMaterialType
    {
        NotSet,
        Steel,
        NonFerrous,
        Aluminium,
        Austenitic
    }
}
