/*
 * Strategy that returns the stored secondary membrane and bending values straight from the
 * container and ignores the yield argument.
 */
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;

namespace VELVETRO.CYVAVIO.Calculations.Stresses.SecondaryStresses
{
    public class KnownStresses : ISecondaryStressCalculation
    {
        public double Qm(SecondaryStressContainer _ssc, double appropriateYield)
        {
            return _ssc.Qm;
        }

        public double Qb(SecondaryStressContainer _ssc)
        {
            return _ssc.Qb;
        }
    }
}
