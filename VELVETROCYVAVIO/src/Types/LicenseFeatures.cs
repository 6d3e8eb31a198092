/*
 * Bit-flag licence features, combined with |. ForTesting is 0x10000, which leaves 0x0100 to 0x8000
 * unassigned. NotSet, 0, means no flags are set.
 */
using System;
namespace VELVETRO.CYVAVIO.Types
{
    [Flags]
    public enum LicenseFeatures
    {
        NotSet                  =   0x0000,
        VELVETRO_Specific            =   0x0001,
        NeuberToolkit           =   0x0002,
        CommandFileRunner       =   0x0004,
        ProbabilisticSolver     =   0x0008,
        OpenProbabilistic       =   0x0010,
        Spaceship               =   0x0020,
        BS7910                  =   0x0040,
        VELVETROWebService      =   0x0080,
        ForTesting              =   0x10000
    }
}
