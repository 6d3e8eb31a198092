/*
 * Turns the case's material toughness into the result values the assessment reads. Calculate picks
 * a K or J conversion from the toughness type. It then either converts the single ToughMat value
 * or, with an R-curve, gets the curve from RCurveFactory, samples it at NumberCalculations tearing
 * values and converts each sample. Results are stored under keys of the form ToughMat(tearing),
 * and DeltaA recomputes a tearing value from its index with the same spacing the curves use.
 */
using System;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.FactoryBuilder.Toughness;
using VELVETRO.CYVAVIO.Toughness.RCurves;
using VELVETRO.CYVAVIO.Types;
using ToughnessProperties = VELVETRO.CYVAVIO.DataModel.Toughness.ToughnessProperties;

namespace VELVETRO.CYVAVIO.Toughness
{
    public class Toughness : VELVETRO.CYVAVIO.Calculations.ICalculation
    {
        private readonly AssessmentCase _currentCase;
        /// <summary>
        /// Shared signature for KToughness and JToughness, so Calculate chooses one once and
        /// applies it to every value.
        /// </summary>
        private delegate double ToughMatCalc(double toughmat);
        private VELVETRO.CYVAVIO.Types.Result m_Results;
        public VELVETRO.CYVAVIO.Types.Result Results
        {
            get
            {
                // Created on first read, so GetResults and Calculate never see null.
                if (m_Results == null)
                {
                    m_Results = new VELVETRO.CYVAVIO.Types.Result();
                }
                return m_Results;
            }
            set
            {
                if (m_Results == value)
                {
                    return;
                }
                m_Results = value;
                
            }
        }

        public Toughness(AssessmentCase currentCase) 
        {
            _currentCase = currentCase;
        }

        public void Calculate()
        {
            //Determine whether as a function of K or J
            ToughMatCalc calc = null;
            switch (_currentCase.Toughness.ToughnessType)
            {
                case ToughnessType.K:
                    calc = KToughness;
                    break;
                case ToughnessType.J:
                    calc = JToughness;
                    break;
                case ToughnessType.CTOD:
                default:
                    // CTOD and any other type throw before any result is added.
                    throw new NotImplementedException("Toughness type");
            }

            if (_currentCase.Toughness.UseRCurve)
            {
                var r = RCurveFactory.RCurve(_currentCase);

                // Both arrays are sized to NumberCalculations because the curve's array overload
                // writes exactly that many entries.
                var x = new double[_currentCase.Toughness.NumberCalculations];
                var y = new double[_currentCase.Toughness.NumberCalculations];
                r.calculate(x, y);
                for (int i = 0; i < _currentCase.Toughness.NumberCalculations; i++)
                {
                    // The key uses the current culture's number format; e.g. x of 0.5 gives
                    // ToughMat(0.5). A second Calculate call adds to the same Results object
                    // again.
                    Results.AddResult(string.Format("ToughMat({0})", x[i]), calc(y[i]));
                }
            }
            else
            {
                // Without an R-curve there is one result, keyed ToughMat(0).
                Results.AddResult(string.Format("ToughMat({0})", 0), calc(_currentCase.Toughness.ToughMat));
            }
        }

        public VELVETRO.CYVAVIO.Types.ErrorList CheckValues()
        {
            return _currentCase.Toughness.CheckParameters();
        }

        public VELVETRO.CYVAVIO.Types.ErrorList CheckValues(AssessmentCase currentCase)
        {
            return _currentCase.Toughness.CheckParameters();
        }

        public VELVETRO.CYVAVIO.Types.Result GetResults()
        {
            return Results;
        }

        public event EventHandler ResultsReady;

        public double DeltaA(int x)
        {
            if (_currentCase.Toughness.UseRCurve)
            {
                // Same spacing as the R-curve classes, so index i matches x[i] from Calculate;
                // e.g. MinTearing 0, MaxTearing 1 and 11 points give DeltaA(3) = 0.3.
                var dA = (_currentCase.Toughness.MaxTearing - _currentCase.Toughness.MinTearing) / (_currentCase.Toughness.NumberCalculations - 1);

                return _currentCase.Toughness.MinTearing + x * dA;
            }
            return 0;
        }
        //Taken from BS7910
        private double JToughness(double toughmat)
        {
            var baseMaterialProperties = _currentCase.BaseMaterial;
            double jmat = toughmat;

            // Converts J to an equivalent K with the plane-strain relation K = sqrt(J*E/(1-ν²));
            // e.g. J 100, E 200000 and ν 0.3 give sqrt(20000000/0.91), about 4688.
            jmat = Math.Sqrt(jmat * baseMaterialProperties.YoungsModulus / (1 - Math.Pow(baseMaterialProperties.PoissonsRatio, 2.00)));
            if (_currentCase.UnitSystem == UnitSystem.US)
            {
                jmat /= Math.Sqrt(1000);
            }
            if ((_currentCase.PSFs != null) && (_currentCase.PSFs.UsePartialSafetyFactors))
            {
                jmat /= _currentCase.PSFs.ToughnessPSF;
            }
            return jmat;
        }
        //Taken from BS7910
        private double KToughness(double toughmat)
        {
            double kmat = toughmat;

            // Scales by sqrt(1000), about 31.62, only for KToughness1 units in the SI system;
            // other unit combinations pass through unchanged.
            if (_currentCase.Toughness.ToughnessUnits == UnitType.KToughness1 && _currentCase.UnitSystem == UnitSystem.SI)
            {
                kmat *= Math.Sqrt(1000);
            }
            if ((_currentCase.PSFs != null) && (_currentCase.PSFs.UsePartialSafetyFactors))
            {
                // The partial safety factor divides the value, e.g. 100 with a factor of 1.2 gives
                // about 83.3; this step is skipped when PSFs is null.
                kmat /= _currentCase.PSFs.ToughnessPSF;
            }
            return kmat;
        }
    }
}
