/*
 * Bit flags for report contents, combined with |. kAllReportOptions, 0x3FFF, is the union of all
 * 14 single flags from 0x0001 to 0x2000, so a new flag at 0x4000 would fall outside it.
 */
using System;
namespace VELVETRO.CYVAVIO.Types
{
    [Flags]
    public enum ReportOption
    {
        None                   =   0x0000,
        StressStrainPoints     =   0x0001,
        UserDefinedFAD         =   0x0002,
        UserDefinedMkTable     =   0x0004,
        CyclicStressSpectra    =   0x0008,
        ParisLawPoints         =   0x0010,
        FADPlot                =   0x0020,
        CrackGrowthPlot        =   0x0040,
        FatigueKIPlot          =   0x0080,
        CrackGrowthVsKPlot     =   0x0100,
        RCurvePlot             =   0x0200,
        StressStrainCurvePlot  =   0x0400,
        IncludeOmmision        =   0x0800,
        WeightFunction         =   0x1000,
        ProbabilisticDistributionPlots  =   0x2000,
        kAllReportOptions      =   0x3FFF
    }
}
