/*
 * Holds one row of result values as settable properties. Two constructors fill it, and only the
 * longer one also sets SensivityParameter and Theta.
 */
namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPResults
{
    public class GridViewRecord
    {
        public int ID { get; set; }
        public double a { get; set; }
        public double c { get; set; }
        public double p { get; set; }
        public double Lr { get;  set; }
        public double Kr { get; set; }
        public double da { get; set; }
        public double toughmat { get; set; }
        public Types.FADResult Result { get; set; }
        /// <summary>
        /// Stays 0, along with Theta, when the shorter constructor is used.
        /// </summary>
        public double SensivityParameter { get; set; }
        public double Theta { get; set; }

        /// <summary>
        /// Sets every property except SensivityParameter and Theta, which keep their default of 0.
        /// </summary>
        public GridViewRecord(int id, double a, double c, double p, double lr, double kr, double da, double toughmat, Types.FADResult result)
        {
            ID = id;
            this.a = a;
            this.c = c;
            this.p = p;
            Lr = lr;
            Kr = kr;
            this.da = da;
            this.toughmat = toughmat;
             this.Result = result;
           
        }

        /// <summary>
        /// The argument order differs from the shorter constructor: sensivityParameter, lr and kr
        /// come before a, c and p, and theta sits between p and da. Since all of these are doubles,
        /// a call that mixes the orders still compiles but assigns the wrong values.
        /// </summary>
        public GridViewRecord(int iD, double sensivityParameter, double lr, double kr, double a, double c, double p, double theta, double da,double toughmat, Types.FADResult result)
        {
            ID = iD;
            this.a = a;
            this.c = c;
            this.p = p;
            Lr = lr;
            Kr = kr;
            this.da = da;
            this.toughmat = toughmat;
            this.Result = result;
            this.SensivityParameter = sensivityParameter;
            Theta = theta; 
        }
    }
}
