/*
 * Method for building an idealised stress-strain curve: BS7910_7135 or CSA_Z633.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum IdealisedStressStrainMethod
    {
        BS7910_7135,
        CSA_Z633
    }
}
