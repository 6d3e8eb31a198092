/*
 * Finds Young's modulus at a temperature from fixed 20-point tables for ferritic and austenitic
 * material and stores it in the data object's YoungsModulus. Calculate chooses the table from
 * isAustenitic and hands it to FitData. FitData returns the exact entry when the temperature is a
 * listed point, and otherwise evaluates a sixth-order polynomial fitted through the whole table.
 * For US units the temperature is converted from Fahrenheit to Celsius before the lookup, and the
 * result from MPa to ksi afterwards.
 */
using System;
using System.Linq;
using Common.Logging;
using MathNet.Numerics;
using MathNet.Numerics.Interpolation;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class BS7910Table3YoungsModulus
    {
        private readonly ILog _logger = LogManager.GetLogger("BS7910Table3YoungsModulus");
        private UnitConverter uc;
        /// <summary>
        /// Shared X axis for both modulus tables. It must stay ascending and aligned index for
        /// index with Ferritic and Austenitic, because FitData checks the range against the first
        /// and last entries and copies the matched index straight from Y.
        /// </summary>
        private double[] Temperatures = { -200,	-150,	-100,	-75, -50, 0, 25, 50, 100, 150, 200,	250, 300, 350, 400, 450,	500, 550, 600, 650 };
        private double[] Ferritic = {219000, 215000, 212000, 210000, 209000, 206000, 205000, 203000, 201000, 198000, 195000, 191000, 187000, 182000, 177000, 171000, 164000, 156000, 146000, 135000 };
        private double[] Austenitic = {208000, 205000, 203000, 201000, 200000, 197000, 195000, 193000, 190000, 187000, 183000, 179000, 176000, 172000, 169000, 165000, 160000, 156000, 151000, 146000 };

        public BS7910Table3YoungsModulus()
        {
            uc = new UnitConverter();
        }

        private void FitData(BS7910Table3ToolkitData _tkdata, double[] X, double[] Y)
        {
            var T = _tkdata.Temperature;

            // Cleared first, so a thrown range error leaves 0 instead of an earlier result.
            _tkdata.YoungsModulus = 0.0;

            if (_tkdata.UnitScheme == UnitSystem.US)
            {
                T = uc.Convert(T, "F -> C");
            }

            var modulus = 0.0;
            // Tested in Celsius after any conversion; there is no extrapolation past either end of
            // the table.
            if (T < X[0] || T > X.Last())
            {
                throw new ArgumentOutOfRangeException("Temperature", "Temperature cannot be extrapolated so should be between -200C and 650C");
            }
            if (X.Contains(T))
            {
                for (var i = 0; i < X.Length; i++)
                {
                    if (X[i] == T)
                    {
                        modulus = Y[i];
                        break;
                    }
                }
            }
            else
            {
                // The fit is recomputed on every call that misses a table point. Its R² is only
                // logged and does not change the result.
                var poly = Fit.Polynomial(X, Y, 6);
                var r2 = GoodnessOfFit.RSquared(X.Select(x => Polynomial.Evaluate(x, poly)), Y);
                _logger.DebugFormat("Fit to 6th order polynomianl R^2 = {0}", r2);
                modulus = Polynomial.Evaluate(T, poly);
            }
            if (_tkdata.UnitScheme == UnitSystem.US)
            {
                modulus = uc.Convert(modulus, "MPa -> ksi");
            }
            _tkdata.YoungsModulus = modulus;
        }

        public string Calculate(BS7910Table3ToolkitData _tkdata)
        {
            // result is never assigned, so an empty string is always returned; the value is
            // delivered through _tkdata.YoungsModulus.
            string result = string.Empty;
            if( _tkdata.isAustenitic)
            {
                FitData(_tkdata, Temperatures, Austenitic);
            }
            else
            {
                FitData(_tkdata, Temperatures, Ferritic);
            }

            _logger.Debug(result);
            return result;
        }
    }
}
