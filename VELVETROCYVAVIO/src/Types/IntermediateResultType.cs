/*
 * Internal kinds of intermediate fracture or fatigue result; the enum has no modifier, so it is
 * not visible outside the assembly.
 */
namespace VELVETRO.CYVAVIO.Types
{
    enum IntermediateResultType
    {
        FractureResult,
        FractureSIF,
        FractureRef,
        FatigueResult,
        FatigueSIF
    }

}
