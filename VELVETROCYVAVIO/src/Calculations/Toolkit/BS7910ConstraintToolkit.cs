/*
 * Computes βT factors for the Annex N table selected on a BS7910ConstraintToolkitData object,
 * writing them back into that object. Calculate stores the object, derives alpha, then dispatches
 * on Table to one CalculateN* method, which fills BetaT and ResultName pairwise. N1–N7 and N10
 * evaluate one polynomial per result in a depth ratio. N8 and N9 weight even powers of a/B with
 * cubics in a/c and an alpha factor. N11 and N12 take coefficients quadratic in c/(πr), chosen by
 * r/B band, and scale them by a factor xi. All helpers read the shared _tkdata field, so Calculate
 * must set it first.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;
using MathNet.Numerics;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class BS7910ConstraintToolkit
    {
        /// <summary>
        /// Caller-owned data object: inputs are read from it and alpha, BetaT and ResultName are
        /// written into it. It is null until the first Calculate call, and every property below
        /// dereferences it.
        /// </summary>
        private BS7910ConstraintToolkitData _tkdata;

        private double a {
            get { return _tkdata.a; }
        }

        private double c {
            get { return _tkdata.c; }
        }

        private double B {
            get { return _tkdata.B; }
        }

        private double W {
            get { return _tkdata.W; }
        }

        private double r {
            get { return _tkdata.R; }
        }

        /// <summary>
        /// r reduced by half of B; for r = 100 and B = 10 it is 95, so ri/B = 9.5. Only
        /// CalculateN10 uses it.
        /// </summary>
        private double ri {
            get { return r - (B / 2.0); }
        }

        public void Calculate(BS7910ConstraintToolkitData tkdata)
        {
            _tkdata = tkdata;
            // Must come before the dispatch because BTN8 and BTN9 read alpha back from _tkdata. It
            // is written for every table, including NotSet, although only the N8 and N9 paths use
            // it.
            _tkdata.alpha = Alpha();

            // NotSet, and any Table value with no case here, leaves BetaT and ResultName
            // untouched, so values from an earlier run on the same object remain.
            switch (_tkdata.Table)
            {
                case AnnexNTable.NotSet:
                    break;
                case AnnexNTable.N1:
                    CalculateN1();
                    break;
                case AnnexNTable.N2:
                    CalculateN2();
                    break;
                case AnnexNTable.N3:
                    CalculateN3();
                    break;
                case AnnexNTable.N4:
                    CalculateN4();
                    break;
                case AnnexNTable.N5:
                    CalculateN5();
                    break;
                case AnnexNTable.N6:
                    CalculateN6();
                    break;
                case AnnexNTable.N7:
                    CalculateN7();
                    break;
                case AnnexNTable.N8:
                    CalculateN8();
                    break;
                case AnnexNTable.N9:
                    CalculateN9();
                    break;
                case AnnexNTable.N10:
                    CalculateN10();
                    break;
                case AnnexNTable.N11:
                    CalculateN11();
                    break;                    
                case AnnexNTable.N12:
                    CalculateN12();
                    break;
            }
        }

        /// <summary>
        /// Annex N Table N1
        /// </summary>
        private void CalculateN1()
        {
            // Both arrays are rebuilt with the same length so that ResultName[i] labels BetaT[i].
            _tkdata.BetaT = new double[2];
            _tkdata.ResultName = new string[2];

            _tkdata.ResultName[0] = "βT (2H/W = 1)";
            _tkdata.ResultName[1] = "βT (2H/W > 1.5)";

            // Polynomial.Evaluate takes coefficients lowest power first, so this is −1.1547 +
            // 1.1476x − 2.4091x² + 4.0590x³ − 1.9907x⁴ with x = 2a/W. For a = 5 and W = 50, x =
            // 0.2 and the result is about −0.9923.
            _tkdata.BetaT[0] = Polynomial.Evaluate(
                2.0 * _tkdata.a / _tkdata.W,
                new double[] { -1.1547, 1.1476, -2.4091, 4.0590, -1.9907 }
            );

            // Same argument as the first entry. At a = 0 both curves give the shared constant
            // −1.1547; they differ only in the higher-order coefficients.
            _tkdata.BetaT[1] = Polynomial.Evaluate(
                2.0 * _tkdata.a / _tkdata.W,
                new double[] { -1.1547, 1.1511, -0.7826, 0.4751, -0.1761 }
            );
        }

        /// <summary>
        /// Annex N Table N2
        /// </summary>
        private void CalculateN2()
        {
            _tkdata.BetaT = new double[2];
            _tkdata.ResultName = new string[2];

            _tkdata.ResultName[0] = "βT (2H/W = 1)";
            _tkdata.ResultName[1] = "βT (2H/W > 1.5)";

            // Both N2 curves have a zero constant term, so βT is 0 when a = 0 and grows from there
            // with 2a/W.
            _tkdata.BetaT[0] = Polynomial.Evaluate(
                2.0 * _tkdata.a / _tkdata.W,
                new double[] { 0.0000, -0.3642, 2.4230, -16.1560, 18.6060 }
            );

            _tkdata.BetaT[1] = Polynomial.Evaluate(
                2.0 * _tkdata.a / _tkdata.W,
                new double[] { 0.0000, -0.2777, 2.6472, -12.4990, 12.1220 }
            );
        }

        /// <summary>
        /// Annex N Table N3
        /// </summary>
        private void CalculateN3()
        {
            _tkdata.BetaT = new double[1];
            _tkdata.ResultName = new string[1];

            _tkdata.ResultName[0] = "βT (2H/W = 2)";

            // Single result, again as a quartic in 2a/W.
            _tkdata.BetaT[0] = Polynomial.Evaluate(
                2.0 * _tkdata.a / _tkdata.W,
                new double[] { -0.5889, -0.0097, 1.1103, -1.3852, 0.6573 }
            );
        }

        /// <summary>
        /// Annex N Table N4
        /// </summary>
        private void CalculateN4()
        {
            _tkdata.BetaT = new double[3];
            _tkdata.ResultName = new string[3];

            _tkdata.ResultName[0] = "βT (SENT Pin Loading H/W = 6)";
            _tkdata.ResultName[1] = "βT (SENT Fixed Grip H/W = 6)";
            _tkdata.ResultName[2] = "βT (SENT Fixed Grip H/W = 2.5)";

            // Unlike N1–N3, the argument here is a/W, not 2a/W. All three curves share the
            // constant −0.5889, so they coincide at a = 0.
            _tkdata.BetaT[0] = Polynomial.Evaluate(
                _tkdata.a / _tkdata.W,
                new double[] { -0.5889, -0.0128, 0.5512, 4.6510, -4.6703 }
            );
            
            _tkdata.BetaT[1] = Polynomial.Evaluate(
                _tkdata.a / _tkdata.W,
                new double[] { -0.5889, 0.0930, 0.9194, -0.4032, 0.5566 }
            );

            _tkdata.BetaT[2] = Polynomial.Evaluate(
                _tkdata.a / _tkdata.W,
                new double[] { -0.5889, 0.1022, 1.5888, -2.7591, 1.4230 }
            );
        }

        /// <summary>
        /// Annex N Table N5
        /// </summary>
        private void CalculateN5()
        {
            _tkdata.BetaT = new double[1];
            _tkdata.ResultName = new string[1];

            _tkdata.ResultName[0] = "βT";

            // Single quartic in a/W.
            _tkdata.BetaT[0] = Polynomial.Evaluate(
                _tkdata.a / _tkdata.W,
                new double[] { -0.8833, 2.8825, 0.5863, -5.7069, 3.5896 }
            );
        }

        /// <summary>
        /// Annex N Table N6
        /// </summary>
        private void CalculateN6()
        {
            _tkdata.BetaT = new double[1];
            _tkdata.ResultName = new string[1];

            _tkdata.ResultName[0] = "βT";

            // Seven coefficients make this a sixth-degree polynomial in a/W, lowest power first.
            _tkdata.BetaT[0] = Polynomial.Evaluate(
                _tkdata.a / _tkdata.W,
                new double[] { -0.7887, -0.1795, 32.9014, -153.4500, 316.1100, -308.4700, 115.1800 }
            );
        }

        /// <summary>
        /// Annex N Table N7
        /// </summary>
        private void CalculateN7()
        {
            _tkdata.BetaT = new double[1];
            _tkdata.ResultName = new string[1];

            _tkdata.ResultName[0] = "βT";

            // Also sixth degree in a/W; the constant term −4.64 is its value at a = 0.
            _tkdata.BetaT[0] = Polynomial.Evaluate(
                _tkdata.a / _tkdata.W,
                new double[] { -4.6400, 40.3020, -117.4500, 150.8400, -52.0430, -61.0800, 45.3910 }
            );
        }

        /// <summary>
        /// Annex N Table N8
        /// </summary>
        private void CalculateN8()
        {
            _tkdata.BetaT = new double[3];
            _tkdata.ResultName = new string[3];

            _tkdata.ResultName[0] = "βT (deepest point of flaw)";
            _tkdata.ResultName[1] = "βT (surface of flaw)";
            _tkdata.ResultName[2] = "βT (middle point of flaw)";

            // Each entry gets its own set of a/c cubics but is combined through BTN8, so all three
            // depend on the alpha stored at the start of Calculate. The index order matches the
            // labels above.
            _tkdata.BetaT[0]= BT90N8();
            _tkdata.BetaT[1] = BT5N8();
            _tkdata.BetaT[2] = BT45N8();
        }

        /// <summary>
        /// Annex N Table N9
        /// </summary>
        private void CalculateN9()
        {
            _tkdata.BetaT = new double[3];
            _tkdata.ResultName = new string[3];

            _tkdata.ResultName[0] = "βT (deepest point of flaw)";
            _tkdata.ResultName[1] = "βT (surface of flaw)";
            _tkdata.ResultName[2] = "βT (middle point of flaw)";

            // Same layout as N8, but combined through BTN9, whose multiplier uses (1 − alpha)
            // squared.
            _tkdata.BetaT[0] = BT90N9();
            _tkdata.BetaT[1] = BT5N9();
            _tkdata.BetaT[2] = BT45N9();

        }

        /// <summary>
        /// Annex N Table N10
        /// </summary>
        private void CalculateN10()
        {
            _tkdata.BetaT = new double[1];
            _tkdata.ResultName = new string[1];

            _tkdata.ResultName[0] = "βT [{0}]";

            // Bands are tested on ri/B, not r/B as in N11 and N12, and the first upper bound not
            // exceeded wins. For r = 100 and B = 10, ri/B = 9.5 selects the r/B = 10 set; ri/B
            // exactly 5 uses the r/B = 5 set.
            if (ri / B <= 2.5)
            {
                // The argument is a/B. All four sets share the constant −0.51, so βT is −0.51 at a
                // = 0 in every band.
                _tkdata.BetaT[0] = Polynomial.Evaluate(_tkdata.a / _tkdata.B,
                    new double[] { -0.51, -0.5247, 5.2871, -19.1030, 36.2940, -35.2420, 13.5360 }
                );

                _tkdata.ResultName[0] = "βT [r/B = 2.5]";
            }
            else if (ri / B <= 5)
            {
                _tkdata.BetaT[0] = Polynomial.Evaluate(_tkdata.a / _tkdata.B,
                    new double[] { -0.51, -0.4074, 4.0608, -13.7680, 27.0140, -28.0240, 11.3300 }
                );

                _tkdata.ResultName[0] = "βT [r/B = 5]";
            }
            else if (ri / B <= 10)
            {
                _tkdata.BetaT[0] = Polynomial.Evaluate(_tkdata.a / _tkdata.B,
                    new double[] { -0.51, -0.3490, 3.3111, -11.1110, 24.5880, -27.9360, 11.6870 }
                );

                _tkdata.ResultName[0] = "βT [r/B = 10]";
            }
            else if (ri / B <= 20)
            {
                _tkdata.BetaT[0] = Polynomial.Evaluate(_tkdata.a / _tkdata.B,
                    new double[] { -0.51, -0.3175, 2.7925, -9.3521, 23.0480, -26.8600, 10.8080 }
                );

                _tkdata.ResultName[0] = "βT [r/B = 20]";
            }
        }

        /// <summary>
        /// Annex N Table N11
        /// </summary>
        private void CalculateN11()
        {
            _tkdata.BetaT = new double[3];
            _tkdata.ResultName = new string[3];

            _tkdata.ResultName[0] = "βT (deepest point of flaw) [{0}]";
            _tkdata.ResultName[1] = "βT (surface of flaw) [{0}]";
            _tkdata.ResultName[2] = "βT (middle point of flaw) [{0}]";
            // The starting value is always replaced by the chain below.
            var ratioString = "r/B = 20";
            // These bands mirror those in N11_90, N11_5 and N11_45, so the label names the
            // coefficient set actually used: r/B = 7 gives "r/B = 10". Above 20 the label reads
            // "Out of range", and the N11_* calls further down then throw
            // ArgumentOutOfRangeException unless xi is NaN.
            if (r/B <= 5)
            {
                ratioString = "r/B = 5";
            }
            else if (r/B <= 10)
            {
                ratioString = "r/B = 10";
            }
            else if (r/B <= 20)
            {
                ratioString = "r/B = 20";
            }
            else
            {
                ratioString = "Out of range";
            }
            // Fills the {0} slot in each label before any βT is computed, so the labels are
            // already set if a later call throws.
            for (var i = 0; i < _tkdata.ResultName.Length; i++)
            {
                _tkdata.ResultName[i] = string.Format(_tkdata.ResultName[i], ratioString);
            }

           // xi = (1 − a/B)(π − (c/r)(a/B)) / (π(1 − a/B) + 2(a/B)·sin(c/r)), with c/r taken in
           // radians. At a = 0 this is π/π = 1. For a/B = 0.5 and c/r = 1 it is 1.3208 / 2.4123 ≈
           // 0.548.
           var xi = (1 - a / B) * (Math.PI - c / r * (a / B));
            xi = xi / (Math.PI * (1 - a / B) + 2 * (a / B) * Math.Sin(c / r));
            // NaN comes from 0/0 forms, for example a = B with c = 0, where both numerator and
            // denominator are zero. In that case all three βT become 0 and the N11_* methods,
            // including their range checks, are not called.
            if (double.IsNaN(xi))
            {
                for (var i = 0; i < 3; i++)
                {
                    _tkdata.BetaT[i] = 0;
                }
            }
            else
            {
               _tkdata.BetaT[0] = xi * N11_90();
                _tkdata.BetaT[1] = xi * N11_5();
                _tkdata.BetaT[2] = xi * N11_45();
            }
        }

        /// <summary>
        /// Annex N Table N12
        /// </summary>
        private void CalculateN12()
        {
            _tkdata.BetaT = new double[3];
            _tkdata.ResultName = new string[3];

            _tkdata.ResultName[0] = "βT (deepest point of flaw) [{0}]";
            _tkdata.ResultName[1] = "βT (surface of flaw) [{0}]";
            _tkdata.ResultName[2] = "βT (middle point of flaw) [{0}]";

            // Labels and r/B bands follow the same rules as in CalculateN11.
            var ratioString = "r/B = 20";
            if (r / B <= 5)
            {
                ratioString = "r/B = 5";
            }
            else if (r / B <= 10)
            {
                ratioString = "r/B = 10";
            }
            else if (r / B <= 20)
            {
                ratioString = "r/B = 20";
            }
            else
            {
                ratioString = "Out of range";
            }
            for (var i = 0; i < _tkdata.ResultName.Length; i++)
            {
                _tkdata.ResultName[i] = string.Format(_tkdata.ResultName[i], ratioString);
            }

            // Same xi as in CalculateN11; only the coefficient sets in N12_90, N12_5 and N12_45
            // differ.
            var xi = (1 - a / B) * (Math.PI - c / r * (a / B));
            xi = xi / (Math.PI * (1 - a / B) + 2 * (a / B) * Math.Sin(c / r));
            // A NaN xi zeroes all three results and skips the N12_* range checks, exactly as in
            // CalculateN11.
            if (double.IsNaN(xi))
            {
                for (var i = 0; i < 3; i++)
                {
                    _tkdata.BetaT[i] = 0;
                }
            }
            else
            {
                _tkdata.BetaT[0] = xi * N12_90();
                _tkdata.BetaT[1] = xi * N12_5();
                _tkdata.BetaT[2] = xi * N12_45();
            }


        }

        /// <summary>
        /// The split matches the W ≥ 2(c + B) condition. In the else branch, α = (2a/B)(c/W). For
        /// example, a = 5, B = 10, c = 20, W = 50 gives 2·0.5 · 0.4 = 0.4.
        /// </summary>
        private double Alpha()
        {
            var alpha = 0.0;
            // W exactly equal to 2(c + B) takes this first branch.
            if (W >= 2.0 * (c + B))
            {
                // For a = 5, B = 10, c = 20 and W = 100, W ≥ 60, so alpha = 0.5 / (1 + 0.5) ≈
                // 0.333.
                alpha = a / B / (1 + B / c);
            }
            else
            {
                alpha = 2.0 * a / B * (c / W);
            }

            return alpha;
        }

        private double BT90N8()
        {
            // Each coefficient is a cubic in a/c. x0 to x3 become the weights of (a/B)⁰, ², ⁴ and
            // ⁶ in BTN8.
            var x0 = Polynomial.Evaluate(a / c, new double[] { -0.581176, 0.429125, -0.670213, 0.290259 });
            var x1 = Polynomial.Evaluate(a / c, new double[] { 0.795958, -6.531190, 12.1073, -6.472940 });
            var x2 = Polynomial.Evaluate(a / c, new double[] { -4.70569, 28.4706, -51.1588, 27.3436 });
            var x3 = Polynomial.Evaluate(a / c, new double[] { 6.16031, -40.1692, 68.7053, -35.4684 });

            return BTN8(x0, x1, x2, x3);
        }

        private double BT5N8()
        {
            // Same construction as BT90N8, with the coefficient tables for the second result.
            var x0 = Polynomial.Evaluate(a / c, new double[] { 0.0620260, -1.496140, 0.943770, -0.153670 });
            var x1 = Polynomial.Evaluate(a / c, new double[] { 0.596870, -4.20270, 6.940220, -3.297650 });
            var x2 = Polynomial.Evaluate(a / c, new double[] { -0.0206400, 13.1854, -30.0220, 16.3561 });
            var x3 = Polynomial.Evaluate(a / c, new double[] { -7.823990, 19.5320, -14.4551, 3.365140 });

            return BTN8(x0, x1, x2, x3);
        }

        private double BT45N8()
        {
            // Same construction again, with the tables for the third result.
            var x0 = Polynomial.Evaluate(a / c, new double[] { -0.541934, 0.235102, -0.147745, -0.0892144 });
            var x1 = Polynomial.Evaluate(a / c, new double[] { 0.824373, -4.754130, 7.948420, -4.047420 });
            var x2 = Polynomial.Evaluate(a / c, new double[] { -7.404410, 42.3294, -68.7977, 34.1067 });
            var x3 = Polynomial.Evaluate(a / c, new double[] { 16.4950, -85.4066, 133.613, -65.1123 });

            return BTN8(x0, x1, x2, x3);
        }

        private double BTN8(double x0, double x1, double x2, double x3)
        {
            var _x = a / B;

            // Returns (1 − alpha)(x0 + x1·s² + x2·s⁴ + x3·s⁶) with s = a/B, so at a = 0 only (1 −
            // alpha)·x0 remains. For alpha = 0.4 the bracket is scaled by 0.6.
            return (1 - _tkdata.alpha) * (x0 + x1 * Math.Pow(_x, 2) + x2 * Math.Pow(_x, 4) + x3 * Math.Pow(_x, 6));
        }

        private double BT90N9()
        {
            // Cubics in a/c as in the N8 helpers, but with the N9 coefficient tables.
            var x0 = Polynomial.Evaluate(a / c, new double[] { -0.377580, 0.346823, -0.539154, 0.221408 });
            var x1 = Polynomial.Evaluate(a / c, new double[] { 4.611760, -5.353050, 9.460100, -5.032370 });
            var x2 = Polynomial.Evaluate(a / c, new double[] { -9.85178, 20.78600, -36.8869, 19.806 });
            var x3 = Polynomial.Evaluate(a / c, new double[] { 10.85840, -30.36720, 49.8859, -25.7138 });

            return BTN9(x0, x1, x2, x3);
        }

        private double BT5N9()
        {
            var x0 = Polynomial.Evaluate(a / c, new double[] { 0.0433442, -1.4636, 0.9700, -0.182882 });
            var x1 = Polynomial.Evaluate(a / c, new double[] { 0.787135, -5.06806, 8.63486, -4.13922 });
            var x2 = Polynomial.Evaluate(a / c, new double[] { -1.665730, 16.8231, -31.5732, 15.8310 });
            var x3 = Polynomial.Evaluate(a / c, new double[] { -2.80697, 1.64157, 6.2934700, -4.54519 });

            return BTN9(x0, x1, x2, x3);
        }

        private double BT45N9()
        {
            var x0 = Polynomial.Evaluate(a / c, new double[] { -0.387910, 0.129756, -0.0248056, -0.134278 });
            var x1 = Polynomial.Evaluate(a / c, new double[] { 3.035260, -2.16281, 2.874540, -1.223460 });
            var x2 = Polynomial.Evaluate(a / c,
                new double[] { -7.24926, 19.3245614, -30.9815, 15.1343 });
            var x3 = Polynomial.Evaluate(a / c, new double[] { 10.5771, -40.7667, 64.1264, -31.2725 });

            return BTN9(x0, x1, x2, x3);
        }

        private double BTN9(double x0, double x1, double x2, double x3)
        {
            var _x = a / B;

            // Same even-power bracket as BTN8, but the multiplier is 1.5(1 − alpha)². alpha = 0.4
            // gives 1.5 × 0.36 = 0.54.
            return 3.0 * Math.Pow(1 - _tkdata.alpha, 2) / 2.0 * (x0 + x1 * Math.Pow(_x, 2) + x2 * Math.Pow(_x, 4) + x3 * Math.Pow(_x, 6));
        }

        private double Xi(double p0, double p1, double p2)
        {
            // Quadratic p0 + p1·u + p2·u² with u = c/(πr); c = πr/2 gives u = 0.5 and p0 + 0.5p1 +
            // 0.25p2. This is separate from the xi factor in CalculateN11 and CalculateN12.
            return Polynomial.Evaluate(c / (Math.PI * r), new double[] { p0, p1, p2 });
        }

        private double N11_90()
        {
            // The four Xi values are the coefficients of a cubic in a/B, lowest power first.
            // c/(πr) therefore picks the coefficients, and a/B is the variable. Bands are tested
            // in ascending order, so the first upper bound r/B does not exceed selects the set.
            if (r/B <= 5.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.6256, 0.4631, -0.5289),
                        Xi(0.6805, -7.7886, 8.8378),
                        Xi(-0.5174, 25.26, -27.407),
                        Xi(-0.2293, -28.143, 28.289)
                    });
            }
            if (r/B <= 10.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.5436, 0.367, -0.4333),
                        Xi(-0.1774, -6.0894, 7.3222),
                        Xi(1.2429, 20.036, -23.644),
                        Xi(-1.7033, -21.6, 24.116)
                    });
            }
            if (r/B <= 20.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.4455, 0.1711, -0.2089),
                        Xi(-1.0276, -2.7389, 3.4978),
                        Xi(2.9256, 8.4631, -11.076),
                        Xi(-2.6487, -9.5893, 12.307)
                    });
            }

            // Reached when r/B exceeds 20 or is NaN, since every comparison above is then false.
            throw new ArgumentOutOfRangeException();
        }

        private double N11_5()
        {
            // Same banding and cubic-in-a/B structure as N11_90, with the tables for the second
            // N11 result.
            if (r / B <= 5.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-3.7555, 22.18, -36.009),
                        Xi(47.752, -338.46, 548.73),
                        Xi(-98.191, 755.96, -1273.2),
                        Xi(60.477, -481.17, 823.96),
                    });
            }
            if (r / B <= 10)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(0.0094, -3.7789, 6.1244),
                        Xi(-9.2828, 60.578, -96.689),
                        Xi(49.594, -322.37, 505.06),
                        Xi(-42.144, 278.43, -440.18),
                    });
            }
            if (r / B <= 20)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.6458, 1.2764, -2.0222),
                        Xi(1.3191, -13.854, 21.607),
                        Xi(-1.8561, 24.505, -37.829),
                        Xi(4.7443, -41.147, 63.018),
                    });
            }

            throw new ArgumentOutOfRangeException();
        }

        private double N11_45()
        {
            // Same structure, with the tables for the third N11 result.
            if (r / B <= 5.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.5407, -0.2046, 0.3711),
                        Xi(-0.3765, 1.0107, -2.6533),
                        Xi(3.3936, -11.457, 21.696),
                        Xi(-2.0885, 1.542, -9.6)
                    });
            }
            if (r / B <= 10)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.5235, -0.0603, 0.1533),
                        Xi(-0.4236, -0.1652, -0.5756),
                        Xi(1.6787, -0.3228, 3.0289),
                        Xi(-0.8994, -6.2293, 6.2)
                    });
            }
            if (r / B <= 20)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.4642, -0.0059, 0.0378),
                        Xi(-0.8022, -0.2777, 0.2333),
                        Xi(2.1267, -0.2888, 0.6022),
                        Xi(-1.7442, -1.0832, 1.4911)
                    });
            }

            throw new ArgumentOutOfRangeException();
        }

        private double N12_90()
        {
            // Same banding and structure as N11_90, using the N12 tables for the first result.
            if (r / B <= 5.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.4530, 0.2768, -0.2689),
                        Xi(-0.1710, -5.4093, 6.0267),
                        Xi(-0.0080, 18.622, -20.418),
                        Xi(-0.3738, -21.926, 23.304),
                    });
            }
            if (r / B <= 10)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.4072, 0.2759, -0.3444),
                        Xi(-0.8667, -5.0517, 6.4067),
                        Xi(2.0793, 17.042, -20.973),
                        Xi(-2.2023, -18.782, 22.071),
                    });
            }
            if (r / B <= 20)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.2845, 0.2367, -0.4133),
                        Xi(-1.9010, -3.7962, 5.6711),
                        Xi(4.3520, 12.444, -17.371),
                        Xi(-3.6827, -13.874, 18.378),
                    });
            }

            throw new ArgumentOutOfRangeException();
        }

        private double N12_5()
        {
            // N12 tables for the second result; same bands.
            if (r / B <= 5.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.7463, 2.1449, -1.6978),
                        Xi(5.0092, -36.411, 58.760),
                        Xi(-13.450, 99.929, -164.88),
                        Xi(8.8807, -67.729, 113.45),
                    });
            }
            if (r / B <= 10)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.7970, 2.3552, -1.8778),
                        Xi(2.7292, -19.740, 30.793),
                        Xi(-5.2730, 35.297, -52.247),
                        Xi(3.5980, -23.214, 32.431)
                    });
            }
            if (r / B <= 20)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.6017, 1.5417, -1.1),
                        Xi(1.0482, -14.111, 27.027),
                        Xi(-3.3980, 41.297, -76.949),
                        Xi(3.4298, -40.825, 75.007),
                    });
            }

            throw new ArgumentOutOfRangeException();
        }

        private double N12_45()
        {
            // N12 tables for the third result; same bands.
            if (r / B <= 5.0)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.4068, -0.0750, 0.6733),
                        Xi(-0.6836, 0.1942, -0.4578),
                        Xi(1.5928, -1.5692, 4.0378),
                        Xi(-1.0261, -3.0854, 1.3756)
                    });
            }
            if (r / B <= 10)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.4134, 0.0251, 0.4578),
                        Xi(-0.8077, -0.8649, 2.1378),
                        Xi(1.6670, 3.1677, -6.2467),
                        Xi(-0.9758, -7.6692, 12.184)
                    });
            }
            if (r / B <= 20)
            {
                return Polynomial.Evaluate(a / B,
                    new double[]
                    {
                        Xi(-0.3715, -0.0799, 0.6111),
                        Xi(-1.2804, 0.3994, 0.4644),
                        Xi(2.9216, -0.3857, -1.8067),
                        Xi(-2.5041, -2.0547, 5.4)
                    });
            }
            // Thrown for r/B above 20 or NaN, as in the other banded helpers.
            throw new ArgumentOutOfRangeException();
        }
    }
}
