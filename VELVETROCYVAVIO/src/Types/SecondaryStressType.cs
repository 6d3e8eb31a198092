/*
 * Secondary stress input kind; undefined is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum SecondaryStressType
    {
        undefined,
        Known,
        As_Welded,
        PWHT,
        AnnexQWeightFunction,
        CW4WeightFunction
    }
}
