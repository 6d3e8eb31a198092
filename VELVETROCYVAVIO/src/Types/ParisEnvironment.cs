/*
 * Environment for Paris data: air, marine or high temperature; NotSet is 0.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum ParisEnvironment
    {
        NotSet,
        Air,
        Marine,
        HighTemperature
    }
}
