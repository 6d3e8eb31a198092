/*
 * Inputs a sensitivity or criticality study can vary: flaw and section sizes, stresses, strengths,
 * toughness and Blocks. IViewModel uses them as dictionary keys. NotSet is 0. The two
 * FlawHeight_a_Vs_FlawLength_c members differ only in their enter suffix and sit far apart, at
 * values 24 and 38.
 */
namespace VELVETRO.CYVAVIO.Types
{
    public enum SensitiveCriticalParameter
    {
        NotSet,
        FlawLength,
        FlawHeight,
        FlawDepth,
        FlawLigament,
        ParametricAngle,
        SectionThickness,
        SectionWidth,
        AttachmentLength,
        WeldLegLength,
        WeldThroat,
        SectionRadius,
        Pm,
        Pb,
        Pma,
        Pmp,
        Pmb,
        Pbl,
        Qm,
        Qb,
        Qtm,
        Qtb,
        AppropriateYieldAT,
        AppropriateYieldRT,
        FlawHeight_a_Vs_FlawLength_c_enter_a,
        FlawLength_c_Vs_SectionWidth_W,
        FlawLength_a_Vs_SectionWidth_W,
        FlawHeight_a_Vs_SectionThickness_B,
        SectionRadius_R_Vs_SectionThickness_B,
        Ktm,
        Ktb,
        PmPbRatioEnteringPm,
        PmPbRatioEnteringPb,
        YieldStrength,
        UTS,
        Yield_Vs_UTS_yield,
        Yield_Vs_UTS_uts,
        Toughness,
        FlawHeight_a_Vs_FlawLength_c_enter_c,
        Blocks
    }
}
