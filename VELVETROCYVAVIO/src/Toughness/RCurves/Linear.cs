/*
 * Evaluates a straight-line R-curve, u*(x+v), from the parameters on the toughness properties,
 * either at one tearing value or at evenly spaced tearing values written into caller-supplied
 * arrays.
 */
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Toughness.RCurves
{
    public class Linear : IRCurve
    {
        private readonly RCurve _rcurve;
        private readonly ToughnessProperties _tprops;

        public Linear(ToughnessProperties toughnessProperties)
        {
            _tprops = toughnessProperties;
            _rcurve = _tprops.RCurveParameters;
        }

        public double calculate(double x)
        {
            // With u 2, v 1 and x 3 this gives 2*(3+1) = 8.
            return _rcurve.u * (x + _rcurve.v);
        }

        public void calculate(double[] x, double[] y)
        {
            // Needs at least two points so the divisor is not zero; e.g. MinTearing 0, MaxTearing
            // 2 and 5 points give a step of 0.5.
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
