/*
 * Fits a polynomial in Z to tabulated stress values held in a primary or secondary stress
 * container and stores the coefficients on that container's WeightFunction. Its Qm and Qb for
 * ISecondaryStressCalculation return zero. A fit runs only when the container and its weight
 * function exist, fitting is requested, Z and Stress have equal lengths, and there are at least as
 * many points as the polynomial order. Otherwise the stored coefficients are left unchanged.
 */
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    namespace SecondaryStresses
    {
        public class WeightFunction : ISecondaryStressCalculation
        {
            public WeightFunction()
            {

            }

            /// <summary>
            /// Building with a container fits its data at once; the parameterless constructor does
            /// nothing.
            /// </summary>
            public WeightFunction(SecondaryStressContainer _ssc)
            {
                PolynomialFit(_ssc);
            }

            public double Qm(SecondaryStressContainer _ssc, double appropriateYield)
            {
                return 0;
            }
            public double Qb(SecondaryStressContainer _ssc)
            {
                return 0;
            }

            public static void PolynomialFit(SecondaryStressContainer _ssc)
            {
                if (_ssc == null)
                {
                    return;
                }

                // The secondary container also needs HasWeightFunction set; the primary overload
                // below checks no such flag.
                if (!_ssc.HasWeightFunction || _ssc.WeightFunction == null || !_ssc.WeightFunction.FitWeightFunction)
                {
                    return;
                }
                if (_ssc.WeightFunction.Z.Length != _ssc.WeightFunction.Stress.Length || _ssc.WeightFunction.Stress.Length < _ssc.WeightFunction.PolynomialOrder)
                {
                    return;
                }

                if (!_ssc.WeightFunction.FitWeightFunction)
                {
                    return;
                }


                // MathNet's least-squares fit returns order + 1 coefficients, lowest power first,
                // which replace any earlier set.
                _ssc.WeightFunction.PolynomialParameters = MathNet.Numerics.Fit.Polynomial(_ssc.WeightFunction.Z, _ssc.WeightFunction.Stress, _ssc.WeightFunction.PolynomialOrder);
                
            }

            public static void PolynomialFit(PrimaryStressContainer _psc)
            {
                if (_psc == null)
                {
                    return;
                }

                if (_psc.WeightFunction == null)
                {
                    return;
                }

                if (!_psc.WeightFunction.FitWeightFunction)
                {
                    return;
                }

                if (_psc.WeightFunction.Z.Length != _psc.WeightFunction.Stress.Length || _psc.WeightFunction.Stress.Length < _psc.WeightFunction.PolynomialOrder)
                {
                    return;
                }

                if (!_psc.WeightFunction.FitWeightFunction)
                {
                    return;
                }

                // Same fit as the secondary overload, applied to the primary container's weight
                // function.
                _psc.WeightFunction.PolynomialParameters = MathNet.Numerics.Fit.Polynomial(_psc.WeightFunction.Z, _psc.WeightFunction.Stress, _psc.WeightFunction.PolynomialOrder);
            }
        }

    }
}
