/*
 * Holds paired Tearing and Toughness arrays with axis labels for an R-curve chart.
 */
namespace VELVETRO.CYVAVIO.Types.PlotData
{
    public class RCurvePlotData
    {
        public double[] Tearing { get; set; }
        public double[] Toughness { get; set; }

        public string XLabel { get; set; }
        public string YLabel { get; set; }

    }
}
