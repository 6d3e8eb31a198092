/*
 * Annex T inspection method choices, with surface-condition variants for MPI and PT.
 * TableDescriptor sits last with value 13.
 */
namespace VELVETRO.CYVAVIO.Types
{
    //ANNEX T NDT methods
    public enum AnnexTNDTMethod
    {
        ConventionalUT,
        FocussedPhasedArray,
        ZonalAUT,
        TOFD,
        RT,
        MPI_Machined,
        MPI_AsWelded_LocalDressing,
        MPI_AsWelded_PoorProfile,
        PT_Casting,
        PT_Machined,
        PT_AsWelded,
        ET,
        ACFM,
        TableDescriptor
        
    }
}
