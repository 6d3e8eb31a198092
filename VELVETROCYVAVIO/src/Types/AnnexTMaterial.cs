/*
 * Annex T material groups; FineGrainedSteels is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum AnnexTMaterial
    {
        FineGrainedSteels,
        AusteniticSteels,
        AluminiumAlloys,
        OtherMetallicAlloys,
    }
}
