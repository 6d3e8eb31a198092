/*
 * Mismatch limit-load contract: void plane-stress and plane-strain methods take psi, M and aow,
 * next to a settable Results property.
 */
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    public interface IMismatch
    {
        Result Results
        {
            get;
            set;
        }
        void MismatchPlaneStress(double psi, double M, double aow);
        void MismatchPlaneStrain(double psi, double M, double aow);
    }
}
