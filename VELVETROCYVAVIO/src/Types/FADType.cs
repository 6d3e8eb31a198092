/*
 * FAD curve choices; FITNet_Option_1M sits last with value 8, apart from the other FITNet options.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum FADType
    {
        NoneSelected,
        BS7910_Option_2A,
        FITNet_Option_1,
        FITNet_Option_2M,
        R6_Option_1,
        Material_Specific,
        Ramberg_Osgood,
        User_Defined,
        FITNet_Option_1M
    }
}
