/*
 * Secondary-stress contract over a SecondaryStressContainer. It offers Calculate and two
 * relaxation steps: one from a reference stress with base MaterialProperties, one from a
 * reference-to-flow stress ratio with a yield value. It also has getters for plain, relaxed and
 * proof values, and getter-only TryRelaxation and UseWeightFunction switches.
 */
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;
using VELVETRO.CYVAVIO.DataModel.Material;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    public interface ISecondaryStress
    {
        void Calculate();
        void CalculateRelaxedValue(double refStress, MaterialProperties _baseMaterial);
        void CalculateProofRelaxedValue(double refStressOverFlowStress, double appropriateYield);
        double Qm();
        double Qb();
        double Qtm();
        double Qtb();
        double QmRelaxed();
        double QmProof();
        SecondaryStressContainer SecondaryStresses
        {
            get;
            set;
        }
        bool TryRelaxation
        {
            get;
        }
        
        bool UseWeightFunction
        {
            get;
        }
        
    }
}
