/*
 * String keys for inspection technique names and for flaw positions relative to a surface. Each
 * constant's value equals its own name, so stored or selected text can be matched against these
 * constants.
 */
namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class AnnexTConst
    {
        public const string ConventionalUT = "ConventionalUT";
        public const string FocusedPhasedArray = "FocusedPhasedArray";
        public const string ZonalAUT = "ZonalAUT";
        public const string RT = "RT";
        public const string TOFD = "TOFD";
        public const string MPIMachined = "MPIMachined";
        public const string MPIAsWeldedLocalDressing = "MPIAsWeldedLocalDressing";
        public const string MPIAsWeldedPoorProfile = "MPIAsWeldedPoorProfile";
        public const string PTCasting = "PTCasting";
        public const string PTMachined = "PTMachined";
        public const string PTAsWelded = "PTAsWelded";
        public const string ET = "ET";
        public const string ACFM = "ACFM";
        /// <summary>
        /// The last three keys describe where a flaw lies relative to the surface, not a technique.
        /// </summary>
        public const string SubSurface = "SubSurface";
        public const string BackSurface = "BackSurface";
        public const string AccessibleSurface = "AccessibleSurface";


    }
}
