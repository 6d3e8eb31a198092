/*
 * Component geometry choices, from FlatPlate at 0 to CruciformJoints at 9.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum GeometryType
    {
        FlatPlate,
        CurvedShellAxial,
        PipesCylindersAxial,
        CurvedShellCircumferential,
        PipesCylindersCircumferential,
        Sphere,
        Nozzle,
        Bar,
        Bolt,
        CruciformJoints
    }
}
