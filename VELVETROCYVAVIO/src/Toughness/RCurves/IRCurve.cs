/*
 * R-curve contract: calculate at one x or over paired x and y arrays, plus a value check.
 */
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Toughness.RCurves
{
    public interface IRCurve
    {
        double calculate(double x);
        void calculate(double[] x, double[] y);
        ErrorList CheckValues();
    }
}
