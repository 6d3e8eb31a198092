/*
 * Computes the two Mk factors, Mkm and Mkb, for a flaw from closed-form curve fits in the ratios
 * a/B, a/c (or c/a) and L/B. All of these are read from the shared flaw view model. Calculate
 * first runs CheckValues, which gathers the view model's own parameter errors plus range errors
 * for the three ratios, and it stops if any error is present. Otherwise Mkm and Mkb each choose
 * one of two formula sets depending on Theta. Each records every intermediate g and f term and its
 * unclamped value in Results, then returns the value floored at 1.0. CheckValues(AssessmentCase)
 * swaps in the case's geometry, so it must run before Calculate for that case to be the one
 * computed.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.Mk {
    public class Mk3D : BaseMk, ICalculation {
        /// <summary>
        /// Shared with the caller, and every helper rereads a, c, B, L and Theta from it, so
        /// replacing its Flaw changes what the next Calculate computes.
        /// </summary>
        private readonly IVMFlaw _vmflaw;

        public Mk3D(IVMFlaw vmflaw) {
            this._vmflaw = vmflaw;
        }

        private Mk3D() { }
        #region ICalculation Members

        public void Calculate() {
            // Results are cleared first, so a failed check leaves only its errors and no stale Mkm
            // or Mkb from an earlier run.
            this.Results.Clear();
            this.Results.AddErrors(this.CheckValues());
            if (this.Results.Errors.Count > 0) return; //check values did not pass

            // Mkm runs before Mkb, and each call finishes before its AddResult, so each factor's
            // intermediates appear in Results ahead of its final value.
            this.Results.AddResult("Mkm({0})", this._vmflaw.Flaw.Theta, this.Mkm(), false);
            this.Results.AddResult("Mkb({0})", this._vmflaw.Flaw.Theta, this.Mkb(), false);
            this.OnResultsReady();
        }

        public ErrorList CheckValues(AssessmentCase acase) {
            // This replaces the flaw held by the shared view model beyond this check, so a
            // following Calculate works on this case's geometry.
            this._vmflaw.Flaw = acase.GeometryData;
            return this.CheckValues();
        }

        public override ErrorList CheckValues() {
            ErrorList result = new ErrorList();
            ErrorList flawOK = this._vmflaw.CheckParameters();
            if (flawOK != null) result.AddRange(flawOK);
            // The ratios are formed even when the parameter check above reported errors. A zero B
            // or c gives an infinite or NaN ratio, and a NaN compares false on both sides, so it
            // adds no range error below.
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            double aC = this._vmflaw.a / this._vmflaw.Flaw.c;
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;

            // Ranges are inclusive, so L/B = 0.5 or 2.75 passes and 0.49 fails. Each failing ratio
            // adds its own error that quotes the actual value.
            if (lB < 0.5 || lB > 2.75)
                result.AddUniqueError(new ErrorMessage("Mk", $"0.5 <= L/B <= 2.75  (L/B = {lB})", 0, ErrorLevel.Error));
            if (aC < 0.1 || aC > 1.0)
                result.AddUniqueError(new ErrorMessage("Mk", $"0.1 <= a/c <= 1  (a/c = {aC})", 0, ErrorLevel.Error));
            if (aB < 0.005 || aB > 1.0)
                result.AddUniqueError(new ErrorMessage("Mk", $"0.005 <= a/B <= 1  (a/B = {aB})", 0, ErrorLevel.Error));
            return result;
        }
        #endregion

        #region Helper methods

        private double Mkm() {
            double mkm = 0.0;

            // Theta exactly 0.0 selects the product of the three *Surface fits, and any other
            // value, even 1e-9, selects the sum of f1, f2 and f3.
            if (this._vmflaw.Flaw.Theta == 0.0)
                mkm = this.f1Surface() * this.f2Surface() * this.f3Surface();
            else
                mkm = this.f1() + this.f2() + this.f3();

            // The unclamped value is logged before flooring: an unrestricted 0.85 is logged as
            // 0.85 but returned as 1.0, while 1.32 is returned unchanged.
            this.Results.AddResult("Mkm({0})-unrestricted", this._vmflaw.Flaw.Theta, mkm);
            if (mkm >= 1.0) return mkm;
            else {
                mkm = 1.0;
                return mkm;
            }
        }

        private double f1Surface() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            // Unlike the non-zero-Theta fits, this one works in c/a, and with a/c held to 0.1..1
            // by CheckValues, c/a lies in 1..10.
            double cA = this._vmflaw.Flaw.c / this._vmflaw.a;
            double f1 = 0.0;
            double g1 = 0.0078157 * Math.Pow(cA, 2.0) - 0.070664 * cA + 1.8508;
            double g2 = -0.000054546 * Math.Pow(lB, 2.0) + 0.00013651 * lB - 0.00047844;
            double g3 = 0.00049192 * Math.Pow(lB, 2.0) - 0.0013595 * lB + 0.0114;
            double g4 = 0.0071654 * Math.Pow(lB, 2.0) - 0.033399 * lB - 0.25064;
            double g5 = -0.01864 * Math.Pow(cA, 2.0) + 0.24311 * cA - 1.7644;
            double g6 = -0.0016713 * Math.Pow(lB, 2.0) + 0.0090620 * lB - 0.016479;
            double g7 = -0.0031615 * Math.Pow(lB, 2.0) - 0.010944 * lB + 0.13967;
            double g8 = -0.045206 * Math.Pow(lB, 3.0) + 0.3238 * Math.Pow(lB, 2.0) - 0.68935 * lB + 1.4954;

            // These labels reuse names that f1 and f3 also write (Mkm g1, g5 and others), but only
            // one branch runs per Mkm call, so they do not collide within one run.
            this.Results.AddResult("Mkm({0}) g1", this._vmflaw.Flaw.Theta, g1);
            this.Results.AddResult("Mkm({0}) g2", this._vmflaw.Flaw.Theta, g2);
            this.Results.AddResult("Mkm({0}) g3", this._vmflaw.Flaw.Theta, g3);
            this.Results.AddResult("Mkm({0}) g4", this._vmflaw.Flaw.Theta, g4);
            this.Results.AddResult("Mkm({0}) g5", this._vmflaw.Flaw.Theta, g5);
            this.Results.AddResult("Mkm({0}) g6", this._vmflaw.Flaw.Theta, g6);
            this.Results.AddResult("Mkm({0}) g7", this._vmflaw.Flaw.Theta, g7);
            this.Results.AddResult("Mkm({0}) g8", this._vmflaw.Flaw.Theta, g8);

            // f1 = g1·(a/B)^p + g5·(1 − a/B)^q, where p and q are quadratics in c/a whose
            // coefficients g2–g4 and g6–g8 depend on L/B. At a/B = 1, which CheckValues allows,
            // the second base is 0, which gives 0 for q > 0 and infinity for q < 0.
            f1 = g1 * Math.Pow(aB, (g2 * Math.Pow(cA, 2.0) + g3 * cA + g4));
            f1 += g5 * Math.Pow(1.0 - aB, (g6 * Math.Pow(cA, 2.0) + g7 * cA + g8));


            this.Results.AddResult("Mkm({0}) f1", this._vmflaw.Flaw.Theta, f1);
            return f1;
        }
        private double f2Surface() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double aC = this._vmflaw.a / this._vmflaw.Flaw.c;
            double f2 = 0.0;
            // g9 and g10 are the exponents of a/B and 1 − a/B below. g10 is large: at a/c = 0.5 it
            // is about 66.4, so with a/B = 0.1 the second term is 0.27449·0.9^66.4 ≈ 0.00025 and
            // the first term dominates.
            double g9 = -0.25473 * Math.Pow(aC, 2.0) + 0.40928 * aC + 0.0021892;
            double g10 = 37.423 * Math.Pow(aC, 2.0) - 15.741 * aC + 64.903;

            Results.AddResult("Mkm({0}) g9", this._vmflaw.Flaw.Theta, g9);
            Results.AddResult("Mkm({0}) g10", this._vmflaw.Flaw.Theta, g10);

            // The leading factor is a quadratic in a/c, scaled by (a/B)^g9 before the (1 − a/B)
            // term is added.
            f2 = -0.28639 * Math.Pow(aC, 2.0) + 0.35411 * aC + 1.643;
            f2 *= Math.Pow(aB, g9);
            f2 += 0.27449 * Math.Pow(1.0 - aB, g10);

            this.Results.AddResult("Mkm({0}) f2", this._vmflaw.Flaw.Theta, f2);
            return f2;
        }
        private double f3Surface() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            double aC = this._vmflaw.a / this._vmflaw.Flaw.c;
            double f3 = 0.0;
            double g11 = -0.10553 * Math.Pow(lB, 3.0) + 0.59894 * Math.Pow(lB, 2.0) - 1.0942 * lB - 1.265;
            double g12 = 0.043891 * Math.Pow(lB, 3.0) - 0.24898 * Math.Pow(lB, 2.0) + 0.44732 * lB + 0.60136;
            double g13 = -0.011411 * Math.Pow(aC, 2.0) + 0.0043695 * aC + 0.51732;

            Results.AddResult("Mkm({0}) g11", this._vmflaw.Flaw.Theta, g11);
            Results.AddResult("Mkm({0}) g12", this._vmflaw.Flaw.Theta, g12);
            Results.AddResult("Mkm({0}) g13", this._vmflaw.Flaw.Theta, g13);

            // f3 = g11·(a/B)^0.75429 + g12·e^((a/B)^g13), with g11 and g12 cubics in L/B and g13 a
            // quadratic in a/c.
            f3 = g11 * Math.Pow(aB, 0.75429) + g12 * Math.Exp(Math.Pow(aB, g13));

            this.Results.AddResult("Mkm({0}) f3", this._vmflaw.Flaw.Theta, f3);
            return f3;
        }

        private double f1() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double aC = this._vmflaw.a / this._vmflaw.Flaw.c;
            double f1 = 0.0;
            double g1 = -1.0343 * Math.Pow(aC, 2.0) - 0.15657 * aC + 1.3409;
            // g2 uses a negative power of a/c, which CheckValues keeps at 0.1 or more before
            // Calculate reaches this point.
            double g2 = 1.3218 * Math.Pow(aC, -0.61153);
            double g3 = -0.87238 * aC + 1.2788;
            double g4 = -0.4619 * Math.Pow(aC, 3.0) + 0.6709 * Math.Pow(aC, 2.0) - 0.37571 * aC + 4.6511;

            Results.AddResult("Mkm({0}) g1", this._vmflaw.Flaw.Theta, g1);
            Results.AddResult("Mkm({0}) g2", this._vmflaw.Flaw.Theta, g2);
            Results.AddResult("Mkm({0}) g3", this._vmflaw.Flaw.Theta, g3);
            Results.AddResult("Mkm({0}) g4", this._vmflaw.Flaw.Theta, g4);



            // f1 = 0.43358·(a/B)^(g1 + (g2·a/B)^g3) + 0.93163·e^((a/B)^−0.050966) + g4, where all
            // the g terms depend only on a/c.
            f1 = 0.43358 * Math.Pow(aB, g1 + Math.Pow(g2 * aB, g3));
            f1 += 0.93163 * Math.Exp(Math.Pow(aB, -0.050966));
            f1 += g4;

            Results.AddResult("Mkm({0}) f1", this._vmflaw.Flaw.Theta, f1);
            return f1;
        }
        private double f2() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double f2 = 0.0;
            // The (1 − a/B)^176.4199 term is negligible except at very small a/B. At a/B = 0.5 it
            // is about 0, leaving 2.8141·0.5^(−0.0537) ≈ 2.92, and at a/B = 1 f2 is exactly
            // 2.8141.
            f2 = -0.21521 * Math.Pow(1.0 - aB, 176.4199);
            f2 += 2.8141 * Math.Pow(aB, -0.1074 * aB);

            Results.AddResult("Mkm({0}) f2", this._vmflaw.Flaw.Theta, f2);
            return f2;
        }
        private double f3() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            double f3 = 0.0;
            // g5–g8 depend only on L/B, and f3 = 0.33994·(a/B)^g5 + 1.9493·(a/B)^0.23003 +
            // g6·(a/B)² + g7·a/B + g8.
            double g5 = -0.015647 * Math.Pow(lB, 3.0) + 0.090889 * Math.Pow(lB, 2.0) - 0.17180 * lB - 0.24587;
            double g6 = -0.20136 * Math.Pow(lB, 2.0) + 0.93311 * lB - 0.41496;
            double g7 = 0.20188 * Math.Pow(lB, 2.0) - 0.97857 * lB + 0.068225;
            double g8 = -0.027338 * Math.Pow(lB, 2.0) + 0.12551 * lB - 11.218;

            Results.AddResult("Mkm({0}) g5", this._vmflaw.Flaw.Theta, g5);
            Results.AddResult("Mkm({0}) g6", this._vmflaw.Flaw.Theta, g6);
            Results.AddResult("Mkm({0}) g7", this._vmflaw.Flaw.Theta, g7);
            Results.AddResult("Mkm({0}) g8", this._vmflaw.Flaw.Theta, g8);

            f3 = 0.33994 * Math.Pow(aB, g5);
            f3 += 1.9493 * Math.Pow(aB, 0.23003);
            f3 += g6 * Math.Pow(aB, 2.0);
            f3 += g7 * aB;
            f3 += g8;

            Results.AddResult("Mkm({0}) f3", this._vmflaw.Flaw.Theta, f3);
            return f3;
        }

        private double Mkb() {
            double mkb = 0.0;

            // Same Theta == 0.0 switch and floor of 1.0 as Mkm, but with its own coefficient sets,
            // and its intermediates are labelled Mkb.
            if (this._vmflaw.Flaw.Theta == 0.0)
                mkb = this.f1bSurface() * this.f2bSurface() * this.f3bSurface();
            else
                mkb = this.f1b() + this.f2b() + this.f3b();

            this.Results.AddResult("Mkb({0})-unrestricted", this._vmflaw.Flaw.Theta, mkb);
            if (mkb >= 1.0) return mkb;
            else {
                mkb = 1.0;
                return mkb;
            }
        }
        private double f1bSurface() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            double cA = this._vmflaw.Flaw.c / this._vmflaw.a;
            double f1 = 0.0;
            double g1 = 0.0023232 * Math.Pow(cA, 2.0) - 0.00037156 * cA + 4.5985;
            double g2 = -0.000044010 * Math.Pow(lB, 2.0) + 0.00014425 * lB - 0.00086706;
            double g3 = 0.00039951 * Math.Pow(lB, 2.0) - 0.0013715 * lB + 0.014251;
            double g4 = 0.0046169 * Math.Pow(lB, 2.0) - 0.017917 * lB - 0.16335;
            double g5 = -0.018524 * Math.Pow(cA, 2.0) + 0.2781 * cA - 5.4253;
            double g6 = -0.00037981 * Math.Pow(lB, 2.0) + 0.0025078 * lB + 0.00014693;
            double g7 = -0.0038508 * Math.Pow(lB, 2.0) + 0.0023212 * lB - 0.026862;
            double g8 = -0.011911 * Math.Pow(lB, 3.0) + 0.082625 * Math.Pow(lB, 2.0) - 0.16086 * lB + 1.2302;
            // Unlike f1Surface, this fit adds a ninth term g9, a cubic in a/B, after the two power
            // terms.
            double g9 = 0.27798 * Math.Pow(aB, 3.0) - 1.2144 * Math.Pow(aB, 2.0) - 2.468 * aB + 0.099981;

            Results.AddResult("Mkb({0}) g1", this._vmflaw.Flaw.Theta, g1);
            Results.AddResult("Mkb({0}) g2", this._vmflaw.Flaw.Theta, g2);
            Results.AddResult("Mkb({0}) g3", this._vmflaw.Flaw.Theta, g3);
            Results.AddResult("Mkb({0}) g4", this._vmflaw.Flaw.Theta, g4);
            Results.AddResult("Mkb({0}) g5", this._vmflaw.Flaw.Theta, g5);
            Results.AddResult("Mkb({0}) g6", this._vmflaw.Flaw.Theta, g6);
            Results.AddResult("Mkb({0}) g7", this._vmflaw.Flaw.Theta, g7);
            Results.AddResult("Mkb({0}) g8", this._vmflaw.Flaw.Theta, g8);
            Results.AddResult("Mkb({0}) g9", this._vmflaw.Flaw.Theta, g9);

            f1 = g1 * Math.Pow(aB, (g2 * Math.Pow(cA, 2.0) + g3 * cA + g4));
            f1 = f1 + g5 * Math.Pow(1.0 - aB, (g6 * Math.Pow(cA, 2.0) + g7 * cA + g8)) + g9;

            Results.AddResult("Mkb({0}) f1", this._vmflaw.Flaw.Theta, f1);
            return f1;
        }
        private double f2bSurface() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double aC = this._vmflaw.a / this._vmflaw.Flaw.c;
            double f2 = 0.0;
            double g10 = -0.25922 * Math.Pow(aC, 2.0) + 0.39566 * aC + 0.011759;
            // Same form as f2Surface with its own coefficients. g11 runs from about 42.7 at a/c =
            // 0.1 to about 99.4 at a/c = 1, so the (1 − a/B) term is again small except at small
            // a/B.
            double g11 = 6.5974 * Math.Pow(aC, 2.0) + 55.787 * aC + 37.053;

            Results.AddResult("Mkb({0}) g10", this._vmflaw.Flaw.Theta, g10);
            Results.AddResult("Mkb({0}) g11", this._vmflaw.Flaw.Theta, g11);

            f2 = -0.35006 * Math.Pow(aC, 2.0) + 0.40768 * aC + 1.7053;
            f2 *= Math.Pow(aB, g10);
            f2 += 0.24988 * Math.Pow(1.0 - aB, g11);

            Results.AddResult("Mkb({0}) f2", this._vmflaw.Flaw.Theta, f2);
            return f2;
        }
        private double f3bSurface() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            double aC = this._vmflaw.a / this._vmflaw.Flaw.c;
            double f3 = 0.0;
            double g12 = -0.14895 * Math.Pow(lB, 3.0) + 0.81526 * Math.Pow(lB, 2.0) - 1.4795 * lB - 0.89808;
            double g13 = 0.055459 * Math.Pow(lB, 3.0) - 0.3018 * Math.Pow(lB, 2.0) + 0.54154 * lB + 0.53433;
            double g14 = -0.013430 * Math.Pow(aC, 2.0) + 0.0066702 * aC + 0.75939;

            Results.AddResult("Mkb({0}) g12", this._vmflaw.Flaw.Theta, g12);
            Results.AddResult("Mkb({0}) g13", this._vmflaw.Flaw.Theta, g13);
            Results.AddResult("Mkb({0}) g14", this._vmflaw.Flaw.Theta, g14);

            // f3 = g12·(a/B)^0.94761 + g13·e^((a/B)^g14), with g12 and g13 cubics in L/B and g14 a
            // quadratic in a/c.
            f3 = g12 * Math.Pow(aB, 0.94761) + g13 * Math.Exp(Math.Pow(aB, g14));

            Results.AddResult("Mkb({0}) f3", this._vmflaw.Flaw.Theta, f3);
            return f3;
        }
        private double f1b() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double aC = this._vmflaw.a / this._vmflaw.Flaw.c;
            double f1 = 0.0;
            double g1 = -0.014992 * Math.Pow(aC, 2.0) - 0.021401 * aC - 0.23851;
            // g2 is about 0.61775/(a/c)^1.0278, so it grows as a/c falls, reaching about 6.6 at
            // a/c = 0.1.
            double g2 = 0.61775 * Math.Pow(aC, -1.0278);
            double g3 = 0.00013242 * aC - 1.4744;
            double g4 = -0.28783 * Math.Pow(aC, 3.0) + 0.58706 * Math.Pow(aC, 2.0) - 0.37198 * aC - 0.89887;

            Results.AddResult("Mkb({0}) g1", this._vmflaw.Flaw.Theta, g1);
            Results.AddResult("Mkb({0}) g2", this._vmflaw.Flaw.Theta, g2);
            Results.AddResult("Mkb({0}) g3", this._vmflaw.Flaw.Theta, g3);
            Results.AddResult("Mkb({0}) g4", this._vmflaw.Flaw.Theta, g4);



            f1 = 0.065916 * Math.Pow(aB, g1 + Math.Pow(g2 * aB, g3));
            f1 = f1 + 0.52086 * Math.Exp(Math.Pow(aB, -0.10364)) + g4;

            Results.AddResult("Mkb({0}) f1", this._vmflaw.Flaw.Theta, f1);
            return f1;
        }
        private double f2b() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double f2 = 0.0;
            double g5 = -17.195 * Math.Pow(aB, 2.0) + 12.468 * aB - 0.51662;

            Results.AddResult("Mkb({0}) g5", this._vmflaw.Flaw.Theta, g5);

            // g5 is a quadratic in a/B, so both terms here depend only on a/B and f2 ignores a/c
            // and L/B.
            f2 = -0.021950 * Math.Pow(1.0 - aB, 2.8086) + 0.021403 * Math.Pow(aB, g5);

            Results.AddResult("Mkb({0}) f2", this._vmflaw.Flaw.Theta, f2);
            return f2;
        }
        private double f3b() {
            double aB = this._vmflaw.a / this._vmflaw.Flaw.B;
            double lB = this._vmflaw.Flaw.L / this._vmflaw.Flaw.B;
            double f3 = 0.0;
            double g6 = -0.059798 * Math.Pow(lB, 3.0) + 0.38091 * Math.Pow(lB, 2.0) - 0.8022037 * lB + 0.31906;
            double g7 = -0.35848 * Math.Pow(lB, 2.0) + 1.3975 * lB - 1.7535;
            double g8 = 0.31288 * Math.Pow(lB, 2.0) - 1.3599 * lB + 1.6611;
            double g9 = -0.0014701 * Math.Pow(lB, 2.0) - 0.0025074 * lB - 0.0089846;

            Results.AddResult("Mkb({0}) g6", this._vmflaw.Flaw.Theta, g6);
            Results.AddResult("Mkb({0}) g7", this._vmflaw.Flaw.Theta, g7);
            Results.AddResult("Mkb({0}) g8", this._vmflaw.Flaw.Theta, g8);
            Results.AddResult("Mkb({0}) g9", this._vmflaw.Flaw.Theta, g9);

            // Same form as f3, but here the (a/B)^−0.20077 term is subtracted.
            f3 = 0.23344 * Math.Pow(aB, g6);
            f3 -= 0.14827 * Math.Pow(aB, -0.20077);
            f3 += g7 * Math.Pow(aB, 2.0);
            f3 += g8 * aB;
            f3 += g9;

            Results.AddResult("Mkb({0}) f3", this._vmflaw.Flaw.Theta, f3);
            return f3;
        }
        #endregion
    }
}
