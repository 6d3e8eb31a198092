/*
 * Estimates fracture toughness Kmat, or a reference temperature T0, from Charpy impact data using
 * the correlation chosen on the shared toolkit data object. Calculate sends control to one private
 * routine. Each routine reads its inputs from that object, converts US inputs to mm, J, MPa and
 * °C, and evaluates its formula in SI. It then writes Kmat or T0 back, converted to the data's own
 * unit system. The two temperature-based paths first derive T0 and then share CalculateKmatJ5,
 * which computes Kmat and also sets the upper-shelf warning.
 */
using System;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class CharpyKIC
    {
        /// <summary>
        /// Serves as both input and output: every routine reads from this object and writes its
        /// result back into it.
        /// </summary>
        private readonly CharpyKICToolkitData _tkData;
        private UnitConverter _uc;

        public CharpyKIC(CharpyKICToolkitData tkData)
        {
            _tkData = tkData;
            _uc = new UnitConverter();
        }

        /// <summary>
        /// Sets neither field, so Calculate needs an instance built with the data constructor.
        /// </summary>
        public CharpyKIC()
        {
        }

        public void Calculate()
        {
            // Cleared first so that a warning from an earlier run does not remain. The upper-limit
            // and subsize routines never set it, so they always leave it false. A correlation
            // value not listed below does nothing.
            _tkData.WarnAboutUpperShelf = false;
            switch (_tkData.Correlation)
            {
                case CharpyKICCorrelation.Lowershelf:
                    CalculateLowerShelf();
                    break;
                case CharpyKICCorrelation.LowershelfMasterCurve:
                    CalculateLowerShelfMasterCurve();
                    break;
                case CharpyKICCorrelation.IncompleteCharpyTransitionCurve:
                    CalculateIncompleteCurve();
                    break;
                case CharpyKICCorrelation.Upperlimit:
                    CalculateUpperLimit();
                    break;
                case CharpyKICCorrelation.SubsizeCharpy:
                    CalculateSubSizeCharpy();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lower-shelf correlation, worked in J and mm. Example: Cv = 16 J and b = 25 mm give (12·4
        /// − 20)·1 + 20 = 48, which is below 55, so no upper-shelf warning is raised.
        /// </summary>
        private void CalculateLowerShelf()
        {
            double b = _tkData.B;
            double Cv = _tkData.Cv;
            if (_tkData.UnitScheme == UnitSystem.US)
            {
                b = _uc.Convert(b, "in", "mm");
                Cv = _uc.Convert(Cv, "ft.lb", "J");
            }

            double Kmat = (12.0 * Math.Sqrt(Cv) - 20.0) * Math.Pow(25.0 / b, 1.0 / 4.0) + 20.0;
            _tkData.WarnAboutUpperShelf = Kmat > 55.0;
            // The result is in MPa√m. SI output keeps that value for KToughness1 and otherwise
            // scales it by √1000 ≈ 31.62; US output is converted to the ksi unit. The same block
            // ends every Kmat routine.
            if (_tkData.UnitScheme == UnitSystem.SI)
            {
                if (_tkData.KToughnessType == UnitType.KToughness1)
                    _tkData.Kmat = Kmat;
                else
                    _tkData.Kmat = Kmat * Math.Sqrt(1000.0);
            }
            else
                _tkData.Kmat = _uc.Convert(Kmat, "MPa.m^0.5", "ksi/in (alternative)");
        }

        /// <summary>
        /// Derives T0 in °C from the given temperature plus an offset chosen by TemperatureToUse,
        /// stores it, and then passes it with T, Tk and B to CalculateKmatJ5.
        /// </summary>
        private void CalculateLowerShelfMasterCurve()
        {
            double T = _tkData.T;
            double TToUse = _tkData.TToUseForGivenTemperature;
            double B = _tkData.B;
            double Pf = _tkData.Pf;
            double Tk = _tkData.Tk;
            double YieldStrength = _tkData.Yield;
            double Cvus = _tkData.Cvus;

            if (_tkData.UnitScheme == UnitSystem.US)
            {
                B = _uc.Convert(B, "in", "mm");
                T = _uc.Convert(T, "F", "C");
                YieldStrength = _uc.Convert(YieldStrength, "ksi", "MPa");
                TToUse = _uc.Convert(TToUse, "F", "C");
                // Tk is a margin, a temperature difference, so it takes the factor alone.
                Tk = Tk * 5.0 / 9.0;
                Cvus = _uc.Convert(Cvus, "ft.lb", "J");
            }

            // T27 subtracts 18 and T40 subtracts 24. T27CvUS adds −87 + yield/12 + 1000/Cvus; for
            // example, yield 360 MPa and Cvus 100 J give −87 + 30 + 10 = −47. Any other value
            // leaves TToUse as entered. A Cvus of 0 makes this shift infinite.
            if (_tkData.TemperatureToUse == TemperatureToUseForCharpyKIC.T27)
                TToUse = TToUse - 18.0;
            else if (_tkData.TemperatureToUse == TemperatureToUseForCharpyKIC.T40)
                TToUse = TToUse - 24;
            else if (_tkData.TemperatureToUse == TemperatureToUseForCharpyKIC.T27CvUS)
                TToUse = TToUse + -87.0 + YieldStrength / 12.0 + 1000.0 / Cvus;

            // T0 is converted back to °F for US data, while the Celsius value goes on to the Kmat
            // formula.
            _tkData.T0 = _tkData.UnitScheme == UnitSystem.US ? _uc.Convert(TToUse, "C", "F") : TToUse;
            CalculateKmatJ5(TToUse, T, Tk, B);
        }

        /// <summary>
        /// The log argument must be positive, which needs Cv &gt; 0 and Cvus above both 27 and Cv;
        /// otherwise the result is NaN or infinite. At Cv = 27 J the log is 0 and the result equals
        /// tcv.
        /// </summary>
        private double CalculateUsingJ6(double tcv, double c, double cv, double cvus)
        {
            return tcv - (c / 4.0) * Math.Log((cv * (cvus - 27.0) / (27.0 * (cvus - cv))));
        }

        /// <summary>
        /// Needs Cvus above 27 J. When 19·(Cvus − 27) equals 27, the log is 0 and the result equals
        /// tus.
        /// </summary>
        private double CalculateUsingJ9(double tus, double c, double cvus)
        {
            return tus - (c * Math.Log((19.0 * (cvus - 27.0)) / 27.0)) / 4.0;
        }

        private void CalculateIncompleteCurve()
        {
            double T0 = 0.0;
            double Tcv = _tkData.TCv;
            double Tus = _tkData.Tus;
            double YieldStrength = _tkData.Yield;
            double Cvus = _tkData.Cvus;
            double Cv = _tkData.Cv;
            double T = _tkData.T;
            double Tk = _tkData.Tk;
            double B = _tkData.B;

            if (_tkData.UnitScheme == UnitSystem.US)
            {
                Tcv = _uc.Convert(Tcv, "F", "C");
                Tus = _uc.Convert(Tus, "F", "C");
                YieldStrength = _uc.Convert(YieldStrength, "ksi", "MPa");
                Cvus = _uc.Convert(Cvus, "ft.lb", "J");
                Cv = _uc.Convert(Cv, "ft.lb", "J");
                T = _uc.Convert(T, "F", "C");
                Tk = Tk * 5.0 / 9.0;
                B = _uc.Convert(B, "in", "mm");
            }

            // Example: yield 351 MPa and Cvus 143 J give C = 34 + 10 − 10 = 34.
            double C = 34.0 + YieldStrength / 35.1 - Cvus / 14.3;
            // When AvailableData is neither J6 nor J9, T0 stays at 0 °C.
            if (_tkData.AvailableData == CharpyKICAvailableData.J6)
                T0 = CalculateUsingJ6(Tcv, C, Cv, Cvus);
            else if (_tkData.AvailableData == CharpyKICAvailableData.J9)
                T0 = CalculateUsingJ9(Tus, C, Cvus);

            // Only T27 and T27CvUS shift T0 here, using the same offsets as the master-curve path.
            if (_tkData.TemperatureToUse == TemperatureToUseForCharpyKIC.T27)
                T0 = T0 - 18.0;
            else if (_tkData.TemperatureToUse == TemperatureToUseForCharpyKIC.T27CvUS)
                T0 = T0 + -87.0 + YieldStrength / 12.0 + 1000.0 / Cvus;

            // T0 is stored in the data's own units, as in the subsize path.
            _tkData.T0 = _tkData.UnitScheme == UnitSystem.US ? _uc.Convert(T0, "C", "F") : T0;
            CalculateKmatJ5(T0, T, Tk, B);
        }

        /// <summary>
        /// All arguments must already be in °C and mm. Pf must lie in [0, 1): Pf = 0 makes the last
        /// factor 0 and Kmat 20, and Pf = 1 makes it infinite. Example: T = T0 + Tk and B = 25 give
        /// C = 0, and Pf = 1 − 1/e ≈ 0.632 makes the log term 1. Kmat is then 20 + 88 = 108, which
        /// is above 55 and raises the warning.
        /// </summary>
        private void CalculateKmatJ5(double T0, double T, double Tk, double B)
        {
            double C = 0.019 * (T - T0 - Tk);
            double Pf = _tkData.Pf;
            double Kmat = 20.0 + (11.0 + 77.0 * Math.Exp(C)) * Math.Pow(25.0 / B, 0.25) * Math.Pow(Math.Log(1.0 / (1.0 - Pf)), 0.25);

            _tkData.WarnAboutUpperShelf = Kmat > 55.0;
            if (_tkData.UnitScheme == UnitSystem.SI)
            {
                if (_tkData.KToughnessType == UnitType.KToughness1)
                    _tkData.Kmat = Kmat;
                else
                    _tkData.Kmat = Kmat * Math.Sqrt(1000.0);
            }
            else
                _tkData.Kmat = _uc.Convert(Kmat, "MPa.m^0.5", "ksi/in (alternative)");
        }

        /// <summary>
        /// Picks J10 when LowSulphur is set and J11 otherwise; neither sets the upper-shelf
        /// warning.
        /// </summary>
        private void CalculateUpperLimit()
        {
            if (_tkData.LowSulphur)
                J10();
            else
                J11();
        }

        private void J10()
        {
            double cvus = _tkData.Cvus;
            double E = _tkData.E;
            double poissonsRatio = _tkData.v;

            if (_tkData.UnitScheme == UnitSystem.US)
            {
                cvus = _uc.Convert(cvus, "ft.lb", "J");
                E = _uc.Convert(E, "ksi", "MPa");
            }

            // Uses E in MPa and Cvus in J. Poisson's ratio has no unit, so it is not converted; a
            // ratio of 1 makes the denominator zero.
            double Kmat = Math.Sqrt((E * 0.53 * Math.Pow(cvus, 1.28) * Math.Pow(0.2, 0.133 * Math.Pow(cvus, 0.256))) / (1000.0 * (1.0 - Math.Pow(poissonsRatio, 2.0))));

            if (_tkData.UnitScheme == UnitSystem.SI)
            {
                if (_tkData.KToughnessType == UnitType.KToughness1)
                    _tkData.Kmat = Kmat;
                else
                    _tkData.Kmat = Kmat * Math.Sqrt(1000.0);
            }
            else
                _tkData.Kmat = _uc.Convert(Kmat, "MPa.m^0.5", "ksi/in (alternative)");
        }

        private void J11()
        {
            double Cv = _tkData.Cv;
            if (_tkData.UnitScheme == UnitSystem.US)
                Cv = _uc.Convert(Cv, "ft.lb", "J");

            // Example: Cv = 100 J gives Kmat = 54 + 55 = 109 MPa√m before the output conversion.
            double Kmat = 0.54 * Cv + 55.0;
            if (_tkData.UnitScheme == UnitSystem.SI)
            {
                if (_tkData.KToughnessType == UnitType.KToughness1)
                    _tkData.Kmat = Kmat;
                else
                    _tkData.Kmat = Kmat * Math.Sqrt(1000.0);
            }
            else
                _tkData.Kmat = _uc.Convert(Kmat, "MPa.m^0.5", "ksi/in (alternative)");
        }

        /// <summary>
        /// Only T0 is written; Kmat keeps whatever value it already had.
        /// </summary>
        private void CalculateSubSizeCharpy()
        {
            double T27J = _tkData.T27J;
            double B = _tkData.B;

            if (_tkData.UnitScheme == UnitSystem.US)
            {
                B = _uc.Convert(B, "in", "mm");
                T27J = _uc.Convert(T27J, "F", "C");
            }

            // B = 10 mm makes the log 0, so T0 = T27J − 18. B = 5 mm makes this term about +19.7,
            // so T0 = T27J + 1.7. B must exceed 0.625 mm to keep the log argument positive.
            double Toffset = -51.4 * Math.Log(2.0 * Math.Pow(B / 10.0, 1.0 / 4.0) - 1.0);
            Toffset = T27J + Toffset - 18.0;
            // Converted with the offset because T0 is an absolute temperature, unlike the Tk
            // margin.
            if (_tkData.UnitScheme == UnitSystem.US)
                Toffset = _uc.Convert(Toffset, "C", "F");

            _tkData.T0 = Toffset;
        }
    }
}
