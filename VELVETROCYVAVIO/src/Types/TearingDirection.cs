/*
 * Direction for growing a flaw, as passed to IVMFlaw.GrowFlaw; NotSet is 0.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum TearingDirection
    {
        NotSet,
        LengthOnly,
        DepthOnly,
        LengthAndDepth
    }
}
