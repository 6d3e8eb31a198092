/*
 * Contract for a primary-stress calculator tied to a flaw through FlawViewModel. Calculate takes
 * PrimaryStressSettings. Six stress getters each come in two forms: one with no parameters and one
 * taking a proof-tested flag. Alongside them sit Ktm, Ktb, a reference stress factor, Sigma(u),
 * arrays across the section and the flaw, pressures and a parameter check. Implementations also
 * hold the PrimaryStressContainer and ProofTested data, and expose getter-only proof-relaxation
 * and weight-function switches.
 */
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;
using VELVETRO.CYVAVIO.DataModel.SafetyFactors;
using VELVETRO.CYVAVIO.DataModel.Material;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    public interface IPrimaryStress
    {
        void Calculate(PrimaryStressSettings psettings);
        double Pm(bool _proofTested);
        double Pb(bool _proofTested);
        double Pma(bool _proofTested);
        double Pbl(bool _proofTested);
        double Pmp(bool _proofTested);
        double Pmb(bool _proofTested);
        double Pm();
        double Pb();
        double Pma();
        double Pbl();
        double Pmp();
        double Pmb();
        double Ktm();
        double Ktb();
        double ReferenceStressFactor();
        double Sigma(double u);
        double[] PAcrossSection();
        double[] PAcrossFlaw(double a, double B);
        PrimaryStressContainer PrimaryStresses
        {
            get;
            set;
        }
        ProofTested ProofStresses
        {
            get;
            set;
        }
        bool ConsiderProofRelaxation
        {
            get;
        }
        IVMFlaw FlawViewModel
        {
            get;
            set;
        }
        bool UseWeightFunction
        {
            get;
        }
        double CrackFacePressure();
        double Pressure();
        ErrorList CheckParameters();
    }
}
