/*
 * Plasticity factor form, V or rho; NotSet is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum PlasticityFactorType
    {
        NotSet,
        V,
        rho
    }
}
