/*
 * Plain containers that carry chart series and axis labels from calculations to plotting code,
 * with no computation of their own. FADPlotData holds curve and bound arrays plus lists of Lr and
 * Kr arrays. ProbabilisticFADPlotData extends it with per-entry result text, errors and codes.
 * FatiguePlotData collects block-based series for up to three quantities, a, c and p, and can hold
 * several FAD plots. ProbabilisticFatiguePlotData keeps POF and histogram series along with the
 * bucket settings.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.Types.PlotData
{
    public class FADPlotData
    {
        public double[] FADX { get; set; }
        public double[] FADY { get; set; }
        public double[] lowerFADX { get; set; }
        public double[] lowerFADY { get; set; }
        public double[] upperFADX { get; set; }
        public double[] upperFADY { get; set; }
        public List<double[]> Lr { get; set; }
        public List<double[]> Kr { get; set; }

        public string XLabel { get; set; }
        public string YLabel { get; set; }

        /// <summary>
        /// Only the Lr and Kr lists are created here; the six curve arrays and both labels stay
        /// null until a caller assigns them.
        /// </summary>
        public FADPlotData()
        {
            Lr = new List<double[]>();
            Kr = new List<double[]>();
        }
    }

    public class FatiguePlotData
    {
        public List<double[]> Blocks { get; set; }
        public List<double[]> a { get; set; }
        public List<double[]> ka { get; set; }
        public List<double[]> da { get; set; }
        public List<double[]> dadN { get; set; }
        public List<double[]> c { get; set; }
        public List<double[]> kc { get; set; }
        public List<double[]> dc { get; set; }
        public List<double[]> dcdN { get; set; }
        public List<double[]> p { get; set; }
        public List<double[]> kp { get; set; }
        public List<double[]> dp { get; set; }
        public List<double[]> dpdN { get; set; }
        public bool useA { get; set; }
        public bool useC { get; set; }
        public bool useP { get; set; }

        public string XLabel { get; set; }
        public string YLabel { get; set; }
        public string Y1Label { get; set; }
        public List<string> aLabel { get; set; }
        public List<string> cLabel { get; set; }
        public List<string> pLabel { get; set; }
        public List<string> daLabel { get; set; }
        public List<string> dcLabel { get; set; }
        public List<string> dpLabel { get; set; }

        public List<FADPlotData> Fad { get; set; }

        /// <summary>
        /// The use flags decide which series exist, because lists for a quantity whose flag is
        /// false stay null, so readers must check useA, useC or useP first. For example, new
        /// FatiguePlotData(true, false, true) creates the a and p lists but leaves c, kc, dc, dcdN,
        /// cLabel and dcLabel null. Blocks and Fad are created in every case.
        /// </summary>
        public FatiguePlotData(bool usesA, bool usesC, bool usesP)
        {
            this.useA = usesA;
            this.useC = usesC;
            this.useP = usesP;

            Blocks = new List<double[]>();
            Fad = new List<FADPlotData>();

            if (useA)
            {
                aLabel = new List<string>();
                daLabel = new List<string>();
                a = new List<double[]>();
                ka = new List<double[]>();
                da = new List<double[]>();
                dadN = new List<double[]>();
            }
            if (useC)
            {
                cLabel = new List<string>();
                dcLabel = new List<string>();
                c = new List<double[]>();
                kc = new List<double[]>();
                dc = new List<double[]>();
                dcdN = new List<double[]>();
            }
            if (useP)
            {
                pLabel = new List<string>();
                dpLabel = new List<string>();
                p = new List<double[]>();
                kp = new List<double[]>();
                dp = new List<double[]>();
                dpdN = new List<double[]>();
            }
        }
    }

    public class ProbabilisticFADPlotData : FADPlotData
    {
        public List<string> Result { get; set; }
        public List<string> Errors { get; set; }
        public List<int> ResultCode { get; set; }

        /// <summary>
        /// The three lists start empty, separate from the inherited Lr and Kr lists, which base()
        /// creates before this body runs.
        /// </summary>
        public ProbabilisticFADPlotData()
            : base()
        {
            this.Result = new List<string>();
            this.Errors = new List<string>();
            this.ResultCode = new List<int>();
        }
    }

    public class ProbabilisticFatiguePlotData
    {
        public List<double> HistogramBlocks { get; set; }
        public List<double> Frequency { get; set; }
        public List<double> POF { get; set; }
        public List<double> Blocks { get; set; }
        public double BucketSize { get; set; }
        public double LowerBound { get; set; }
        public double UpperBound { get; set; }
        public List<double> HistogramPOF { get; set; }

        /// <summary>
        /// All five lists start empty and BucketSize starts at zero; LowerBound and UpperBound keep
        /// the double default of zero.
        /// </summary>
        public ProbabilisticFatiguePlotData()
        {
            Frequency = new List<double>();
            POF = new List<double>();
            Blocks = new List<double>();
            HistogramBlocks = new List<double>();
            HistogramPOF = new List<double>();
            BucketSize = 0.0;
        }
    }
}
