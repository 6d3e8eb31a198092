// Stand-in for the NationalInstruments Measurement Studio scatter graph (can't be had here): a
// control that keeps its plots' points and draws them against their axes' ranges.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.UI
{
    /// <summary>
    /// Keeps each plot's points and draws them in one box, scaled together to the lowest and
    /// highest x and y of all plots, repainting when a plot added through Plots gets new data.
    /// Unlike Measurement Studio's graph, the axes here set no range and draw no divisions, grid or
    /// minor ticks, a plot's XAxis and YAxis are not used for scaling, and InteractionMode gives no
    /// zooming or panning with the mouse.
    /// </summary>
    public enum LineStyle { None, Solid, Dash, Dot }

    public enum PointStyle { None, Cross, SolidDiamond, SolidCircle }

    public enum ColorPrecedence { UserDefinedColor, ThemeColor }

    [Flags]
    public enum GraphInteractionModes
    {
        None = 0, ZoomX = 1, ZoomY = 2, ZoomAroundPoint = 4, PanX = 8, PanY = 16,
        DragCursor = 32, DragAnnotationCaption = 64, EditRange = 128
    }

    public class AxisDivisions
    {
        public bool GridVisible { get; set; }
    }

    public class Axis
    {
        public int AutoMinorDivisionFrequency { get; set; }
        public string Caption { get; set; }
        public AxisDivisions MajorDivisions { get; } = new AxisDivisions();
    }

    public class XAxis : Axis { }

    public class YAxis : Axis { }

    /// <summary>One set of x-y points; keeps at most HistoryCapacity of the last ones plotted.</summary>
    public class ScatterPlot
    {
        internal double[] X = new double[0];
        internal double[] Y = new double[0];
        internal event EventHandler DataChanged;

        public bool AntiAliased { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public ColorPrecedence LineColorPrecedence { get; set; }
        public LineStyle LineStyle { get; set; } = LineStyle.Solid;
        public float LineWidth { get; set; } = 1f;
        public Color PointColor { get; set; } = Color.Black;
        public PointStyle PointStyle { get; set; }
        public bool SmoothUpdates { get; set; }
        public XAxis XAxis { get; set; }
        public YAxis YAxis { get; set; }
        public int HistoryCapacity { get; set; } = 1000;

        public void ClearData()
        {
            X = new double[0];
            Y = new double[0];
            DataChanged?.Invoke(this, EventArgs.Empty);
        }

        public void PlotXY(double[] xData, double[] yData)
        {
            int n = Math.Min(xData.Length, yData.Length);
            int skip = Math.Max(0, n - HistoryCapacity);
            X = xData.Take(n).Skip(skip).ToArray();
            Y = yData.Take(n).Skip(skip).ToArray();
            DataChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class PlotCollection<T> : Collection<T>
    {
        internal event EventHandler Changed;

        public void AddRange(T[] items)
        {
            foreach (var i in items) Add(i);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(item, EventArgs.Empty);
        }
    }
}

namespace NationalInstruments.UI.WindowsForms
{
    public class ScatterGraph : Control, ISupportInitialize
    {
        private const int Margin_ = 40;

        public ScatterGraph()
        {
            DoubleBuffered = true;
            Plots.Changed += (s, e) => ((ScatterPlot)s).DataChanged += (s2, e2) => Invalidate();
        }

        public string Caption { get; set; }
        public GraphInteractionModes InteractionMode { get; set; }
        public Color PlotAreaColor { get; set; } = Color.White;
        public PlotCollection<ScatterPlot> Plots { get; } = new PlotCollection<ScatterPlot>();
        public PlotCollection<XAxis> XAxes { get; } = new PlotCollection<XAxis>();
        public PlotCollection<YAxis> YAxes { get; } = new PlotCollection<YAxis>();

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var area = new Rectangle(Margin_, Margin_ / 2, Math.Max(1, Width - Margin_ * 3 / 2), Math.Max(1, Height - Margin_ * 3 / 2));
            using (var back = new SolidBrush(PlotAreaColor)) g.FillRectangle(back, area);
            g.DrawRectangle(Pens.Black, area);
            if (!string.IsNullOrEmpty(Caption)) g.DrawString(Caption, Font, Brushes.Black, Margin_, 0);
            var xs = Plots.SelectMany(p => p.X).ToList();
            var ys = Plots.SelectMany(p => p.Y).ToList();
            if (xs.Count == 0) return;
            double x0 = xs.Min(), x1 = xs.Max(), y0 = ys.Min(), y1 = ys.Max();
            if (x1 == x0) x1 = x0 + 1;
            if (y1 == y0) y1 = y0 + 1;
            g.DrawString(x0.ToString("G4") + " .. " + x1.ToString("G4") + " " + XAxes.FirstOrDefault()?.Caption, Font, Brushes.Black, area.Left, area.Bottom + 2);
            g.DrawString(y0.ToString("G4") + " .. " + y1.ToString("G4") + " " + YAxes.FirstOrDefault()?.Caption, Font, Brushes.Black, area.Left, area.Top - Font.Height);
            foreach (var plot in Plots)
            {
                var pts = plot.X.Select((x, i) => new PointF(
                    (float)(area.Left + (x - x0) / (x1 - x0) * area.Width),
                    (float)(area.Bottom - (plot.Y[i] - y0) / (y1 - y0) * area.Height))).ToArray();
                if (plot.LineStyle != LineStyle.None && pts.Length > 1)
                    using (var pen = new Pen(plot.LineColor, plot.LineWidth)) g.DrawLines(pen, pts);
                if (plot.PointStyle != PointStyle.None)
                    using (var pen = new Pen(plot.PointColor))
                        foreach (var p in pts) g.DrawRectangle(pen, p.X - 2, p.Y - 2, 4, 4);
            }
        }
    }
}
