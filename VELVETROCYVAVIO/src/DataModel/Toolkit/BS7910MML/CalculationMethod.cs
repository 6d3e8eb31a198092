/*
 * Method and T0ToPlot choices. FITNET shares the value 2 with BS7910_AnnexL, so the two compare
 * equal.
 */
namespace VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML
{
    public enum CalculationMethod
    {
        ASTME1921_10 = 1,
        FITNET = CalculationMethod.BS7910_AnnexL,
        BS7910_AnnexL = 2
    }

    public enum T0ToPlot
    {
        T1,
        T2,
        T3
    }
}
