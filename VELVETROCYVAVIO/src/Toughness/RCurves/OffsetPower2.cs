/*
 * Evaluates an offset power-law R-curve, u*(x+v)^w, at one tearing value or at evenly spaced
 * tearing values written into caller-supplied arrays; CheckValues reports no errors for this form.
 */
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Toughness.RCurves
{
    public class OffsetPower2 : IRCurve
    {
        private readonly RCurve _rcurve;
        private readonly ToughnessProperties _tprops;

        public OffsetPower2(ToughnessProperties toughnessProperties)
        {
            _tprops = toughnessProperties;
            _rcurve = _tprops.RCurveParameters;
        }

        public double calculate(double x)
        {
            // With u 2, v 1, w 0.5 and x 3 this gives 2*sqrt(4) = 4; a negative x+v with a
            // fractional w makes Math.Pow return NaN.
            return _rcurve.u * System.Math.Pow(x + _rcurve.v, _rcurve.w);
        }

        public void calculate(double[] x, double[] y)
        {
            var dA = (_tprops.MaxTearing - _tprops.MinTearing) / (_tprops.NumberCalculations - 1);
            for (int i = 0; i < _tprops.NumberCalculations; i++)
            {
                x[i] = _tprops.MinTearing + i * dA;
                y[i] = calculate(x[i]);
            }
        }

        public ErrorList CheckValues()
        {
            return new ErrorList();
        }

    }
}
