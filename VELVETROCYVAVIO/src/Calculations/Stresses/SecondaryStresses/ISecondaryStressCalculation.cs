/*
 * Computes Qm and Qb from a SecondaryStressContainer; only the Qm method also takes a yield value.
 */
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;

namespace VELVETRO.CYVAVIO.Calculations.Stresses.SecondaryStresses
{
    public interface ISecondaryStressCalculation
    {
        double Qm(SecondaryStressContainer _ssc, double appropriateYield);
        double Qb(SecondaryStressContainer _ssc);
    }
}
