/*
 * Whether stress-strain data is engineering or true; engineering is the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum StressStrainType
    {
        EngineeringStressStrain,
        TrueStressStrain
    }
}
