/*
 * Carries one X series against two Y series, with their axis labels and a free-form Parameter
 * string.
 */
namespace VELVETRO.CYVAVIO.Types.PlotData
{
    public class ProbabilisticPlotData
    {
        public double[] X { get; set; }
        public double[] Y1 { get; set; }
        public double[] Y2 { get; set; }

        public string XLabel { get; set; }
        public string Y1Label { get; set; }
        public string Y2Label { get; set; }

        public string Parameter { get; set; }

    }
}
