/*
 * Computes limit-load and reference-stress results for a flat plate with a through-thickness flaw,
 * and writes each value into Results by string key. CalculateResults runs Table P5-1, runs it
 * again for proof-test stresses when relaxation is considered, and adds the N.30/N.31 values when
 * VELVETROOnly is set. It stops there unless a Mismatch object exists. With Mismatch and weld
 * material present, it derives matched and mismatched limit loads and chooses the final Lr by the
 * view model's mismatch solution.
 */
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using static System.Math;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    /// <summary>
    /// Uses Table P5-1, ViewModel.Area for the applied force, and a ligament-to-h ratio as the
    /// first mismatch argument.
    /// </summary>
    public class LLThroughThickness : BaseLimitLoadSolution
    {
        public LLThroughThickness(IVMFlaw _vmTT, MaterialProperties baseMaterial, MaterialProperties weldMaterial, IPrimaryStress ps) : base(baseMaterial, weldMaterial)
        {
            ViewModel = _vmTT;
            Flaw = _vmTT.Flaw;
            PrimaryStresses = ps;
        }

        /// <summary>
        /// Leaves ViewModel, Flaw and PrimaryStresses unset.
        /// </summary>
        public LLThroughThickness(MaterialProperties baseMaterial, MaterialProperties weldMaterial) : base(baseMaterial, weldMaterial) { }

        internal override void CalculateResults()
        {
            BS7910_Solution_P_5_1(false);
            if (PrimaryStresses.ConsiderProofRelaxation)
            {
                BS7910_Solution_P_5_1(true);
            }

            if (VELVETROOnly)
            {
                double alpha = ViewModel.a / Flaw.W;
                double z = PrimaryStresses.Pm() * Sqrt(3);
                // N.30 and N.31 are stored only for 0 < 2a/W ≤ 0.6; N.Used is 30 below 0.5 and 31
                // from 0.5 up. Example: a = 20, W = 100, Pm = 100 gives 2α = 0.4, N.30 ≈ 86.6,
                // N.31 ≈ 57.7 and N.Used = 30.
                if (2 * alpha <= .6 && 2 * alpha > 0)
                {
                    Results.AddResult("Lr N.30", z / 2);
                    Results.AddResult("Lr N.31", (z / 2) * ((2 * alpha) / (1 - 2 * alpha)));
                    Results.AddResult("Lr N.Used", 2 * alpha < .5 ? 30d : 31d);
                }
            }

            // Without Mismatch nothing more is written, not even "Lr ReM". Past this point
            // Mismatch is non-null, so the else branch below runs only when the weld material is
            // missing.
            if (Mismatch == null)
            {
                return;
            }

            double F0 = PrimaryStresses.Pm() * ViewModel.Area;
            // psi is the half-ligament W/2 − a divided by Flaw.h.
            double psi = (Flaw.W / 2 - ViewModel.a) / Flaw.h;

            if (TensileViewModel.WeldMaterial != null && Mismatch != null)
            {
                Results.AddResult("Lr ψ", psi);

                double M = TensileViewModel.WeldMaterial.YieldStrength / TensileViewModel.BaseMaterial.YieldStrength;
                Results.AddResult("Lr M", M);
                // These calls must run before the "Lr FeM/FeP" lookups below, which expect those
                // ratios to be in Results.
                Mismatch.MismatchPlaneStress(psi, M, ViewModel.a / (Flaw.W / 2));
                Mismatch.MismatchPlaneStrain(psi, M, ViewModel.a / (Flaw.W / 2));

                double FeP_stress = 2.0 * Flaw.B * (Flaw.W / 2 - ViewModel.a) * TensileViewModel.BaseMaterial.YieldStrength;
                double FeP_strain = 4 / Sqrt(3) * Flaw.B * (Flaw.W / 2 - ViewModel.a) * TensileViewModel.BaseMaterial.YieldStrength;

                Results.AddResult("Lr FeP (Stress)", FeP_stress);
                Results.AddResult("Lr FeP (Strain)", FeP_strain);

                Results.AddResult("Lr FeM (Stress)", FeP_stress * Results.dResults["Lr FeM/FeP (Stress)"]);
                Results.AddResult("Lr FeM (Strain)", FeP_strain * Results.dResults["Lr FeM/FeP (Strain)"]);

                Results.AddResult("Lr (Stress)", F0 / (FeP_stress * Results.dResults["Lr FeM/FeP (Stress)"]));
                Results.AddResult("Lr (Strain)", F0 / (FeP_strain * Results.dResults["Lr FeM/FeP (Strain)"]));
                // The reported mismatch Lr divides the chosen state's Lr by the reference stress
                // factor; any setting other than PlaneStrain uses the plane-stress result.
                if (ViewModel.MismatchSolution == MismatchSolution.PlaneStrain)
                {
                    Results.AddResult("Lr (Mismatch)", Results.dResults["Lr (Strain)"] / PrimaryStresses.ReferenceStressFactor());
                }
                else
                {
                    Results.AddResult("Lr (Mismatch)", Results.dResults["Lr (Stress)"] / PrimaryStresses.ReferenceStressFactor());
                }
            }
            else
            {
                Results.AddResult("Lr ReM", TensileViewModel.BaseMaterial.YieldStrength);
            }
        }

        private void BS7910_Solution_P_5_1(bool proofTest)
        {
            double Pm = PrimaryStresses.Pm(proofTest);
            double Pb = PrimaryStresses.Pb(proofTest);
            string fieldPrefix = proofTest ? "Lr σref Proof" : "Lr σref";

            // lambda = 2a/W, taken from the view model. σref = (Pb + √(Pb² + 9Pm²)) / (3(1 − λ))
            // times the factor; for example, Pm = 100, Pb = 0 and λ = 0.4 give 300/1.8 ≈ 166.7.
            // There is no bending-restraint choice here.
            double lambda = 2.0 * ViewModel.a / ViewModel.W;
            double result = Pb + Sqrt(Pow(Pb, 2) + (9.0 * Pow(Pm, 2)));
            result /= 3.0 * (1.0 - lambda);
            result *= PrimaryStresses.ReferenceStressFactor();
            Results.AddResult(fieldPrefix, result);
        }

        /// <summary>
        /// NL = 1 − beta, and Lr = Pm/(NL·base yield) when stresses are set; a negative beta writes
        /// nothing.
        /// </summary>
        private void PlaneStress(double beta)
        {
            if (beta >= 0)
            {
                double NL_1 = 1.0 - beta;
                Results.AddResult("LrN (Stress)", NL_1);
                if (PrimaryStresses != null)
                {
                    Results.AddResult("Lr (Stress)", PrimaryStresses.Pm() / (NL_1 * TensileViewModel.BaseMaterial.YieldStrength));
                }
            }
        }

        /// <summary>
        /// NL = gamma(1 − beta), accepted only for 0 ≤ beta &lt; 1, which keeps 1 − beta above
        /// zero.
        /// </summary>
        private void PlaneStrain(double beta, double gamma)
        {
            if (beta >= 0 && beta < 1)
            {
                double NL_2 = gamma * (1.0 - beta);
                Results.AddResult("LrN (Strain)", NL_2);
                if (PrimaryStresses != null)
                {
                    Results.AddResult("Lr (Strain)", PrimaryStresses.Pm() / (NL_2 * TensileViewModel.BaseMaterial.YieldStrength));
                }
            }
        }
    }
}
