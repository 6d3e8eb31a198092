/*
 * Computes the plasticity correction factors rho and V for each crack location of a SIF solution
 * and writes them, with related intermediate values, into the IntermediateValues of the given
 * FractureResult. Lr is read from that result when the object is built, so it must already be set.
 * Calculate is the only ICalculation member that works; the others throw NotSupportedException. If
 * the case's plasticity type is rho or V and that factor was flagged at any location, one
 * Exception is thrown after every location has been processed, so all values are stored before the
 * caller sees the failure.
 */
using System;
using System.Linq;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Results;

using VELVETRO.CYVAVIO.Types;
using log = Common.Logging.LogManager;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    public class PlasticityCorrection : ICalculation
    {
        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger("PlasticityCorrection");

        /// <summary>
        /// Warning flags and messages are reset by CalculateV and CalculateRho for each location,
        /// so they only describe the location computed last.
        /// </summary>
        private bool _warningV;
        private string _errorStrV;

        private bool _warningrho;
        private string _errorStrrho;

        private double _Lr;
        private DataModel.AssessmentCases.AssessmentCase _CurrentCase;
        private PlasticityFactorType _plasticityType;
        private BaseSIFSolution _SIF;
        private FractureResult _results;
        
        internal PlasticityCorrection(BaseSIFSolution SIF, FractureResult results, DataModel.AssessmentCases.AssessmentCase currentCase)
        {
            _SIF = SIF;
            _results = results;
            _Lr = _results.Lr;
            _plasticityType = currentCase.SecondaryStresses.PlasticityFactorType;
            _CurrentCase = currentCase;
        }

        public void Calculate()
        {
            PlasticityCorrectionFactors();
        }

        public ErrorList CheckValues()
        {
            throw new NotSupportedException();
        }

        public ErrorList CheckValues(AssessmentCase currentCase)
        {
            throw new NotSupportedException();
        }

        public Result GetResults()
        {
            throw new NotSupportedException();
        }

        public event EventHandler ResultsReady;


        /// <summary>
        /// The loop runs once per location name, or once with an empty suffix when the SIF reports
        /// no locations, which makes the keys unsuffixed.
        /// </summary>
        private void PlasticityCorrectionFactors()
        {
            var mm = _SIF.MmResults();
            if (mm == null)
                mm = new string[] { "" };

            var LrOr_r = false;
            var errorStr = string.Empty;
            foreach (string s in mm)
            {
                string suffix = s;
                if (!string.IsNullOrEmpty(suffix))
                    suffix = string.Format("({0})", s);

                // The primary term adds the YσPW entry whenever the STR_Walker_YsP key exists; the
                // secondary term does the same with YσSW.
                var yield = _SIF.Results.dResults[string.Format("YσP{0}", suffix)];
                if (_SIF.Results.dResults.ContainsKey(CommonStrings.STR_Walker_YsP))
                {
                    yield += _SIF.Results.dResults[string.Format("YσPW{0}", suffix)];
                }

                var shear = _SIF.Results.dResults[string.Format("YσS{0}", suffix)];
                if (_SIF.Results.dResults.ContainsKey(CommonStrings.STR_Walker_YsS))
                {
                    shear += _SIF.Results.dResults[string.Format("YσSW{0}", suffix)];
                }

                CalculateV(yield, shear, suffix);
                CalculateRho(yield, shear, suffix);

                // Only the flag of the selected factor type counts, so a V warning is ignored when
                // rho is in use; errorStr keeps the message of the last flagged location.
                if (_plasticityType == PlasticityFactorType.rho && _warningrho)
                {
                    LrOr_r = true;
                    errorStr = _errorStrrho;
                    log.DebugFormat("PlasticityCorrectionFactorRho  {0}", _errorStrrho);
                }
                else if (_plasticityType == PlasticityFactorType.V && _warningV)
                {
                    LrOr_r = true;
                    errorStr = _errorStrV;
                    log.DebugFormat("PlasticityCorrectionFactorV {0}", _errorStrV);
                }
            }
            if (LrOr_r)
            {
                throw new Exception(errorStr);
            }

        }

        /// <summary>
        /// KIP is the primary term and KIS the secondary term; chi = KIS / KIP · Lr sets rho1, and
        /// Lr then scales it down to 0 between 0.8 and 1.05.
        /// </summary>
        private double CalculateRho(double KIP, double KIS, string suffix)
        {
            _warningrho = false;
            _errorStrrho = string.Empty;
            double result;
            double chi = 0;

            // A zero primary term gives rho 0 and skips chi, so there is no division by zero.
            if (KIP == 0)
            {
                result = 0.0;
            }
            else
            {
                double rho1 = 0.0;
                chi = (KIS / KIP) * _Lr;
                if (chi < 0)
                    rho1 = 0.0;
                else if (chi <= 4)
                    rho1 = 0.1 * Math.Pow(chi, 0.714) - 0.007 * Math.Pow(chi, 2) + 0.00003 * Math.Pow(chi, 5);
                else //chi > 4 (i.e. high applied secondary stress)
                {
                    rho1 = 0.25;
                    _warningrho = true;
                }

                _results.IntermediateValues.AddResult(string.Format("ρ1{0}", suffix), rho1);

                // Worked case: KIS / KIP = 1 and Lr = 0.9 give chi 0.9, rho1 ≈ 0.0928 − 0.0057 ≈
                // 0.0871, then 4 · 0.0871 · 0.15 ≈ 0.052.
                if (_Lr < 0.8)
                {
                    result = rho1;
                }
                else if (_Lr < 1.05)
                {
                    result = 4.0 * rho1 * (1.05 - _Lr);
                }
                else
                {
                    result = 0.0;
                }
            }

            _results.IntermediateValues.AddResult(string.Format("{0}{1}", CommonStrings.STR_rho, suffix), result);

            if (_warningrho)
            {
                _errorStrrho = string.Format(CommonStrings.STR_ErrorChi, chi, KIS / KIP, _Lr);
            }

            return result;
        }

        /// <summary>
        /// V stays 1.0 when the primary term is not positive or the secondary term is negative, and
        /// in those cases no warning is set.
        /// </summary>
        private void CalculateV(double KIP, double KIS, string suffix)
        {
            double result = 1.0;
            _warningV = false;
            _errorStrV = string.Empty;

            if (KIP > 0.0)
            {
                if (KIS >= 0.0)
                {
                    // According to R9 Rev3 Sect. V.3.7  pp 64-65 and BS7910:2013(Amendment1) Sect. 8.5.6.2(6) V is open to interpretation, 
                    // therefore below is just a decision. Also seems to resolves Error in test case Geometry 32 – Pipe with Longitudinal External Crack
                    double chi = 10.0;

                    if (KIP > 0.0)
                        chi = (KIS / KIP) * _Lr;

                    if (chi <= 4)
                    {
                        _results.IntermediateValues.AddResult(string.Format("{0}{1}", CommonStrings.STR_hLr, suffix), 0.0);
                        _results.IntermediateValues.AddResult(string.Format("{0}{1}", CommonStrings.STR_MultiBeta, suffix), 0.0);
                        _results.IntermediateValues.AddResult(string.Format("{0}{1}", CommonStrings.STR_MultiAeff, suffix), 0.0);
                        _results.IntermediateValues.AddResult(string.Format("{0}{1}", CommonStrings.STR_MultiKJS, suffix), 0.0);

                        // Worked case: KIS / KIP = 1 and Lr = 0.5 give min(2.1, 1 + 0.1 + 0.02) =
                        // 1.12; above Lr 1.05 V is fixed at 0.4.
                        if (_Lr <= 1.05)
                        {
                            result = Math.Min(3.1 - 2.0 * _Lr, 1.0 + (0.2 * _Lr + 0.02 * KIS * (_Lr / KIP) * (1.0 + 2.0 * _Lr)));
                        }
                        else
                        {
                            result = 0.4;
                        }
                        // Rule change - 03/01/2018
                        // May fail if relaxation is disabled or conditions not satisfied for mem relax
                        if (result < 1 && _SIF.SecondaryStress.SecondaryStresses.RelaxationEnabled && _SIF.SecondaryStress.QmRelaxed() != _SIF.SecondaryStress.Qm())
                        {
                            result = 1;
                            _warningV = true;
                            _errorStrV = "calculation of V - restricted to a minimum of 1 eq R.3 with relaxation";
                        }
                    }
                    else //chi > 4.0 i.e. high applied secondary stress. 
                    {
                        _warningV = true;
                        _errorStrV = "calculation of V - R.2 - (Kis * Lr)/KIP > 4, please refer to detailed procedure provided in Section II.6 of R6";
                        _results.IntermediateValues.AddResult(string.Format("{0}{1}", CommonStrings.STR_V, suffix), 1);
                    }
                }
            }
            // This final write stores V for every branch; in the chi > 4 branch it stores the
            // unchanged 1.0 again.
            _results.IntermediateValues.AddResult(string.Format("{0}{1}", CommonStrings.STR_V, suffix), result);
        }
    }
}
