/*
 * Returns the membrane part Qm as a fixed fraction of the supplied yield strength, chosen by flaw
 * orientation and a heat-treatment flag; the bending part Qb is always zero.
 */
using VELVETRO.CYVAVIO.BasicUtilities;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    namespace SecondaryStresses
    {
        public class PWHT : ISecondaryStressCalculation
        {
            public double Qm(SecondaryStressContainer _ssc, double appropriateYield)
            {

                double CoeffQm = 0;

                // Orientations other than parallel and transverse keep the coefficient at 0, so Qm
                // is 0. Example: transverse with the flag set and a yield of 300 gives 120.
                if (_ssc.PWHTOrientation == Types.FlawOrientation.parallel)
                {
                    CoeffQm = 0.2;
                }
                else if (_ssc.PWHTOrientation == Types.FlawOrientation.transverse)
                {
                    if (_ssc.HeatTreatedBetween550and580C)
                    {
                        CoeffQm = 0.4;
                    }
                    else
                    {
                        CoeffQm = 0.3;
                    }
                }

                return CoeffQm * appropriateYield;
            }
            public double Qb(SecondaryStressContainer _ssc)
            {

                return 0;
            }

            
        }
    }
}
