/*
 * Misalignment cases with explicit values, grouped by geometry: flat plate 1 to 3, vessel 4 to 7,
 * cruciform 8 to 10, with NotSet at 0.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum MisalignmentType
    {
        NotSet = 0,
        FlatPlate_SameThickness = 1,
        FlatPlate_DifferentThickness = 2,
        FlatPlate_Angular = 3,
        Vessel_SeamWelds = 4,
        Vessel_GirthWelds = 5,
        Vessel_Angular = 6,
        Vessel_Ovality = 7,
        Cruciform_Toe = 8,
        Cruciform_Root = 9,
        Cruciform_Angular = 10
    }
}
