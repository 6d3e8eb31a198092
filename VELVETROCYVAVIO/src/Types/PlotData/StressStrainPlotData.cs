/*
 * Holds stress and strain arrays with axis labels, and stores the scalar YoungsModulus, UTS and
 * Yield values next to them.
 */
namespace VELVETRO.CYVAVIO.Types.PlotData
{
    public class StressStrainPlotData
    {
        public double[] Stress { get; set; }
        public double[] Strain { get; set; }
        public double YoungsModulus { get; set; }
        public double UTS { get; set; }
        public double Yield { get; set; }

        public string XLabel { get; set; }
        public string YLabel { get; set; }

    }
}
