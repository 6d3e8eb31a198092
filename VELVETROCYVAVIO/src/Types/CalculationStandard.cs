/*
 * Bit-flag standards, combinable with |; for example, BS7910_2008 | R6 gives 3, and NotSet is 0.
 */
using System;
namespace VELVETRO.CYVAVIO.Types
{
    [Flags]
    public enum CalculationStandard
    {
        NotSet      =   0x0000,
        BS7910_2008 =   0x0001,
        R6          =   0x0002,
        API579      =   0x0004,
        SINTAP      =   0x0008
    }
}
