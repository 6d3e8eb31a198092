/*
 * Holds safe and unsafe X/Y point arrays with axis labels, plus an FADPlotData that the
 * constructor creates, so Fad starts non-null.
 */
namespace VELVETRO.CYVAVIO.Types.PlotData
{
    public class SensitiveCriticalPlotData
    {
        public double[] SafeX { get; set; }
        public double[] SafeY { get; set; }
        public double[] UnsafeX { get; set; }
        public double[] UnsafeY { get; set; }
        public FADPlotData Fad { get; set; }

        public string XLabel { get; set; }
        public string YLabel { get; set; }

        public SensitiveCriticalPlotData()
        {
            Fad = new FADPlotData();
        }
    }
}
