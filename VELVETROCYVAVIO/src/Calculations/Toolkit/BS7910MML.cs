/*
 * Runs a BS7910MML material evaluation in one of two modes and estimates a KJC value per specimen.
 * Calculate picks the single- or multiple-temperature class from the material's SingleTemperature
 * flag, logs the returned text at debug level, and returns it; the multiple-temperature mode also
 * logs a summary passed back through a ref string. CalculateKJC does not depend on Calculate and
 * only reads the data object.
 */
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class BS7910MML
    {
        private readonly ILog _logger = LogManager.GetLogger("BS7910MML");

        public BS7910MML()
        {
        }

        public string Calculate(BS7910MMLToolkitData _tkdata)
        {
            string result = string.Empty;
            if(_tkdata.Material.SingleTemperature)
            {
                BS7710MML.BS7910MMLSingleTemperature singleTemperature = new BS7710MML.BS7910MMLSingleTemperature(_tkdata);
                result = singleTemperature.DataAtSingleTemperature();
            }
            else if (!_tkdata.Material.SingleTemperature)
            {
                BS7710MML.BS7910MMLMultipleTemperatures multipleTemperature = new BS7710MML.BS7910MMLMultipleTemperatures(_tkdata);
                var outputSummary = string.Empty;
                result = multipleTemperature.DataAtRangeOfTemperatures(ref outputSummary);
                _logger.Debug(outputSummary);
            }
            _logger.Debug(result);
            return result;
        }

        public double[] CalculateKJC(BS7910MMLToolkitData _tkdata)
        {
            // One slot per specimen, in Specimens order; an empty list gives an empty array.
            double[] Kjc = new double[_tkdata.Specimens.Count];
            int i = 0;
            foreach (var specimen in _tkdata.Specimens)
            {
                double yield = _tkdata.Material.Yield20;
                if (_tkdata.Material.SingleTemperature)
                {
                    // Adds a temperature term to Yield20. At 20 it is 100000/527 − 189 ≈ 0.75.
                    // This mode uses T0Guess for every specimen; the other mode uses each
                    // specimen's own Temperature.
                    yield += (System.Math.Pow(10, 5) / (491 + 1.8 * _tkdata.Material.T0Guess)) - 189;
                }
                else
                {
                    yield += (System.Math.Pow(10, 5) / (491 + 1.8 * specimen.Temperature)) - 189;
                }
                // The modulus always uses the specimen's own temperature, even in
                // single-temperature mode.
                double E = BS7710MML.BS7910MMLSingleTemperature.CorrectedYoungsModulus(specimen.Temperature);
                // KJC = sqrt(E·(Width − CrackDepth)·yield / (30(1 − ν²))) / sqrt(1000).
                Kjc[i++] = System.Math.Sqrt((E * (specimen.Width - specimen.CrackDepth) * yield) / (30 * (1 - System.Math.Pow(_tkdata.Material.PoissonRatio, 2)))) / System.Math.Sqrt(1000);
            }
            return Kjc;
        }
    }
}
