/*
 * Checks inputs and derives material strength values, reading from and writing back to one
 * HardnessYieldUTSData object. Calculate first runs CheckParameters and does nothing if any error
 * is found. On the temperature route it moves yield strength by an additive shift and tensile
 * strength by a multiplicative factor between room temperature and the given temperature. On the
 * hardness route it estimates yield or tensile strength from Hv10 with one of four linear fits.
 * For the US unit scheme, inputs are converted to °C and MPa before any formula and results are
 * converted back to ksi, so all coefficients apply to metric values.
 */
using System;
using System.Text;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class HardnessYieldUTS
    {
        /// <summary>
        /// Shared input and output: every calculation writes its result into this same object, so
        /// callers read results from it after Calculate.
        /// </summary>
        private readonly HardnessYieldUTSData _tkData;

        public HardnessYieldUTS(HardnessYieldUTSData tkData)
        {
            _tkData = tkData;
        }

        /// <summary>
        /// Each validator returns at most one message, so the list holds zero to two errors;
        /// Calculate treats any entry as a reason to skip the calculation.
        /// </summary>
        public ErrorList CheckParameters()
        {
            ErrorList el = new ErrorList();
            string errString;
            if ((errString = ValidateTemperature()) != null)
            {
                el.Add(new ErrorMessage("Temperature", errString, 1, ErrorLevel.Error));
            }
            if ((errString = ValidateHardness()) != null)
            {
                el.Add(new ErrorMessage("Hv10", errString, 1, ErrorLevel.Error));
            }
            return el;
        }

        /// <summary>
        /// Applies only on the temperature route, where the accepted range is -196 °C &lt; T &lt;=
        /// 23 °C. US input is checked after conversion, so the message shows degrees Celsius: 80 °F
        /// becomes about 26.7 °C and is rejected.
        /// </summary>
        private string ValidateTemperature()
        {
            double tempPassed;
            UnitConverter uc = new UnitConverter();

            if (_tkData.UnitScheme == UnitSystem.US)
            {
                tempPassed = uc.Convert(_tkData.Temperature, "F", "C");
            }
            else
            {
                tempPassed = _tkData.Temperature;
            }



            if (_tkData.TemperatureInput && tempPassed > 23.0)
            {
                return string.Format("Temperature ({0}) <= 23°C", tempPassed);
            }
            else if (_tkData.TemperatureInput && tempPassed <= -196)
            {
                return string.Format("Temperature ({0}) > -196°C", tempPassed);
            }

            return null;
        }
        /// <summary>
        /// Returns no error on the temperature route, where Hv10 is not used. Otherwise the open
        /// range depends on the case: 160 to 495 for parent metal yield, 100 to 400 for parent
        /// metal tensile, and 170 to 330 whenever ParentMaterial is false, whatever is being
        /// calculated.
        /// </summary>
        private string ValidateHardness()
        {
            if (_tkData.TemperatureInput)
            {
                return null;
            }
            if (_tkData.CalculateYield && _tkData.ParentMaterial)
            {
                if (_tkData.Hv10 <= 160 || _tkData.Hv10 >= 495)
                {
                    return "160 < Hv10 < 495";
                }
            }
            if (!_tkData.CalculateYield && _tkData.ParentMaterial)
            {
                if (_tkData.Hv10 <= 100 || _tkData.Hv10 >= 400)
                {
                    return "100 < Hv10 < 400";
                }
            }
            if (!_tkData.ParentMaterial)
            {
                if (_tkData.Hv10 <= 170 || _tkData.Hv10 >= 330)
                {
                    return "170 < Hv10 < 330";
                }
            }

            return null;
        }

        public void Calculate()
        {
            if (CheckParameters().Count > 0)
            {
                return;
            }

            // Both temperature conversions run, so yield and tensile values are updated together;
            // hardness inputs are ignored on this route.
            if (_tkData.TemperatureInput)
            {
                YieldFromTemperature();
                UTSFromTemperature();
            }
            else
            {
                StressFromHardness();
            }
        }
        /// <summary>
        /// The shift in MPa is 100000 / (491 + 1.8 T) - 189 with T in °C: at 23 °C it is about -1.2
        /// MPa and at -196 °C about +534.6 MPa, so lower temperatures raise yield strength.
        /// </summary>
        private void YieldFromTemperature()
        {
            double tempPassed;
            UnitConverter uc = new UnitConverter();

            if (_tkData.UnitScheme == UnitSystem.US)
            {
                tempPassed = uc.Convert(_tkData.Temperature, "F", "C");
            }
            else
            {
                tempPassed = _tkData.Temperature;
            }



            double change = ((100000.0 / ((491.0) + (1.8) * tempPassed)) - 189.0);

            // The forward direction adds the shift to the room-temperature yield to get
            // YieldStrength; the else branch subtracts it from YieldStrength to recover
            // YieldStrengthRT, so the two directions undo each other.
            if (_tkData.CalculateFromRoomTemperatureYield)
            {
                double roomTempInMPa;
                double outputInMPa;

                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    roomTempInMPa = uc.Convert(_tkData.YieldStrengthRT, "ksi", "MPa");
                }
                else
                {
                    roomTempInMPa = _tkData.YieldStrengthRT;
                }
                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    outputInMPa = uc.Convert(roomTempInMPa + change, "MPa", "ksi");
                }
                else
                {
                    outputInMPa = roomTempInMPa + change;
                }
                _tkData.YieldStrength = outputInMPa;
                return;
            }
            else //Calculate room temp From yield
            {
                double yieldInMPa;
                double outputInMPa;

                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    yieldInMPa = uc.Convert(_tkData.YieldStrength, "ksi", "MPa");
                }
                else
                {
                    yieldInMPa = _tkData.YieldStrength;
                }
                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    outputInMPa = uc.Convert(yieldInMPa - change, "MPa", "ksi");
                }
                else
                {
                    outputInMPa = yieldInMPa - change;
                }
                _tkData.YieldStrengthRT = outputInMPa;
                return;

            }
        }

        /// <summary>
        /// The factor is 0.7857 + 0.2423 exp(-T / 170.646) with T in °C: about 0.997 at 23 °C and
        /// 1.55 at -196 °C. It stays above 0.7857 for any T, so the division in the reverse branch
        /// never divides by zero.
        /// </summary>
        private void UTSFromTemperature()
        {

            double tempPassed;
            UnitConverter uc = new UnitConverter();

            if (_tkData.UnitScheme == UnitSystem.US)
            {
                tempPassed = uc.Convert(_tkData.Temperature, "F", "C");
            }
            else
            {
                tempPassed = _tkData.Temperature;
            }


            double change = .7857 + (.2423 * Math.Exp(-tempPassed / 170.646));

            // The same CalculateFromRoomTemperatureYield flag sets the direction here, so yield
            // and tensile values are always converted the same way round.
            if (_tkData.CalculateFromRoomTemperatureYield)
            {
                double roomTempInMPa;
                double outputInMPa;

                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    roomTempInMPa = uc.Convert(_tkData.UTSRT, "ksi", "MPa");
                }
                else
                {
                    roomTempInMPa = _tkData.UTSRT;
                }
                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    outputInMPa = uc.Convert(roomTempInMPa * change, "MPa", "ksi");
                }
                else
                {
                    outputInMPa = roomTempInMPa * change;
                }
                _tkData.UTS = outputInMPa;
                
                return;
            }
            else
            {
                double UTSInMPa;
                double outputInMPa;
                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    UTSInMPa = uc.Convert(_tkData.UTS, "ksi", "MPa");
                }
                else
                {
                    UTSInMPa = _tkData.UTS;
                }
                if (_tkData.UnitScheme == UnitSystem.US)
                {
                    outputInMPa = uc.Convert(UTSInMPa / change, "MPa", "ksi");
                }
                else
                {
                    outputInMPa = UTSInMPa / change;
                }
                _tkData.UTSRT = outputInMPa ;
            }
        }

        /// <summary>
        /// Fits give MPa from Hv10: parent metal yield at Hv10 = 200 gives 3.28 × 200 - 221 = 435
        /// MPa, and non-parent tensile at Hv10 = 250 gives 3.0 × 250 + 22.1 = 772.1 MPa. Only one
        /// of YieldFromHv and UTSFromHv is written per call, chosen by CalculateYield.
        /// </summary>
        private void StressFromHardness()
        {
            double resultInMPa = 0;
            UnitConverter uc = new UnitConverter();
            if (_tkData.ParentMaterial)
            {
                if (_tkData.CalculateYield)
                {
                    resultInMPa = ((3.28 * _tkData.Hv10) - 221);
                }
                else
                {
                    resultInMPa = (3.3 * _tkData.Hv10) - 8;
                }
            }
            else
            {
                if (_tkData.CalculateYield)
                {
                    resultInMPa = ((2.35 * _tkData.Hv10) + 62);
                }
                else
                {
                    resultInMPa = (3.0 * _tkData.Hv10) + 22.1;
                }
            }
            // Conversion comes after the fit because the coefficients produce MPa.
            if (_tkData.UnitScheme == UnitSystem.US)
            {
                resultInMPa = uc.Convert(resultInMPa, "MPa", "ksi");
            }
            if (_tkData.CalculateYield)
            {
                _tkData.YieldFromHv = resultInMPa;
            }
            else
            {
                _tkData.UTSFromHv = resultInMPa;
            }
        }
    }
}
