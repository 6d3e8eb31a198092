/*
 * SIF solution choices: mostly BS7910_M cases, plus API579 and extended round-bar entries.
 * Implicit values run from 0 to 38, with Unknown pinned at 999, so inserting a member shifts every
 * later value.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum SIFSolution
    {
        BS7910_M_3_1,
        BS7910_M_4_1,
        BS7910_M_4_3,
        BS7910_M_4_5,
        BS7910_M_3_2,
        BS7910_M_5_1,
        BS7910_M_5_2,
        BS7910_M_5_3,
        BS7910_M_6,
        BS7910_M_7_2_1,
        BS7910_M_7_2_2,
        BS7910_M_7_2_3,
        BS7910_M_7_2_4,
        BS7910_M_7_2_5,
        BS7910_M_7_3_1,
        BS7910_M_7_3_2,
        BS7910_M_7_3_3,
        BS7910_M_7_3_4,
        BS7910_M_7_3_5,
        BS7910_M_8,
        BS7910_M_10_2,
        BS7910_M_10_5,
        BS7910_M_10_1,
        BS7910_M_10_4_1,
        BS7910_M_11_1,
        BS7910_M_11_2,
        BS7910_M_10_3,
        BS7910_Test,
        UserDefined,
        /// <summary>
        /// M_3_6 down to M_3_3 follow UserDefined in reverse order, with values 29 to 32.
        /// </summary>
        BS7910_M_3_6,
        BS7910_M_3_5,
        BS7910_M_3_4,
        BS7910_M_3_3,
        API579_C_5_1_1_C156,
        API579_C_5_1_1_C158,
        BS7910_M_10_3_a,
        BS7910_M_10_3_b,
        RajuNewmanRoundBarFractureMechanics17FEAExtended_32489,
        RajuNewmanRoundBarFractureMechanics17FEAExtended_32489_1,
        Unknown = 999
    }
}
