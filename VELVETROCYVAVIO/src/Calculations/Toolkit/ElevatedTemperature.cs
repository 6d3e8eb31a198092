/*
 * Derates room-temperature yield strength and UTS to a given temperature by one of two methods
 * selected on the view model's toolkit data. The API 579 Annex F method multiplies each strength
 * by the exponential of a fifth-order polynomial in temperature, with coefficients taken from
 * per-material tables. The DNV OS F101 method takes a derating amount from short temperature
 * tables and subtracts it from both strengths. CheckParameters runs both checks, but each returns
 * nothing unless its method is the selected one. Calculate runs the checks first and computes only
 * when they report nothing. The API check itself runs the API calculation to compare its results,
 * and each check zeroes its method's outputs whenever it reports an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Toolkit;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class ElevatedTemperature
    {
        /// <summary>
        /// The view model whose TkData supplies every input and receives every result.
        /// </summary>
        private readonly VMElevatedTemperatureToolkit _viewModel;
        /// <summary>
        /// Coefficient tables keyed by material number 1 to 9, with one set for each unit scheme;
        /// these empty initial dictionaries are replaced in InitializeData.
        /// </summary>
        private Dictionary<int, APIAnnexFPolynomialFactors> _APIF2_USUnits = new Dictionary<int, APIAnnexFPolynomialFactors>();
        private Dictionary<int, APIAnnexFPolynomialFactors> _APIF2_SIUnits = new Dictionary<int, APIAnnexFPolynomialFactors>();
        private Dictionary<int, APIAnnexFPolynomialFactors> _APIF4_USUnits = new Dictionary<int, APIAnnexFPolynomialFactors>();
        private Dictionary<int, APIAnnexFPolynomialFactors> _APIF4_SIUnits = new Dictionary<int, APIAnnexFPolynomialFactors>();

        /// <summary>
        /// The tables are filled here, so the unit-scheme and material getters can be used as soon
        /// as construction ends.
        /// </summary>
        public ElevatedTemperature(VMElevatedTemperatureToolkit _vmToolkit)
        {
            _viewModel = _vmToolkit;
            InitializeData();
        }

        /// <summary>
        /// Both checks always run, and the combined list holds only errors for the active method.
        /// Running it can change outputs: the API check recalculates the API strengths, and either
        /// check zeroes its own results on error.
        /// </summary>
        public ErrorList CheckParameters()
        {
            ErrorList errors = new ErrorList();
            errors.AddRange(CheckAPI579AnnexFParameters());
            errors.AddRange(CheckDNVAnnexFParameters());
            return errors;
        }

        public void Calculate()
        {
            // Any error stops the calculation here, leaving the outputs as the checks left them. A
            // method value that matches neither branch computes nothing.
            if (CheckParameters().Count > 0)
                return;

            if (_viewModel.TkData.AlgorithmToUse == ElevatedTemperatureToolkitMethod.API579AnnexF)
                CalculateAPI579AnnexF();
            else if (_viewModel.TkData.AlgorithmToUse == ElevatedTemperatureToolkitMethod.DNVOSF101)
                CalculateDNVOSF101();
        }

        #region API Annex F

        /// <summary>
        /// Each material has an F2 entry used for yield and an F4 entry used for UTS, each in a US
        /// and an SI variant. Every entry carries six coefficients, which CalculateAPI579AnnexF
        /// reads as the factors of powers 0 to 5 of the temperature.
        /// </summary>
        private void InitializeData()
        {
            _APIF2_USUnits = new Dictionary<int, APIAnnexFPolynomialFactors>()
            {
                { 1, new APIAnnexFPolynomialFactors(70.0, 1100.0, new []{0.073289559, -0.00117762521, 2.38047105E-6, -3.41856446E-9, 2.30957367E-12, -6.50662295E-16}) },
                { 2, new APIAnnexFPolynomialFactors(70.0, 1100.0, new []{0.0674115307, -0.00114022133, 2.93774604E-6, -4.04287814E-9, 3.37044043E-12, -1.42534965E-15}) },
                { 3, new APIAnnexFPolynomialFactors(70.0, 1100.0, new []{0.0864892939, -0.00146822432, 4.43698029E-06, -7.48574857E-09, 6.5297074E-12, -2.49641702E-15}) },
                { 4, new APIAnnexFPolynomialFactors(70.0, 1500.0, new []{0.115119384, -0.00164008687, 1.4073781E-06, -6.8741902E-10, 4.100676E-13, -2.28537801E-16}) },
                { 5, new APIAnnexFPolynomialFactors(70.0, 1500.0, new []{0.0654193489, -0.000916571466, 1.97469205E-07, 9.82045387E-11, 3.83196021E-13, -3.00033395E-16}) },
                { 6, new APIAnnexFPolynomialFactors(70.0, 1500.0, new []{0.129553432, -0.00183405205, 1.90867347E-06, -7.72504653E-10, -2.35102806E-13, 1.49090484E-16}) },
                { 7, new APIAnnexFPolynomialFactors(70.0, 1500.0, new []{0.0722867367, -0.00118789668, 2.93345768E-06, -4.65145193E-09, 3.62287974E-12, -1.09404474E-15}) },
                { 8, new APIAnnexFPolynomialFactors(70.0, 1500.0, new []{0.0502134175, -0.000723768917, 4.55342493E-07, -9.74792542E-10, 1.21882955E-12, -5.03459802E-16}) },
                { 9, new APIAnnexFPolynomialFactors(70.0, 1500.0, new []{0.171228796, -0.00275036658, 5.44467782E-06, -6.11640012E-09, 3.62507062E-12, -8.78106064E-16})},
            };

            _APIF2_SIUnits = new Dictionary<int, APIAnnexFPolynomialFactors>()
            {
                { 1, new APIAnnexFPolynomialFactors(21.0, 593.0, new []{0.0379335351, -0.00186385965, 6.69470079E-06, -1.82518378E-08, 2.31521177E-11, -1.22947065E-14}) },
                { 2, new APIAnnexFPolynomialFactors(21.0, 593.0, new []{0.0338037095, -0.0017355438, 8.32638097E-06, -2.11471664E-08, 3.29874954E-11, -2.69329508E-14}) },
                { 3, new APIAnnexFPolynomialFactors(21.0, 593.0, new []{0.0438110535, -0.00217153985, 1.21747825E-05, -3.89315704E-08, 6.43532344E-11, -4.71714972E-14}) },
                { 4, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0640556561, -0.00279373298, 4.35401064E-06, -3.71656211E-09, 3.92086989E-12, -4.31837715E-15}) },
                { 5, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.03629488, -0.00162644958, 6.77655338E-07, 8.40865268E-10, 3.51869766E-12, -5.66933503E-15}) },
                { 6, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0727926926, -0.00308574021, 5.93930041E-06, -4.67184681E-09, -2.21760045E-12, 2.81716608E-15}) },
                { 7, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0371292469, -0.00182515595, 8.12857283E-06, -2.44881384E-08, 3.61939674E-11, -2.06727194E-14}) },
                { 8, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0274884019, -0.001255436, 1.19583839E-06, -4.80520518E-09, 1.1949166E-11, -9.51321531E-15}) },
                { 9, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0885957654, -0.00435640722, 1.58095415E-05, -3.3017185E-08, 3.65796603E-11, -1.65924112E-14})},
            };


            _APIF4_USUnits = new Dictionary<int, APIAnnexFPolynomialFactors>()
            {
                { 1, new APIAnnexFPolynomialFactors(21.0, 1100.0, new []{0.0496592236, -0.000377753186, -2.22995759E-06, 9.3741291E-09, -1.08177336E-11, 3.38063139E-15}) },
                { 2, new APIAnnexFPolynomialFactors(21.0, 1100.0, new []{0.103059502, -0.00150239969, 1.2372961E-06, 2.88144828E-09, -3.79884518E-12, 7.81749069E-16}) },
                { 3, new APIAnnexFPolynomialFactors(21.0, 1100.0, new []{0.0632622065, -0.000967153551, 1.22766678E-06, 8.18123287E-10, -2.12906253E-12, 5.21468764E-16}) },
                { 4, new APIAnnexFPolynomialFactors(21.0, 1500.0, new []{0.132974273, -0.00210253189, 4.12208906E-06, -4.23720525E-09, 2.5109269E-12, -7.88154028E-16}) },
                { 5, new APIAnnexFPolynomialFactors(21.0, 1500.0, new []{0.134525275, -0.00214511512, 4.94560236E-06, -5.06503095E-09, 2.39919595E-12, -5.62207065E-16}) },
                { 6, new APIAnnexFPolynomialFactors(21.0, 1500.0, new []{0.105691876, -0.00163492458, 2.65859303E-06, -1.24506534E-09, -3.8531266E-13, 1.68156273E-16}) },
                { 7, new APIAnnexFPolynomialFactors(21.0, 1500.0, new []{0.131877934, -0.00243123502, 9.41969068E-06, -1.70606702E-08, 1.47018626E-11, -4.92753399E-15}) },
                { 8, new APIAnnexFPolynomialFactors(21.0, 1500.0, new []{0.141247151, -0.00264436746, 1.08241364E-05, -2.0931645E-08, 1.90667084E-11, -6.59569764E-15}) },
                { 9, new APIAnnexFPolynomialFactors(21.0, 1500.0, new []{0.163465185, -0.00270857567, 5.77561099E-06, -5.13107773E-09, 1.83255377E-12, -2.70855733E-16})},
            };

            _APIF4_SIUnits = new Dictionary<int, APIAnnexFPolynomialFactors>()
            {
                { 1, new APIAnnexFPolynomialFactors(21.0, 593.0, new []{0.0355835868, -0.000887531986, -4.52108819E-06, 4.67964163E-08, -1.07882077E-10, 6.38793289E-14}) },
                { 2, new APIAnnexFPolynomialFactors(21.0, 593.0, new []{0.056340165, -0.00254673855, 4.83029306E-06, 1.40154694E-08, -3.85657189E-11, 1.47716803E-14}) },
                { 3, new APIAnnexFPolynomialFactors(21.0, 593.0, new []{0.0335950169, -0.00159542267, 4.19028077E-06, 3.2131003E-09, -2.14741795E-11, 9.85350689E-15}) },
                { 4, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0697780335, -0.00333253782, 1.20867754E-05, -2.28840524E-08, 2.50349101E-11, -1.48927063E-14}) },
                { 5, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0707824139, -0.00331892068, 1.44954873E-05, -2.77818452E-08, 2.42415074E-11, -1.06232848E-14}) },
                { 6, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0560554916, -0.00264356837, 8.21908457E-06, -7.53881321E-09, -3.76242022E-12, 3.17742712E-15}) },
                { 7, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0631803836, -0.00338199124, 2.5500679E-05, -8.88172175E-08, 1.46057908E-10, -9.31091055E-14}) },
                { 8, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.0670451917, -0.00362422838, 2.89321732E-05, -1.08234025E-07, 1.89076439E-10, -1.24630192E-13}) },
                { 9, new APIAnnexFPolynomialFactors(21.0, 816.0, new []{0.082538766, -0.00423802883, 1.71532015E-05, -2.85726267E-08, 1.87824828E-11, -5.11800326E-15})},
            };
        }

        /// <summary>
        /// Looks up the selected material's F2 entry in the table for the current unit scheme. A
        /// material number outside 1 to 9 throws KeyNotFoundException, and the check only rejects
        /// values of 0 or below.
        /// </summary>
        private APIAnnexFPolynomialFactors _APIF2
        {
            get
            {
                if (_viewModel.TkData.UnitScheme == UnitSystem.US)
                    return _APIF2_USUnits[_viewModel.TkData.APIMaterial];
                else
                    return _APIF2_SIUnits[_viewModel.TkData.APIMaterial];
            }
        }

        /// <summary>
        /// The same lookup for the F4 table, which supplies the UTS coefficients.
        /// </summary>
        private APIAnnexFPolynomialFactors _APIF4
        {
            get
            {
                if (_viewModel.TkData.UnitScheme == UnitSystem.US)
                    return _APIF4_USUnits[_viewModel.TkData.APIMaterial];
                else
                    return _APIF4_SIUnits[_viewModel.TkData.APIMaterial];
            }
        }

        /// <summary>
        /// Room-temperature yield ceiling, checked only for material 1; it is in ksi for US data
        /// and MPa otherwise.
        /// </summary>
        private double APICMnYieldLimit
        {
            get
            {
                if (_viewModel.TkData.UnitScheme == UnitSystem.US)
                    return 40.0;
                else
                    return 276.0;
            }
        }


        /// <summary>
        /// Returns nothing when another method is selected. Otherwise it reports a missing material
        /// against all four related fields, or checks the yield ceiling, the temperature range and
        /// the calculated strengths.
        /// </summary>
        private IEnumerable<ErrorMessage> CheckAPI579AnnexFParameters()
        {
            List<ErrorMessage> errors = new List<ErrorMessage>();
            if (_viewModel.TkData.AlgorithmToUse != ElevatedTemperatureToolkitMethod.API579AnnexF)
                return errors;

            if (_viewModel.TkData.APIMaterial <= 0)
            {
                errors.Add(new ErrorMessage("APIMaterial", "Material not selected", 1));
                errors.Add(new ErrorMessage("APIYield", "Material not selected", 1));
                errors.Add(new ErrorMessage("APIUTS", "Material not selected", 1));
                errors.Add(new ErrorMessage("APITemperature", "Material not selected", 1));
            }
            else
            {
                if (_viewModel.TkData.APIMaterial == 1)
                {
                    if (_viewModel.TkData.APIYieldStrengthAtRoomTemperature > APICMnYieldLimit)
                        errors.Add(new ErrorMessage("APIYield", $"Yield > {APICMnYieldLimit}", 1));
                }

                // The accepted range comes from the F2 entry alone; no limits are read from F4.
                if (_viewModel.TkData.APITemperature < _APIF2.MinimumTemperature)
                    errors.Add(new ErrorMessage("APITemperature", $"Temperature < {_APIF2.MinimumTemperature}", 1));
                if (_viewModel.TkData.APITemperature > _APIF2.MaximumTemperature)
                    errors.Add(new ErrorMessage("APITemperature", $"Temperature > {_APIF2.MaximumTemperature}", 1));

                // Runs the calculation even when earlier checks failed, because the next
                // comparison needs the calculated values; on any error they are zeroed below.
                CalculateAPI579AnnexF();
                // Flags yield above UTS only when both values are positive, so zeroed results do
                // not trigger it.
                if (_viewModel.TkData.APICalculatedUTS < _viewModel.TkData.APICalculatedYieldStrength
                    && _viewModel.TkData.APICalculatedYieldStrength > 0.0
                    && _viewModel.TkData.APICalculatedUTS > 0.0)
                {
                    errors.Add(new ErrorMessage("APICalculatedYield", $"Calculated Yield > Calculated UTS", 1));
                    errors.Add(new ErrorMessage("APICalculatedUTS", $"Calculated Yield > Calculated UTS", 1));
                }
            }

            // Clears the outputs so that a failed check never leaves strengths from an earlier or
            // invalid calculation in the data.
            if (errors.Count > 0)
            {
                _viewModel.TkData.APICalculatedYieldStrength = 0.0;
                _viewModel.TkData.APICalculatedUTS = 0.0;
            }

            return errors;
        }

        /// <summary>
        /// Multiplies each room-temperature strength by e raised to Σ C[i]·Tⁱ for i from 0 to 5,
        /// using F2 for yield and F4 for UTS. The loop bound comes from F2 but also indexes F4, so
        /// both need the same number of coefficients; every entry has six. Example: a sum of −0.1
        /// gives a factor of e^−0.1 ≈ 0.905, turning a yield of 300 into about 271.5; a sum of 0
        /// keeps the room-temperature value.
        /// </summary>
        private void CalculateAPI579AnnexF()
        {
            double sum_ys = 0.0;
            double sum_uts = 0.0;
            for (int i = 0; i < _APIF2.C.Length; i++)
            {
                sum_ys += _APIF2.C[i] * Math.Pow(_viewModel.TkData.APITemperature, i);
                sum_uts += _APIF4.C[i] * Math.Pow(_viewModel.TkData.APITemperature, i);
            }

            _viewModel.TkData.APICalculatedYieldStrength = _viewModel.TkData.APIYieldStrengthAtRoomTemperature * Math.Exp(sum_ys);
            _viewModel.TkData.APICalculatedUTS = _viewModel.TkData.APIUTSAtRoomTemperature * Math.Exp(sum_uts);
        }
        

        #endregion

        #region DNV OS F101

        /// <summary>
        /// Temperature points for the selected DNV material: 1 gives the C-Mn set and 2 the duplex
        /// set. Any other number gives null, and the check rejects only 0, so other values fail
        /// with NullReferenceException when indexed.
        /// </summary>
        double[] DNV_Temperature
        {
            get
            {
                if (_viewModel.TkData.DNVMaterial == 1)
                    return DNV_CMnTemperature;
                else if (_viewModel.TkData.DNVMaterial == 2)
                    return DNV_DuplexTemperature;

                return null;
            }
        }

        /// <summary>
        /// Derating amounts matched by index to DNV_Temperature, with the same material numbers and
        /// the same null case.
        /// </summary>
        double[] DNV_Derating
        {
            get
            {
                if (_viewModel.TkData.DNVMaterial == 1)
                    return DNV_CMnDerating;
                else if (_viewModel.TkData.DNVMaterial == 2)
                    return DNV_DuplexDerating;

                return null;
            }
        }

        /// <summary>
        /// Each get builds a new array. The US points are the SI ones expressed in °F, from 20 °C =
        /// 68 °F up to 200 °C = 392 °F, in ascending order.
        /// </summary>
        double[] DNV_DuplexTemperature
        {
            get
            {
                if (_viewModel.TkData.UnitScheme == UnitSystem.SI)
                    return new double[] { 20.0, 50.0, 100.0, 150.0, 200.0 };
                else
                    return new double[] { 68.0, 122.0, 212.0, 302.0, 392.0 };
            }
        }

        /// <summary>
        /// Derating amounts, starting at 0 at the first temperature. The US values are the SI MPa
        /// amounts converted to ksi; for example, 40 MPa ≈ 5.8015 ksi.
        /// </summary>
        double[] DNV_DuplexDerating
        {
            get
            {
                if (_viewModel.TkData.UnitScheme == UnitSystem.SI)
                    return new double[] { 0.0, 40.0, 90.0, 120.0, 140.0 };
                else
                    return new double[] { 0.0, 5.801508, 13.053393, 17.404524, 20.305278 };
            }
        }

        /// <summary>
        /// C-Mn temperature points, with US values in °F; this table has three entries against the
        /// duplex table's five.
        /// </summary>
        double[] DNV_CMnTemperature
        {
            get
            {
                if (_viewModel.TkData.UnitScheme == UnitSystem.SI)
                    return new double[] { 50.0, 100.0, 200.0 };
                else
                    return new double[] { 122.0, 212.0, 392.0 };
            }
        }

        /// <summary>
        /// C-Mn derating amounts matched by index to those temperatures, with US values in ksi,
        /// such as 30 MPa ≈ 4.3511 ksi.
        /// </summary>
        double[] DNV_CMnDerating
        {
            get
            {
                if (_viewModel.TkData.UnitScheme == UnitSystem.SI)
                    return new double[] { 0.0, 30.0, 70.0 };
                else
                    return new double[] { 0.0, 4.351131, 10.152639 };
            }
        }

        /// <summary>
        /// Returns nothing when another method is selected; a material of 0 is reported against all
        /// four related fields.
        /// </summary>
        private IEnumerable<ErrorMessage> CheckDNVAnnexFParameters()
        {
            List<ErrorMessage> errors = new List<ErrorMessage>();
            if (_viewModel.TkData.AlgorithmToUse != ElevatedTemperatureToolkitMethod.DNVOSF101)
                return errors;

            if (_viewModel.TkData.DNVMaterial == 0)
            {
                errors.Add(new ErrorMessage("DNVMaterial", "Material not selected", 1));
                errors.Add(new ErrorMessage("DNVYield", "Material not selected", 1));
                errors.Add(new ErrorMessage("DNVUTS", "Material not selected", 1));
                errors.Add(new ErrorMessage("DNVTemperature", "Material not selected", 1));
            }
            else
            {
                // The temperature must lie between the first and last table entries, so the
                // interpolation is never asked for a point outside the table.
                if (_viewModel.TkData.DNVTemperature < DNV_Temperature[0])
                    errors.Add(new ErrorMessage("DNVTemperature", $"Temperature < {DNV_Temperature[0]}", 1));
                if (_viewModel.TkData.DNVTemperature > DNV_Temperature[DNV_Temperature.Length - 1])
                    errors.Add(new ErrorMessage("DNVTemperature", $"Temperature > {DNV_Temperature[DNV_Temperature.Length - 1]}", 1));
                if (_viewModel.TkData.DNVYieldStrengthAtRoomTemperature <= 0.0)
                    errors.Add(new ErrorMessage("DNVYieldStrengthAtRoomTemperature", $"Yield <= 0", 1));
                if (_viewModel.TkData.DNVUTSAtRoomTemperature <= 0.0)
                    errors.Add(new ErrorMessage("DNVUTSAtRoomTemperature", $"UTS <= 0", 1));
                if (_viewModel.TkData.DNVYieldStrengthAtRoomTemperature <= 0.0)
                    errors.Add(new ErrorMessage("DNVYieldStrengthAtRoomTemperature", $"Yield <= 0", 1));
                // UTS must strictly exceed yield, so equal values are rejected too; the error is
                // reported against both fields.
                if (_viewModel.TkData.DNVUTSAtRoomTemperature <= _viewModel.TkData.DNVYieldStrengthAtRoomTemperature)
                {
                    errors.Add(new ErrorMessage("DNVYieldAtRoomTemperature", $"UTS <= Yield", 1));
                    errors.Add(new ErrorMessage("DNVUTSAtRoomTemperature", $"UTS <= Yield", 1));
                }
            }

            // Zeroes both derated results whenever any error was found.
            if (errors.Count > 0)
            {
                _viewModel.TkData.DNVDeRatedYieldStrength = 0.0;
                _viewModel.TkData.DNVDeRatedUTS = 0.0;
            }

            return errors;
        }

        /// <summary>
        /// Repeats the check itself, so a direct call with bad input leaves zeroed outputs and
        /// computes nothing.
        /// </summary>
        private void CalculateDNVOSF101()
        {
            if (CheckDNVAnnexFParameters().ToList().Count > 0)
                return;

            // The derating amount depends only on the material and the temperature, and it is
            // subtracted from the strengths rather than applied as a factor.
            double deratedAmount = LinearInterpolation.Interpolate(DNV_Temperature, DNV_Derating, _viewModel.TkData.DNVTemperature);

            // Example: an amount of 40 turns a yield of 450 and a UTS of 620 into 410 and 580, so
            // both drop by the same absolute value.
            _viewModel.TkData.DNVDeRatedYieldStrength = _viewModel.TkData.DNVYieldStrengthAtRoomTemperature - deratedAmount;
            _viewModel.TkData.DNVDeRatedUTS = _viewModel.TkData.DNVUTSAtRoomTemperature - deratedAmount;
        }

        #endregion

    }
}
