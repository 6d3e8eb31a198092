using System;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.LimitLoadSolution.FlatPlate
{
    /// <summary>
    /// Embedded flaw: BS 7910 P.6.3 reference stress, plus R6 collapse solutions and an MJC921
    /// moment when VELVETROOnly is set.
    /// </summary>
    public class LLEmbedded : BaseLimitLoadSolution
    {
        public LLEmbedded(VELVETRO.CYVAVIO.ViewModel.Geometry.IVMFlaw _vm, MaterialProperties baseMaterial, MaterialProperties weldMaterial, VELVETRO.CYVAVIO.Calculations.Stresses.IPrimaryStress ps)
            : base(baseMaterial, weldMaterial)
        {
            this.ViewModel = _vm;
            this.Flaw = _vm.Flaw;
            this.PrimaryStresses = ps;
        }

        public LLEmbedded(MaterialProperties baseMaterial, MaterialProperties weldMaterial)
            : base(baseMaterial, weldMaterial)
        {
        }

        /// <summary>
        /// Pm from primary stresses model.
        /// P_b from primary stresses model.
        /// Adds the reference stress for Lr(Pm, P_b) to the results.
        /// </summary>
        internal override void CalculateResults()
        {
            BS7910_P_6_3(false);
            if (PrimaryStresses.ConsiderProofRelaxation)
            {
                BS7910_P_6_3(true);
            }

            // The R6 results use only the non-proof Pm, whatever the proof setting; MJC921 uses no
            // applied stress.
            if (BaseLimitLoadSolution.VELVETROOnly)
            {
                R6();
                MJC921();
            }

        }

        private void BS7910_P_6_3(bool proofTest)
        {
            var alphaDash = this.alpha();
            var Pm = this.PrimaryStresses.Pm(proofTest);
            var Pb = this.PrimaryStresses.Pb(proofTest);
            var stressLabel = proofTest ? "Lr σref Proof" : "Lr σref";
            this.Results.AddResult("Lr α\"", alphaDash);
            // Example with p = 0, Pb = 0, α = 0.2, Pm = 100: denominator 0.64, 3Pmα = 60, result
            // (60 + √61200)/1.92 ≈ 160.1 before the factor. With α = 0 it returns Pm.
            var denominator = System.Math.Pow(1 - alphaDash, 2) + 4 * (alphaDash * this.Flaw.p / this.Flaw.B);
            var numerator = 3 * Pm * alphaDash; 
            var result = Pb + numerator + (System.Math.Sqrt((System.Math.Pow(Pb + numerator, 2)) + 9 * System.Math.Pow(Pm, 2) * denominator));
            result /= 3 * denominator;
            result *= this.PrimaryStresses.ReferenceStressFactor();
            this.Results.AddResult(stressLabel, result);
        }



        /// <summary>
        /// Computes and records the intermediate values of the mr921 equation 29 moment; no Lr is
        /// derived here.
        /// </summary>
        private void MJC921()
        {
            // Arc of crack, link between a and semi-ellipse axis.
            double theta = this.Flaw.c / this.Flaw.R;

            // Reference length of 20 mm, expressed in inches for US units.
            double referenceLength = 20.0;
            if (this.ViewModel.UnitScheme == UnitSystem.US)
            {
                referenceLength = 0.7874015748031497;
            }

            // Effective width is the smaller of 2c + πB√(R/20 mm) and a quarter circumference,
            // πR/2.
            double Weff = Math.Min((2 * this.Flaw.c) + (Math.PI * this.Flaw.B * Math.Sqrt(this.Flaw.R / referenceLength)), (Math.PI * this.Flaw.R) / 2);

            var yos = this.ViewModel.a + this.Flaw.p; // yos
            // M divides by both yis and yos, so a + p must lie strictly between 0 and B.
            var yis = this.Flaw.B - (this.ViewModel.a + this.Flaw.p);

            double M = (this.ViewModel.a * this.Flaw.c) / (Weff * this.Flaw.B) * (yis / yos + yos / yis);

            double phi1;
            // The two fits do not meet at M = 0.04: they give 0.524 and 0.516 before θ is added.
            if (M <= 0.04)
            {
                phi1 = -7.4 * M + 0.82 + theta;
            }
            else
            {
                phi1 = -4.1 * M + 0.68 + theta;
            }

            var phi2 = Math.PI - phi1 + ((2 * this.ViewModel.a * theta) / this.Flaw.B);

            // A and B are defined only when cos φ1 differs from cos φ2.
            double cos1MinusCos2 = Math.Cos(phi1) - Math.Cos(phi2);
            double A_ = 2.0 / cos1MinusCos2;
            double B_ = -1.0 * (Math.Cos(phi1) + Math.Cos(phi2)) / cos1MinusCos2;

            double MJC = 0.5 * A_ * (phi2 - phi1);

            MJC -= 2.0 * this.ViewModel.a / this.Flaw.B * Math.Sin(theta);
            MJC += Math.Sin(phi1) + Math.Sin(phi2);
            MJC += 0.25 * A_ * (Math.Sin(2.0 * phi2) - Math.Sin(2.0 * phi1));
            MJC += B_ * (Math.Sin(phi2) - Math.Sin(phi1));

            // Scales the dimensionless MJC by 2B·R² and the base-material yield strength.
            double MJCyoff = MJC * 2 * this.Flaw.B * TensileViewModel.BaseMaterial.YieldStrength * Math.Pow(this.Flaw.R, 2.0);

            // Add intermediate results to the Results
            this.Results.AddResult("Lr θ (mr921 8.2 eq29)", theta);
            this.Results.AddResult("Lr Weff (mr921 8.2 eq29)", Weff);
            this.Results.AddResult("Lr M (mr921 8.2 eq29)", M);
            this.Results.AddResult("Lr φ1 (mr921 8.2 eq29)", phi1);
            this.Results.AddResult("Lr φ2 (mr921 8.2 eq29)", phi2);
            this.Results.AddResult("Lr A (mr921 8.2 eq29)", A_);
            this.Results.AddResult("Lr B (mr921 8.2 eq29)", B_);
            this.Results.AddResult("Lr MJC (mr921 8.2 eq29)", MJC);
            this.Results.AddResult("Lr MJ2BE0.5% (mr921 8.2 eq29)", MJCyoff);
        }

        /// <summary>
        /// R6 global and local collapse solutions for an embedded flaw.
        /// The key input parameters are:
        /// a = crack depth
        /// c = flaw half length
        /// B = wall thickness
        /// W = plate width
        /// yoff = (B/2) - a - p
        /// </summary>
        private void R6()
        {
            // Variables that are required to be calculated
            var alpha = this.ViewModel.a/this.Flaw.B;
            var beta = 2 * this.Flaw.c /this.Flaw.W;
            // k is yoff. The solutions take it normalised as k/B, except fixed-grip global
            // collapse, which passes 0.
            var k = (this.Flaw.B / 2 - this.ViewModel.a - this.Flaw.p);
            var psi = this.Flaw.c/ this.Flaw.B;

            // β = 1 means 2c equals W. psi is then made so large that psi/(1 + psi) is effectively
            // 1 in the local solutions. The comparison is exact, so β just below 1 keeps the
            // finite c/B.
            if (beta == 1.0)
            {
                // Set psi to exceedingly high value
                psi = 1e99;
            }
            
            Results.AddResult("Lr" + " yoff", k);

            this.GlobalCollapsePinLoaded(alpha, beta, k / this.Flaw.B, psi, "Global collapse, pin-loaded");
            this.GlobalCollapsePinLoaded(alpha, beta, 0, psi, "Global collapse, fixed-grip tension");
            this.LocalCollapse_a(alpha, beta, k / this.Flaw.B, psi, "Local collapse, pin-loaded solution a");
            this.LocalCollapse_b(alpha, beta, k / this.Flaw.B, psi, "Local collapse, pin-loaded solution b");
            this.LocalCollapse_fixedGripTension(alpha, beta, k / this.Flaw.B, psi, "Local collapse, fixed-grip tension");
        }

        /// <summary>
        /// Work out alpha from the flaw depth, half length, thickness and width.
        /// </summary>
        /// <returns></returns>
        private double alpha()
        {
            // Wide branch example with a = 2, B = 10, c = 10 and W ≥ 40: 0.4/(1 + 1) = 0.2. The
            // narrow branch gives 4a/B·c/W.
            if (this.Flaw.W >= 2 * (this.Flaw.c + this.Flaw.B))
            {
                return (2 * this.ViewModel.a / this.Flaw.B) / (1 + this.Flaw.B / this.Flaw.c);
            }
            else // W < 2(c + t)
            {
                return (4 * this.ViewModel.a / this.Flaw.B) * (this.Flaw.c / this.Flaw.W);
            }
        }


        /// <summary>
        /// P_m is from a primary membrane stress.
        /// Since Lr(P_m, P_b) -> Lr(P_m) by holding P_b at zero.
        ///
        /// </summary>
        /// <param name="nL"> η_L from the appropriate solution </param>
        /// <returns></returns>
        private double LimitLoadLr(double nL) => this.PrimaryStresses.Pm(false) / (nL * TensileViewModel.BaseMaterial.YieldStrength);


        /// <summary>
        /// Local collapse for pin-loaded solution a 
        /// </summary>
        /// <param name="alpha"></param>
        /// <param name="beta"></param>
        /// <param name="k"></param>
        /// <param name="psi"></param>
        /// <param name="solution"></param>
        private void LocalCollapse_a(double alpha, double beta, double k, double psi, string solution)
        {
            // psi = c/t
            var lim = psi / (1 + psi);
            var invalid = 0.0;

            // Trigger Errors and set INVALID flag.
            if (alpha > (0.5 - k) || k < 0.0 || k >= 0.5 || beta >= lim)
            {
                invalid = 1.0;
                if (alpha > (0.5 - k))
                {
                    Results.AddError(new ErrorMessage(string.Format("Lr ηL ({0})", solution), "alpha > 0.5 - k", 0, ErrorLevel.Error));
                }

                if (k < 0.0 || k >= 0.5)
                {
                    Results.AddError(new ErrorMessage(string.Format("Lr ηL ({0})", solution), "k < 0 or k >= 0.5", 0, ErrorLevel.Error));
                }

                if (beta >= lim)
                {
                    Results.AddError(new ErrorMessage(string.Format("Lr ηL ({0})", solution), "Beta >= psi / 1 + psi", 0, ErrorLevel.Error));
                }
            }

            Results.AddResult(string.Format("Lr ({0}) INVALID Result (1 yes, 0 no)", solution), invalid);

            // With α = 0, c1 = 1 and A = 0, so ηL = 1/√1 = 1.
            var c1 = 1 - (8 * alpha * k) * lim - 4 * Math.Pow(alpha * lim, 2);
            Results.AddResult(string.Format("Lr c1 ({0})", solution), c1);
            Results.AddResult(string.Format("Lr k ({0})", solution), k);

            var A = alpha * lim;
            // If c1 + 4A² is negative, the square root gives NaN.
            var NL = c1 / ((2 * A) + Math.Sqrt((4 * Math.Pow(A, 2)) + c1));

            
            Results.AddResult(string.Format("Lr ηL ({0})", solution), NL);
            Results.AddResult(string.Format("Lr ({0})", solution), LimitLoadLr(NL));

        }

        /// <summary>
        /// Local collapse for pin-loaded solution b
        /// ligament.
        /// </summary>
        /// <param name="alpha"></param>
        /// <param name="beta"></param>
        /// <param name="k"></param>
        /// <param name="psi"></param>
        /// <param name="solution"></param>
        private void LocalCollapse_b(double alpha, double beta, double k, double psi, string solution)
        {
            var invalid = 0.0;
            // d is compared with lowercase w, a separate member from the W used elsewhere. Unlike
            // solution a, k is not range-checked here; k = 0.5 divides by zero in d and c2.
            var d = this.Flaw.B * (1 - (2 * alpha / (1 - 2 * k))) + this.Flaw.c;
            // Trigger Errors and set INVALID flag.
            if (this.Flaw.w <= d)
            {
                invalid = 1.0;
                this.Results.AddError(new ErrorMessage(string.Format("Lr ηL ({0})", solution), "w <= d", 0, ErrorLevel.Error));
            }

            this.Results.AddResult(string.Format("Lr ({0}) INVALID Result (1 yes, 0 no)", solution), invalid);

            var c2 = 1 - (2 * alpha / (1 - 2 * k));
            // As psi grows, ηL tends to c2; with psi = 1e99 it equals c2 to double precision.
            var NL = c2 * (1 + psi) / (c2 + psi);

            this.Results.AddResult(string.Format("Lr d ({0})", solution), d);
            this.Results.AddResult(string.Format("Lr ηL ({0})", solution), NL);
            this.Results.AddResult(string.Format("Lr ({0})", solution), LimitLoadLr(NL));
        }

        /// <summary>
        /// Local collapse fixed grip tension
        /// </summary>
        /// <param name="alpha"></param>
        /// <param name="beta"></param>
        /// <param name="k"></param>
        /// <param name="psi"></param>
        /// <param name="solution"></param>
        private void LocalCollapse_fixedGripTension(double alpha, double beta, double k, double psi, string solution)
        {
            // No validity checks or INVALID flag for this solution. E.g. α = 0.1, psi = 1 gives (1
            // + 0.8)/2 = 0.9.
            var NL = (1 + psi * (1 - 2 * alpha))/(1 + psi);

            this.Results.AddResult(string.Format("Lr ηL ({0})", solution), NL);
            this.Results.AddResult(string.Format("Lr ({0})", solution), LimitLoadLr(NL));
        }
        
        
        /// <summary>
        /// Global Collapse for pin loaded solution
        /// </summary>
        /// <param name="alpha"></param>
        /// <param name="beta"></param>
        /// <param name="k"></param>
        /// <param name="psi"></param>
        /// <param name="solution"></param>
        private void GlobalCollapsePinLoaded(double alpha, double beta, double k, double psi, string solution)
        {
            var invalid = 0.0;

            // Trigger Errors and set INVALID flag.
            if (alpha > 0.5 - k || k < 0.0 || k >= 0.5)
            {
                invalid = 1.0;
                if (alpha > (0.5 - k))
                {
                    this.Results.AddError(new ErrorMessage(string.Format("Lr ηL ({0})", solution), "alpha > 0.5 - k", 0, ErrorLevel.Error));
                }

                if (k < 0.0 || k >= 0.5)
                {
                    this.Results.AddError(new ErrorMessage(string.Format("Lr ηL ({0})", solution), "k < 0 or k >= 0.5", 0, ErrorLevel.Error));
                }
            }

            this.Results.AddResult(string.Format("Lr ({0}) INVALID Result (1 yes, 0 no)", solution), invalid);

            // Global c1 uses αβ where local solution a uses α·psi/(1 + psi); α = 0 again gives ηL
            // = 1.
            var c1 = 1 - (8 * alpha * beta * k) - 4 * Math.Pow(alpha * beta, 2);
            this.Results.AddResult(string.Format("Lr c1 ({0})", solution), c1);
            this.Results.AddResult(string.Format("Lr k ({0})", solution), k);

            var A = alpha * beta;
            var limLoadLow = c1 / (2 * A + Math.Sqrt(4 * Math.Pow(A, 2) + c1));
            this.Results.AddResult(string.Format("Lr ηL ({0})", solution), limLoadLow);
            this.Results.AddResult(string.Format("Lr ({0})", solution), LimitLoadLr(limLoadLow));
        }

        private void CalculateGlobalSolution(double alpha, double beta, double k, double lambda)
        {
            // There is some discrepancy with the naming decision chosen in the paper.
            // a1 is presented  the first forumla in section 2.1.1
            // using really generic names...
            // a1p is the lower value if the top
            var a1 = 1 - (8 * alpha * beta * k) - 4 * Math.Pow(alpha * beta, 2);
            var a1p = (1 - beta) * (1 - 4 * beta * Math.Pow(k, 2) / (1 - beta) - 4 * beta * Math.Pow(alpha, 2));

            var a2 = (k - lambda) * (1 - beta) + Math.Sqrt(Math.Pow(k - lambda, 2) * Math.Pow(1 - beta, 2) + (0.25 - Math.Pow(k, 2) + 2 * k * lambda));
            var a2p = 0.5 - k;

            this.Results.AddResult("Lr (Global) c1", a1);
            this.Results.AddResult("Lr (Global) c2", a1p);
            this.Results.AddResult("Lr (Global) a1", a2);
            this.Results.AddResult("Lr (Global) a2", a2p);

            // Figure 2.13 as a decision tree will determine what to return
            double NL = 0;
            if (alpha <= Math.Min(a2, a2p))
            {
                var A = lambda + alpha * beta;
                NL = a1 / (2 * A + Math.Sqrt(4 * Math.Pow(A, 2) + a1));
            }
            else if (a2 < alpha && alpha <= a2p)
            {
                var A = ((1 - beta) * lambda) + (beta * k);
                NL = a1p / (2 * A + Math.Sqrt(4 * Math.Pow(A, 2) + a1p));
            }
            else
            {
                Results.AddError(new ErrorMessage("Lr", "alpha > a2", 0, ErrorLevel.Error));
            }

            this.Results.AddResult("Lr N (Global)", NL);
            this.Results.AddResult("Lr B (Global)", NL * 4 * lambda);
        }

        private void CalculateLocalSolution(double alpha, double k, double psi, double lambda)
        {
            var a1 = 1 - (8 * alpha * psi * k) / (1 + psi) - 4 * Math.Pow(alpha * psi / (1 + psi), 2);
            var a1p = (1 / (1 + psi)) * (1 - 4 * psi * Math.Pow(k, 2) - 4 * psi * Math.Pow(alpha, 2) / (1 + psi));

            var a2 = (k - lambda) / (1 + psi) + Math.Sqrt(Math.Pow((k - lambda) / (1 + psi), 2) + (0.25 - Math.Pow(k, 2) + 2 * k * lambda));
            var a2p = 0.5 - k;

            this.Results.AddResult("Lr (Local) c1", a1);
            this.Results.AddResult("Lr (Local) c2", a1p);
            this.Results.AddResult("Lr (Local) a1", a2);
            this.Results.AddResult("Lr (Local) a2", a2p);

            // Figure 2.13 as a decision tree will determine what to return
            double NL = 0;
            if (alpha <= Math.Min(a2, a2p))
            {
                var A = lambda + alpha * psi / (1 + psi);
                NL = a1 / (2 * A + Math.Sqrt(4 * Math.Pow(A, 2) + a1));
            }
            else if (a2 < alpha && alpha <= a2p)
            {
                var A = lambda + k * psi / (1 + psi);
                NL = a1p / (2 * A + Math.Sqrt(4 * Math.Pow(A, 2) + a1p));
            }
            else
            {
                this.Results.AddError(new ErrorMessage("Lr", "alpha > a2", 0, ErrorLevel.Error));
            }

            this.Results.AddResult("Lr N (Local)", NL);
            this.Results.AddResult("Lr B (Local)", NL * 4 * lambda);
        }
    }
}
