/*
 * Reference-stress solution choices: BS7910_P cases, then UserDefined at 31 and three API579
 * entries. Implicit values run from 0 to 34, so inserting a member shifts every later value, while
 * Unknown is pinned at 999. BS7910_Test sits mid-list with value 22.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum RefStressSolution
    {
        BS7910_P_4_1,
        BS7910_P_4_2,
        BS7910_P_5_1,
        BS7910_P_5_2,
        BS7910_P_5_3,
        BS7910_P_5_4,
        BS7910_P_6_1,
        BS7910_P_6_2,
        BS7910_P_6_3,
        BS7910_P_8_1,
        BS7910_P_8_2,
        BS7910_P_8_3,
        BS7910_P_8_4,
        BS7910_P_8_5,
        BS7910_P_9_1,
        BS7910_P_9_2,
        BS7910_P_9_3,
        BS7910_P_9_4,
        BS7910_P_9_5,
        BS7910_P_11,
        BS7910_P_12_1,
        BS7910_P_12_2,
        BS7910_Test,
        BS7910_P_13_2_2_1,
        BS7910_P_13_2_2_2,
        BS7910_P_13_2_3_1,
        BS7910_P_13_2_3_2,
        BS7910_P_13_5_3_a,
        BS7910_P_13_5_3_b,
        BS7910_P_13_5_4_a,
        BS7910_P_13_5_4_b,
        UserDefined,
        API579_D_5_1_1_D8,
        API579_D_5_1_1_D9_10,
        API579_D_5_1_1_D11,
        Unknown = 999
    }
}
