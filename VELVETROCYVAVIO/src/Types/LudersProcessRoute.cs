/*
 * Process route input for Luders evaluation; NotSet is 0, the default value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum LudersProcessRoute
    {
        NotSet,
        AsRolled,
        Normalised,
        ControlledRolled,
        QuenchedAndTempered,
        AsQuenched
    }
}
