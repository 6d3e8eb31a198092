/*
 * Quantity kinds with explicit values 0 to 11; UnitLabelStrings.GetUnits maps each to a label, and
 * NotSet to an empty one.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum UnitType
    {
        NotSet          =   0,
        Length          =   1,
        Stress          =   2,
        KToughness1     =   3,
        KToughness2     =   4,
        JToughness      =   5,
        Degrees         =   6,
        Temperature     =   7,
        Hardness        =   8,
        Charpy          =   9,
        Force           =   10,
        ElectricalEnergy=   11
    }
}
