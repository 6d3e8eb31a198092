/*
 * Builds an R-curve from user-entered tearing and toughness points by linear interpolation. The
 * constructor sorts the point list by tearing, which both interpolation and CheckValues rely on.
 * The array overload runs CheckValues first, so that sampled tearing values only come from inside
 * the entered points, and writes zeros when the range is not covered.
 */
using System;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Toughness.RCurves
{
    public class UserDefinedRCurve : IRCurve
    {
        private readonly RCurve _rcurve;
        private readonly ToughnessProperties _tprops;

        public UserDefinedRCurve(ToughnessProperties toughnessProperties)
        {
            _tprops = toughnessProperties;
            // Sorts the list owned by the toughness properties in place, so anything else holding
            // that list sees the new order.
            _tprops.UserDefinedTearingToughness.Sort((a, b) => a.Tearing.CompareTo(b.Tearing));
            _rcurve = _tprops.RCurveParameters;
        }

        public double calculate(double x)
        {
            return LinearInterpolation.Interpolate(_tprops.UserDefinedTearingToughness, x);
        }

        public void calculate(double[] x, double[] y)
        {
            // Any error means the requested tearing range reaches outside the entered points; the
            // first NumberCalculations slots are then set to 0 instead of being left unset.
            if (this.CheckValues().Count > 0)
            {
                for (int i = 0; i < _tprops.NumberCalculations; i++)
                {
                    x[i] = 0;
                    y[i] = 0;
                }
            }
            else
            {
                var dA = (_tprops.MaxTearing - _tprops.MinTearing) / (_tprops.NumberCalculations - 1);
                for (int i = 0; i < _tprops.NumberCalculations; i++)
                {
                    x[i] = _tprops.MinTearing + i * dA;
                    y[i] = calculate(x[i]);
                }
            }
        }

        public ErrorList CheckValues()
        {
            var errors = new ErrorList();
            // Expects at least one point, since an empty list makes the index throw; the first and
            // last points are the extremes only because of the constructor's sort.
            if (_tprops.MinTearing < _tprops.UserDefinedTearingToughness[0].Tearing)
            {
                errors.Add(new ErrorMessage("User defined R Curve","Minimum entered user defined tearing > min tearing range",0,ErrorLevel.Error));
            }
            if (_tprops.MaxTearing > _tprops.UserDefinedTearingToughness[_tprops.UserDefinedTearingToughness.Count - 1].Tearing)
            {
                errors.Add(new ErrorMessage("User defined R Curve", "Maximum entered user defined tearing < max tearing range", 0, ErrorLevel.Error));
            }
            return errors;
        }
    }
}
