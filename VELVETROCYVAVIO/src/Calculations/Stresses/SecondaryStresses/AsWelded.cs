/*
 * Residual stress strategy for the as-welded case: the membrane term is the yield passed in by the
 * caller, and the bending term is zero.
 */
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;

namespace VELVETRO.CYVAVIO.Calculations.Stresses.SecondaryStresses
{
    public class AsWelded : ISecondaryStressCalculation
    {
        public double Qm(SecondaryStressContainer _ssc, double appropriateYield)
        {
            return appropriateYield;
        }

        public double Qb(SecondaryStressContainer _ssc)
        {
            return 0;
        }
    }
}
