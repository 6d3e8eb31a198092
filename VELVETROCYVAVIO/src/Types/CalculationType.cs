/*
 * Bit-flag calculation kinds; for example, Fracture | Fatigue gives 3, and NotSet, 0, means none.
 */
using System;
namespace VELVETRO.CYVAVIO.Types
{
    [Flags]
    public enum CalculationType
    {
        NotSet = 0x0000,
        Fracture = 0x0001,
        Fatigue = 0x0002,
        FatigueBackwards = 0x0004,
        MultiAxialFracture = 0x0008
    }
}
