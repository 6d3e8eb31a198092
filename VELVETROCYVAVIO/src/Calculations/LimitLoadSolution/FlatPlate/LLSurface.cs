/*
 * Computes limit-load and reference-stress results for a flat plate with a surface flaw, and
 * stores each value in Results under a string key. CalculateResults is the entry point. It always
 * runs Table P6-1, adds the R6 global and local solutions and a closed-form Lr when VELVETROOnly
 * is set, then takes either the weld-mismatch path or records the base yield. Crack depth a comes
 * from ViewModel and B, W, w, c from Flaw; only the four-argument constructor sets these and
 * PrimaryStresses. The mismatch path reads ratios from Results that the Mismatch calls must
 * already have stored.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Types;
using static System.Math;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    /// <summary>
    /// Limit-load and reference-stress results for a flat plate with a surface flaw. BS 7910 Table
    /// P6-1 always runs. The R6 global and local solutions and the report equation run only when
    /// VELVETROOnly is set. Mismatch results need both weld material and a Mismatch object.
    /// </summary>
    public class LLSurface : BaseLimitLoadSolution
    {
        /// <summary>
        /// Binds the flaw view model, its Flaw and the primary stresses that CalculateResults
        /// reads; the materials go to the base class.
        /// </summary>
        public LLSurface(IVMFlaw _vm, MaterialProperties baseMaterial, MaterialProperties weldMaterial, IPrimaryStress ps) : base(baseMaterial, weldMaterial)
        {
            ViewModel = _vm;
            Flaw = _vm.Flaw;
            PrimaryStresses = ps;
        }

        /// <summary>
        /// Leaves ViewModel, Flaw and PrimaryStresses unassigned, so they must be set some other
        /// way before CalculateResults runs.
        /// </summary>
        public LLSurface(MaterialProperties baseMaterial, MaterialProperties weldMaterial) : base(baseMaterial, weldMaterial) { }

        internal override void CalculateResults()
        {
            // Here alpha is c/B, which is passed as the first argument to both mismatch calls; it
            // differs from the a/B that the R6 methods call alpha.
            double alpha = Flaw.c / Flaw.B;
            // F0 is the applied membrane force Pm·W·B, the numerator of the mismatch Lr values
            // below.
            double F0 = PrimaryStresses.Pm() * Flaw.W * Flaw.B;

            BS7910Solution();
            if (VELVETROOnly)
            {
                R6Solution();
                //Equation 3 from VELVETRO report 30169
                double alpha_prime1 = ViewModel.a / Flaw.B;
                double omega1 = 2 * Flaw.c / Flaw.W;
                double d1 = alpha_prime1 * omega1;
                double d3 = alpha_prime1 * d1;
                // Worked case: a/B = 0.5 and 2c/W = 0.4 give d1 = 0.2 and d3 = 0.1, so Lr = √(0.2
                // − 0.4 + 1) − 0.2 ≈ 0.694.
                Results.AddResult("Lr 30169 Eq.3", Sqrt(2 * d3 - 2 * d1 + 1) - d1);
            }
            if (TensileViewModel.WeldMaterial != null && Mismatch != null)
            {
                // M is the weld-to-base yield strength ratio, so M = 1 means the two materials are
                // matched.
                double M = TensileViewModel.WeldMaterial.YieldStrength / TensileViewModel.BaseMaterial.YieldStrength;
                Results.AddResult("Lr M", M);
                // The third argument is a over the half-width W/2. Both calls must run before the
                // lookups of "Lr FeM/FeP (Stress)" and "(Strain)" below, which expect those ratios
                // to be in Results by then.
                Mismatch.MismatchPlaneStress(alpha, M, ViewModel.a / (Flaw.W / 2));
                Mismatch.MismatchPlaneStrain(alpha, M, ViewModel.a / (Flaw.W / 2));

                // Matched limit load on the ligament B·(W/2 − a) at base yield; the plane-strain
                // form is the plane-stress value times 2/√3 ≈ 1.155.
                double FeP_stress = 2.0 * Flaw.B * (Flaw.W / 2 - ViewModel.a) * TensileViewModel.BaseMaterial.YieldStrength;
                double FeP_strain = 4 / Sqrt(3) * Flaw.B * (Flaw.W / 2 - ViewModel.a) * TensileViewModel.BaseMaterial.YieldStrength;

                Results.AddResult("Lr FeP (Stress)", FeP_stress);
                Results.AddResult("Lr FeP (Strain)", FeP_strain);

                // The mismatched load FeM is FeP times the stored ratio, and each Lr below is
                // F0/FeM for that stress state.
                Results.AddResult("Lr FeM (Stress)", FeP_stress * Results.dResults["Lr FeM/FeP (Stress)"]);
                Results.AddResult("Lr FeM (Strain)", FeP_strain * Results.dResults["Lr FeM/FeP (Strain)"]);

                Results.AddResult("Lr (Stress)", F0 / (FeP_stress * Results.dResults["Lr FeM/FeP (Stress)"]));
                Results.AddResult("Lr (Strain)", F0 / (FeP_strain * Results.dResults["Lr FeM/FeP (Strain)"]));
            }
            else
            {
                // Reached when either the weld material or Mismatch is missing; only the base
                // yield strength is recorded.
                Results.AddResult("Lr ReM", TensileViewModel.BaseMaterial.YieldStrength);
            }
        }

        /// <summary>
        /// Effective depth ratio for Table P6-1: (a/B)(2c/W) when W &lt; 2(c + B), else (a/B)/(1 +
        /// B/c). At W = 2(c + B) both equal (a/B)·c/(c + B), so the switch is continuous. Example:
        /// a = 5, B = 10, c = 20, W = 100 takes the wide branch, giving 0.5/1.5 ≈ 0.333; with W =
        /// 50 the narrow branch gives 0.5·0.8 = 0.4.
        /// </summary>
        protected virtual double alphaprime2()
        {
            double alphaprime = 0;

            if (Flaw.W < 2 * (Flaw.c + Flaw.B))
            {
                alphaprime = 2 * ViewModel.a / Flaw.B * (Flaw.c / Flaw.W);
            }
            else
            {
                alphaprime = ViewModel.a / Flaw.B / (1 + Flaw.B / Flaw.c);
            }

            return alphaprime;
        }

        private void R6Solution()
        {
            double alpha = ViewModel.a / Flaw.B;
            // beta divides by Flaw.w, a separate member from the Flaw.W used elsewhere.
            double beta = Flaw.c / Flaw.w;
            double alpha_temp = alpha * beta;
            // lambda is Pb/(6Pm) and is computed before the zero check. With Pm = 0,
            // floating-point division yields infinity or NaN rather than throwing, and the early
            // return below keeps that value out of both solutions.
            double lambda = PrimaryStresses.Pb() / (6 * PrimaryStresses.Pm());
            double psi = Flaw.c / Flaw.B;

            if (PrimaryStresses.Pm() == 0)
            {
                Results.AddResult("Lr warning for R6 Global", "Pure bending - lamda tends to infinity so solution tends to 0");
                return;
            }
            GlobalSolution(alpha, beta, lambda);
            LocalSolution(alpha, psi, lambda);
        }

        /// <summary>
        /// Stores results under the plain keys first, then repeats them under "Proof" keys using
        /// proof-test stresses when proof relaxation is considered.
        /// </summary>
        protected virtual void BS7910Solution()
        {
            /* Table P6-1 BS7910 2013 */
             
            BS7910_Solution_P_6_1(false);
            if (PrimaryStresses.ConsiderProofRelaxation)
            {
                BS7910_Solution_P_6_1(true);
            }
        }

        private void BS7910_Solution_P_6_1(bool proofTest)
        {
            double alpha_prime2 = alphaprime2();
            Results.AddResult("Lr α\"", alpha_prime2);
            // lam2 = 1 − α'' is the remaining ligament fraction; both formulas divide by d = 3(1 −
            // α'')², which is zero when α'' = 1.
            double lam2 = 1 - alpha_prime2;
            double Pm = PrimaryStresses.Pm(proofTest);
            double Pb = PrimaryStresses.Pb(proofTest);
            string fieldPrefix = proofTest ? "Lr σref Proof" : "Lr σref";
            string fieldNegligible = proofTest ? "Lr σref (Negligible) Proof" : "Lr σref (Negligible)";
            string fieldNormal = proofTest ? "Lr σref (Normal) Proof " : "Lr σref (Normal)";

            double dunder = 9 * Pow(Pm, 2) * Pow(lam2, 2);
            double temp = 0;

            double d = 3.0 * Pow(1 - alpha_prime2, 2);

            // Normal restraint: σref = (Pb + √(Pb² + 9Pm²(1 − α'')²)) / (3(1 − α'')²), then
            // scaled. With Pm = 100, Pb = 0 and α'' = 0.2, the root is √57600 = 240, d = 1.92 and
            // σref = 125 before scaling.
            temp = (Pb + Sqrt(Pow(Pb, 2) + dunder)) / d;
            temp = temp * PrimaryStresses.ReferenceStressFactor();
            Results.AddResult(fieldNormal, temp);
            // Both variants are always stored under their own keys; the plain σref key receives a
            // variant only when Flaw.BendingRestraint equals that variant's value.
            if (Flaw.BendingRestraint == BendingRestraint.normal)
            {
                Results.AddResult(fieldPrefix, temp);
            }

            double numerator = 3.0 * Pm * alpha_prime2;
            // Negligible restraint adds 3Pm·α'' to the bending term. With the same numbers: (60 +
            // √61200) / 1.92 ≈ 307.4 / 1.92 ≈ 160.1.
            temp = (Pb + numerator + Sqrt(Pow(Pb + numerator, 2.0) + dunder)) / d;
            temp = temp * PrimaryStresses.ReferenceStressFactor();
            Results.AddResult(fieldNegligible, temp);
            if (Flaw.BendingRestraint == BendingRestraint.negligible)
            {
                Results.AddResult(fieldPrefix, temp);
            }
        }

        /// <summary>
        /// R6 global solution in normalised form. d1 serves flaws shallower than the boundary depth
        /// alpha0 and d2 serves deeper ones. nL is scaled to mL = 4λ·nL and to the forces NL and
        /// ML. With λ = 0, alpha0 = 0.5 + 0.5 = 1. Then alpha = 0.5, beta = 0.2 gives d1 = 0.81 +
        /// 0.08 = 0.89 and nL = 0.89/(0.1 + √0.9) ≈ 0.849.
        /// </summary>
        protected virtual void GlobalSolution(double alpha, double beta, double lambda)
        {
            double alpha_temp = alpha * beta;
            double parA = 1 - alpha_temp;
            double parC = 1.0 - beta;

            double d1 = Pow(parA, 2) + 2 * Pow(alpha, 2) * beta * parC;
            double d2 = parA * (2.0 - parA / parC) + 2.0 * alpha_temp * (1.0 - alpha);
            double alpha0 = -1.0 * (lambda - 0.5) + Sqrt(Pow(lambda - 0.5, 2) + lambda / (1.0 - 0.5 * beta));

            double result = 0;
            double d3 = 2.0 * lambda;

            if (alpha < alpha0)
            {
                result = d1 / (d3 + alpha_temp + Sqrt(Pow(d3 + alpha_temp, 2) + d1));
            }
            else
            {
                // The deep branch divides by parC = 1 − beta, so beta = 1 makes it undefined.
                double temp = beta * ((1 - alpha) / parC);
                result = d2 / (d3 + temp + Sqrt(Pow(d3 + temp, 2) + d2 / parC));
            }
            Results.AddResult("Lr R6.IV.1.7.1 (Global) α", alpha);
            Results.AddResult("Lr R6.IV.1.7.1 (Global) β", beta);
            Results.AddResult("Lr R6.IV.1.7.1 (Global) λ", lambda);
            Results.AddResult("Lr R6.IV.1.7.1 (Global) d1", d1);
            Results.AddResult("Lr R6.IV.1.7.1 (Global) d2", d2);
            Results.AddResult("Lr R6.IV.1.7.1 (Global) a0", alpha0);
            Results.AddResult("Lr R6.IV.1.7.1 nL (Global)", result);
            Results.AddResult("Lr R6.IV.1.7.1 mL (Global)", result * 4.0 * lambda);
            // NL uses Flaw.W, while ML uses Flaw.w together with B².
            Results.AddResult("Lr R6.IV.1.7.1 NL (Global)", result * Flaw.W * Flaw.B * TensileViewModel.BaseMaterial.YieldStrength);
            Results.AddResult("Lr R6.IV.1.7.1 ML (Global)", result * 2.0 * lambda * Flaw.w * Pow(Flaw.B, 2) * TensileViewModel.BaseMaterial.YieldStrength);
        }

        /// <summary>
        /// R6 local solution, with the same structure as the global one but with psi = c/B in place
        /// of beta and parC = 1 + psi. λ = 0 again gives alpha0 = 1. Example: alpha = 0.5, psi = 2
        /// gives d1 = (2/3)² + 1/9 ≈ 0.556 and nL = 0.556/(1/3 + √0.667) ≈ 0.483.
        /// </summary>
        protected virtual void LocalSolution(double alpha, double psi, double lambda)
        {
            double alpha_temp = alpha * psi;
            double eta = psi * (1 - alpha);
            double parC = 1.0 + psi;

            double d1 = Pow(1 - alpha_temp / parC, 2.0);
            double parA = 1 - alpha_temp / parC;
            // d1 is built in two steps: the squared term above, then this depth term is added.
            d1 = d1 + 2.0 * Pow(alpha, 2) * psi / Pow(parC, 2);
            double d2 = parA * (1.0 - eta) + 2.0 * alpha * eta / parC;
            double alpha0 = -1.0 * (lambda - 0.5) + Sqrt(Pow(lambda - 0.5, 2) + 2.0 * parC * lambda / (2.0 + psi));

            double result = 0;
            double d3 = 2.0 * lambda;

            if (alpha < alpha0)
            {
                result = d1 / (d3 + alpha_temp / parC + Sqrt(Pow(d3 + alpha_temp / parC, 2) + d1));
            }
            else
            {
                result = d2 / (d3 + eta + Sqrt(Pow(d3 + eta, 2) + d2 * parC));
            }
            Results.AddResult("Lr R6.IV.1.7.2 (Local) α", alpha);
            Results.AddResult("Lr R6.IV.1.7.2 (Local) ϕ", psi);
            Results.AddResult("Lr R6.IV.1.7.2 (Local) λ", lambda);
            Results.AddResult("Lr R6.IV.1.7.2 (Local) d1", d1);
            Results.AddResult("Lr R6.IV.1.7.2 (Local) d2", d2);
            Results.AddResult("Lr R6.IV.1.7.2 (Local) a0", alpha0);
            Results.AddResult("Lr R6.IV.1.7.2 nL (Local)", result);
            Results.AddResult("Lr R6.IV.1.7.2 mL (Local)", result * 4.0 * lambda);
            Results.AddResult("Lr R6.IV.1.7.2 NL (Local)", result * Flaw.W * Flaw.B * TensileViewModel.BaseMaterial.YieldStrength);
            Results.AddResult("Lr R6.IV.1.7.2 ML (Local)", result * 2.0 * lambda * Flaw.w * Pow(Flaw.B, 2) * TensileViewModel.BaseMaterial.YieldStrength);
        }
    }
}
