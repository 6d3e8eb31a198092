/*
 * Holds two series of doubles, a and c, with labels that default to "a" and "c", plus flags from
 * the constructor saying which series are in use; both lists start empty either way.
 */
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.Types.PlotData
{
    public class BackwardsFatiguePlotData
    {
        public List<double> a { get; set; }
        public List<double> c { get; set; }
        public string aLabel { get; set; }
        public string cLabel { get; set; }
        public bool useA { get; set; }
        public bool useC { get; set; }

        public BackwardsFatiguePlotData(bool useA, bool useC)
        {
            this.useA = useA;
            this.useC = useC;
            a = new List<double>();
            c = new List<double>();
            aLabel = "a";
            cLabel = "c";
        }
    }
}
