/*
 * Annex Q material class; Ferritic is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexQMaterial
    {
        Ferritic,
        Austenitic
    }
}
