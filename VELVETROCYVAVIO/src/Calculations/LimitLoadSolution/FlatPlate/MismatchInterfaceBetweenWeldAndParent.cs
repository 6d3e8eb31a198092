/*
 * Computes mismatch-corrected limit load ratios for a flat plate under plane stress and plane
 * strain, and writes them into a shared Result under fixed keys. Each public entry takes the
 * undermatching branch when M is below 1 and the overmatching branch otherwise. psi and aow then
 * choose among closed-form expressions. Results must be assigned before either entry runs, since
 * the parameterless constructor leaves it null.
 */
using System;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    /// <summary>
    /// Mismatch calculations when weld has been assessed with properties of the relevant parent material
    /// </summary>
    public class MismatchInterfaceBetweenWeldAndParent: IMismatch
    {
        public Result Results { get; set; }

        public MismatchInterfaceBetweenWeldAndParent()
        {}
        public MismatchInterfaceBetweenWeldAndParent(Result results)
        {
            Results = results;
        }

        public void MismatchPlaneStress(double psi, double M, double aow)
        {
            if (M < 1.0)
                UnderMatchingStress(psi, M);
            else
                OverMatchingStress(psi, M, aow);            
        }
        private void UnderMatchingStress(double psi, double M)
        {
            // With M = 0.5 the exponential term is about exp(-9.26), which is negligible, so o1 is
            // about 0.5475.
            double o1 = M * (1.095 - 0.095 * Math.Exp(-1.0 * (1.0 - M) / (0.108 * M)));
            if (psi > 1.0)
            {
                // For psi above 1 the formula value is kept only under the unrestricted key, and
                // the main stress key receives M itself.
                this.Results.AddResult("Lr FeM/FeP (Stress no restrictions)", o1);
                o1 = M;
            }

            this.Results.AddResult("Lr FeM/FeP (Stress)", o1);
        }    
        private void OverMatchingStress(double psi, double M, double aow)
        {
            double o1 = 1.095 - 0.095 * Math.Exp((1.0 - M) / 0.108);
            this.Results.AddResult("Lr FeM[7]/FeP (Stress)", o1);

            // A net-section ratio, e.g. aow = 0.5 gives 2.
            double o2 = 1.0 / (1.0 - aow);

            if (psi > 1.0)
            {
                this.Results.AddResult("Lr FeM/FeP (Stress no restrictions)", o2);
                // Above psi 1 the reported stress ratio is fixed at 1.0 regardless of o1 or o2.
                this.Results.AddResult("Lr FeM/FeP (Stress)", 1.0);
            }
            else
                this.Results.AddResult("Lr FeM/FeP (Stress)", Math.Min(o1, o2));
        }

        public void MismatchPlaneStrain(double psi, double M, double aow)
        {
            if (M < 1.0)
                UnderMatchingStrain(psi, M);            
            else
                OverMatchingStrain(psi, M, aow);            
        }
        private void UnderMatchingStrain(double psi, double M)
        {
            // Threshold on psi, e.g. M = 0.5 gives 2(1 - 0.586 × 0.5) ≈ 1.414.
            double LhsCond6 = 2.0 * (1 - (2 - Math.Sqrt(2)) * (1 - M));

            double Xe4 = 0;
            // The two pieces meet at M = 0.5, where both give 0.65.
            if (M <= 0.5)
                Xe4 = 1.3 * M;
            else
                Xe4 = M * (1 + 0.52 * ((1 - M) / (M)) - 0.22 * Math.Pow((1 - M) / (M), 2.0));

            double o1 = Xe4;

            if (psi > LhsCond6)
            {
                o1 = 1 - (1 - Xe4) * (1 / psi);
            }

            double ORHS8 = 0;
            // Piecewise cap in psi, each piece scaled by M.
            if (psi <= Math.Sqrt(2))
                ORHS8 = 1.3 * M;
            else if (psi <= 4.2)
                ORHS8 = M * (1.3 + 0.394 * (Math.Pow(psi - Math.Sqrt(2), 2) / psi) - 0.027 * (Math.Pow(psi - Math.Sqrt(3), 2) / psi));
            else if (psi <= 6.2)
                ORHS8 = M * (2.881 - 4.123 / psi);
            else
                ORHS8 = M * (1.294 + 0.125 * psi + 0.909 / psi);            

            this.Results.AddResult("Lr FeM/FeP (Strain)", Math.Min(o1, ORHS8));            
        }
        private void OverMatchingStrain(double psi, double M, double aow)
        {
            double Xe13 = 1.3;

            // At M = 2 the polynomial also gives 1.3, so the value stays continuous.
            if (M < 2.0)
                Xe13 = 1.0 + 0.52 * (M - 1) - 0.22 * Math.Pow(M - 1, 2.0);

            double o1 = Xe13;
            // For psi beyond √2, o1 decays from Xe13 toward (M + 24)/25, at a rate set by 4M - 1.
            if (psi > Math.Sqrt(2))
                o1 = (Xe13 - ((M + 24.0) / 25.0)) * Math.Exp(-1.0 * (psi - Math.Sqrt(2)) / (4.0 * M - 1.0)) + (M + 24.0) / 25.0;

            this.Results.AddResult("Lr FeM/FeP (Strain)", Math.Min(o1, (1.0 / (1.0 - aow))));


        }
    }
}
