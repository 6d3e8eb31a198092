/*
 * Holds an X array with Primary and Secondary Y arrays and two axis labels.
 */
namespace VELVETRO.CYVAVIO.Types.PlotData
{
    public class WeightFunctionPlotData
    {
        public double[] X { get; set; }
        public double[] Primary { get; set; }
        public double[] Secondary { get; set; }

        public string XLabel { get; set; }
        public string YLabel { get; set; }
    }
}
