using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.BasicUtilities;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Nozzle
{
    /// <summary>
    /// Symmetric nozzle corner crack. Factors are computed for 0 and 90 degrees every time, and for
    /// Theta as well when the location is other.
    /// </summary>
    public class SIFNozzleSymmetricCorner : BaseSIFSolution, ICalculation
    {
        public SIFNozzleSymmetricCorner(IVMFlaw vflaw)
            : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        public SIFNozzleSymmetricCorner(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : this(vflaw)
        {
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        readonly Common.Logging.ILog _log = Common.Logging.LogManager.GetLogger("SIFNozzleSymmetricCorner");
        public SIFNozzleSymmetricCorner()
        {
            SIFLocationStringsForFatigue = new string[] { "YσP(90)", "YσP(0)" };
         }

        public void Calculate()
        {

            Results.Clear();

            Results.AddErrors(CheckValues());
            CheckStresses(Results.Errors);

            // Unlike the pipe solution, any entry here stops the calculation, warnings included.
            if (Results.Errors.Count != 0)
            {
                return;
            }

            if ((StandardToUseForCalculation & CalculationStandard.BS7910_2008) == CalculationStandard.BS7910_2008)
            {
                KI(ViewModel.a);
            }

            OnResultsReady();
        }

        public VELVETRO.CYVAVIO.Types.ErrorList CheckValues(VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase)
        {
            this.Flaw = acase.GeometryData;
            CommonSetup(acase, ViewModel);
            return CheckValues();
        }

        public VELVETRO.CYVAVIO.Types.ErrorList CheckValues()
        {
            VELVETRO.CYVAVIO.Types.ErrorList el = new VELVETRO.CYVAVIO.Types.ErrorList();

            el.AddRange(ViewModel.CheckParameters());

            switch (StandardToUseForCalculation)
            {
                case VELVETRO.CYVAVIO.Types.CalculationStandard.NotSet:
                    BS7910Check(el);
                    el.Add(new VELVETRO.CYVAVIO.Types.ErrorMessage("CalculationType", "Type of calculation to perform not specified", 1, ErrorLevel.Error));
                    break;
                case VELVETRO.CYVAVIO.Types.CalculationStandard.BS7910_2008: BS7910Check(el); break;
                default: throw new NotImplementedException(string.Format("Default branch entered but not supported : {0}", StandardToUseForCalculation));
            }
            
            return el;
        }
        public event EventHandler ResultsReady;
        void OnResultsReady()
        {
            if (ResultsReady != null)
            {
                ResultsReady(this, EventArgs.Empty);
            }
        }

        #region Assessment_functions

            void BS7910Check(VELVETRO.CYVAVIO.Types.ErrorList errList)
            {
                CheckStresses(errList);

                if (MkSolution != null)
                {
                    errList.AddRange(MkSolution.CheckValues());
                }
            }

            /// <summary>
            /// Multiplies c in fw: 2 here, 1 in SIFNozzleCorner.
            /// </summary>
            protected virtual double N
            {
                get { return 2; }
            }

            protected override double Mm()
            {
                // Results acts as a cache keyed by angle; it is only reset by Calculate, so
                // changed geometry without Results.Clear returns stale values.
                string resName = string.Format("Mm({0})", Flaw.Theta);
                if (Results.dResults.ContainsKey(resName))
                {
                    return Results.dResults[resName];
                }

                double a = ViewModel.a;
                double c = ViewModel.Flaw.c;
                double W = ViewModel.Flaw.B;

                double M = 0.0;

                double g4Value = g4();
                double phiValue = phi(a, c);
                // g4 and phi do not depend on the angle, so they are worked out once and shared by
                // every angle.
                double coeffZeroTheta = g1(0) * g2(0) * g3(0) * g4Value * fTheta(0) / phiValue;
                double coeffNinetyTheta = g1(90) * g2(90) * g3(90) * g4Value * fTheta(90) / phiValue;

                // Example: a/c = 0.5 and a/W = 0.5 gives M1 = 1.085, M2 = 0.7314, M3 = -0.0385, so
                // M is about 1.265.
                M = M1() + M2() * Math.Pow(a / W, 2) + M3() * Math.Pow(a / W, 4);
                
                Results.AddResult("Mm(0)", M * coeffZeroTheta);
                Results.AddResult("Mm(90)", M * coeffNinetyTheta);

                if(Flaw.Theta != 0 && Flaw.Theta != 90 && Flaw.FlawLocation == FlawLocation.other)
                {
                    double coeffTheta = g1(ViewModel.Flaw.Theta) * g2(ViewModel.Flaw.Theta) * g3(ViewModel.Flaw.Theta) * g4Value * fTheta(ViewModel.Flaw.Theta) / phiValue;
                    Results.AddResult(resName, M * coeffTheta);
                    return M * coeffTheta;
                }
                // Surface means theta 0 and deepest means theta 90.
                if(Flaw.FlawLocation == FlawLocation.surface)
                    return M * coeffZeroTheta;
                if(Flaw.FlawLocation == FlawLocation.deepest)
                    return M * coeffNinetyTheta;
                // Reached for max, other with Theta 0 or 90, and inside or outside: as on a flat
                // plate, Theta 0 gives the surface value and any other angle the deepest.
                return Flaw.Theta == 0 ? M * coeffZeroTheta : M * coeffNinetyTheta;
            }
            protected override double Mb()
            {
                string resName = string.Format("Mb({0})", Flaw.Theta);
                if (Results.dResults.ContainsKey(resName))
                {
                    return (Results.dResults[resName]);
                }

                double a = ViewModel.a;
                double c = ViewModel.Flaw.c;
                double W = ViewModel.Flaw.B;


                // Called for its side effects: it fills Mm(0), Mm(90) and g2/g2i at the needed
                // angles, all read below.
                double mm = Mm();

                // The bending term rescales membrane by g2i/g2, the same polynomial evaluated with
                // mu instead of 0.85.
                double bending_0 = H(0) * Results.dResults["Mm(0)"] * (Results.dResults["g2i(0)"] / Results.dResults["g2(0)"]);
                double bending_90 = H(90) * Results.dResults["Mm(90)"] * (Results.dResults["g2i(90)"] / Results.dResults["g2(90)"]);

                Results.AddResult("Mb(0)", bending_0);
                Results.AddResult("Mb(90)", bending_90);

                if(Flaw.Theta != 0 && Flaw.Theta != 90 && Flaw.FlawLocation == FlawLocation.other)
                {
                    double bending = H(ViewModel.Flaw.Theta) * Results.dResults[string.Format("Mm({0})", Flaw.Theta)] * (Results.dResults[string.Format("g2i({0})",Flaw.Theta)] / Results.dResults[string.Format("g2({0})",Flaw.Theta)]);
                    Results.AddResult(resName, bending);
                    return bending;
                }

                if (Flaw.FlawLocation == FlawLocation.surface)
                    return bending_0;
                if (Flaw.FlawLocation == FlawLocation.deepest)
                    return bending_90;
                return Flaw.Theta == 0 ? bending_0 : bending_90;
            }
        #endregion

        #region AuxiliaryFunctions
                protected override double fw()
                {
                    double fw = 0;
                    double c = ViewModel.Flaw.c;
                    double n = N * c;
                    double a = ViewModel.a;
                    double t = ViewModel.Flaw.B;
                    double L = ViewModel.Flaw.W;
                    double R = ViewModel.Flaw.R;

                    // Example: R = 100, n = 20, L = 400, c = 10, a/t = 0.25 gives pi*220/(760+40)
                    // times 0.5, about 0.432.
                    double part1 = (Math.PI * (2 * R + n) / (4 * (L / 2 - c) + 2 * n));
                    part1 *= Math.Sqrt(a / t);

                    double part2 = Math.PI * R / L;

                    // The product of two secants; it grows without bound as either angle nears
                    // pi/2.
                    fw = Math.Sqrt(1 / Math.Cos(part2) * (1 / Math.Cos(part1)));

                    Results.AddResult("fw", fw);
                    return fw;
                }

                private double phi(double a, double c)
                {
                    // Cached on first use; phi depends only on a and c.
                    if (Results.dResults.ContainsKey("ɸ"))
                    {
                        return (Results.dResults["ɸ"]);
                    }
                    
                    double res = 0;
                    double tmp = a / c;

                    // The smaller of a/c and c/a is used so the same phi serves both aspect
                    // ratios.
                    double temp = (tmp <= 1.0 ? tmp : c / a);
                    res = Math.Sqrt(1 + 1.464 * Math.Pow(temp, 1.65));

                    Results.AddResult("ɸ", res);
                    return (res);
                }

                private double M1()
                {
                    double M_1 = 0.0;
                    double a = ViewModel.a;
                    double c = ViewModel.Flaw.c;
                    double tmp = a / c;

                    // a/c from 0.2 to 1 uses the first fit; any other ratio, including below 0.2,
                    // uses the c/a form. The same split holds in the functions below.
                    if (tmp >= 0.2 && tmp <= 1.0)
                        M_1 = 1.13 - 0.09 * tmp;
                    else M_1 = (1 + 0.04 * (c / a)) * (Math.Sqrt(c / a));

                    Results.AddResult("M1", M_1);
                    return M_1;
                }

                private double M2()
                {
                    double M_2 = 0.0;
                    double a = ViewModel.a;
                    double c = ViewModel.Flaw.c;

                    double tmp = a / c;
                    if (tmp >= 0.2 && tmp <= 1.0)
                        M_2 = -0.54 + 0.89 / (0.2 + tmp);
                    else M_2 = 0.2 * Math.Pow(c / a, 4);

                    Results.AddResult("M2", M_2);
                    return M_2;
                }

                private double M3()
                {
                    double M_3 = 0.0;
                    double a = ViewModel.a;
                    double c = ViewModel.Flaw.c;

                    double tmp = a / c;
                    if (tmp >= 0.2 && tmp <= 1.0)
                        M_3 = 0.5 - 1 / (0.65 + tmp) + 14 * Math.Pow(1 - tmp, 24);
                    else M_3 = -0.11 * Math.Pow(c / a, 4);

                    Results.AddResult("M3", M_3);
                    return M_3;
                }

                double g1(double theta)
                {
                    string key = string.Format("g1({0})", theta);
                    double g = 0.0;
                    double a = ViewModel.a;
                    double c = ViewModel.Flaw.c;
                    double B = ViewModel.Flaw.B;
                    double R = ViewModel.Flaw.R;
                    double radTheta = UnitConversion.ToRadians(theta);

                    double tmp = a / c;

                    if (tmp >= 0.2 && tmp <= 1.0)
                        g = 0.1 + 0.35 * Math.Pow((c / B), 2);
                    else g = 0.1 + 0.35 * (c / a) * Math.Pow((c / B), 2);

                    // At theta 90 the sine term vanishes, so g1 is exactly 1; at theta 0 it is 1
                    // plus the full term.
                    g = g * Math.Pow((1 - Math.Sin(radTheta)), 2);
                    g = g + 1;

                    Results.AddResult(key, g);
                    return g;
                }

                double g2(double theta)
                {
                    string key = string.Format("g2({0})", theta);
                    double g = 0.0;
                    double c = ViewModel.Flaw.c;
                    double R = ViewModel.Flaw.R;
                    // This g2 always uses 0.85 for mu; g2i uses mu() instead.
                    double lambda = this.lambda(theta, c, R, 0.85, "ƛ({0})");

                    g = 1 + 0.358 * lambda + 1.425 * Math.Pow(lambda, 2) - 1.578 * Math.Pow(lambda, 3) + 2.156 * Math.Pow(lambda, 4);
                    g = g / (1 + 0.13 * Math.Pow(lambda, 2));

                    // Called here so g2i for this angle is stored whenever g2 is, since Mb reads
                    // both keys.
                    g2i(theta);

                    Results.AddResult(key, g);
                    return g;
                }

                double lambda(double theta, double c, double r, double mu, string keyformat)
                {
                    double lambda = 0;
                    string resKey = string.Format(keyformat, theta);
                    // Example: c/r = 0.1 at theta 0 gives 1/1.1, about 0.909.
                    lambda = 1 / (1 + (c / r) * Math.Cos(mu * UnitConversion.ToRadians(theta)));

                    Results.AddResult(resKey, lambda);
                    return lambda;
                }

                double g3(double theta)
                {
                    string key = string.Format("g3({0})", theta);
                    double g = 0;
                    double c = ViewModel.Flaw.c;
                    double a = ViewModel.a;
                    double tmpAC = a / c;
                    double B = ViewModel.Flaw.B;
                    double radTheta = UnitConversion.ToRadians(theta);

                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                        g = 1 + 0.04 * tmpAC;
                    else g = 1.13 - 0.09 * (c / a);

                    // Example: the factor is 1 at theta 0 and 1.1 at theta 90.
                    g = g * (1 + 0.1 * Math.Pow(1 - Math.Cos(radTheta), 2));
                    g = g * (0.85 + 0.15 * Math.Pow((a / B), 0.25));

                    Results.AddResult(key, g);

                    return g;
                }

                double g4()
                {
                    double g4 = 0;
                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;

                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                        g4 = 1 - 0.7 * (1 - tmpAW) * (tmpAC - 0.2) * (1 - tmpAC);
                    else g4 = 1;

                    Results.AddResult("g4", g4);
                    return g4;
                }

                double fTheta(double theta)
                {
                    string key = string.Format("fθ({0})", theta);
                    double fun = 0.0;
                    double c = ViewModel.Flaw.c;
                    double a = ViewModel.a;
                    double tmp = a / c;
                    double radTheta = UnitConversion.ToRadians(theta);
                    double cos2 = Math.Pow(Math.Cos(radTheta), 2);
                    double sin2 = Math.Pow(Math.Sin(radTheta), 2);

                    if (tmp >= 0.2 && tmp <= 1.0)
                        fun = (Math.Pow(Math.Pow(tmp, 2) * cos2 + sin2, 0.25));
                    else fun = (Math.Pow(Math.Pow(c / a, 2) * sin2 + cos2, 0.25));
                    Results.AddResult(key, fun);
                    return fun;
                }

                double mu()
                {
                    double mu = 0;
                    // Example: a/B = 0.0625 gives 0.85 - 0.25*0.5 = 0.725.
                    mu = 0.85 - 0.25 * (Math.Pow(ViewModel.a / ViewModel.Flaw.B, 0.25));
                    Results.AddResult("μ", mu);
                    return mu;
                }

                double q()
                {
                    double q = 0;
                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;

                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                        q = 0.1 + 1.3 * tmpAW + 1.1 * tmpAC - 0.7 * tmpAC * tmpAW;
                    else q = 0.2 + 1 / tmpAC + 0.6 * tmpAW;

                    Results.AddResult("q", q);
                    return q;
                }

                double G11()
                {
                    double G_11 = 0.0;

                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;
                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                    {
                        G_11 = -0.43 - 0.74 * tmpAC - 0.84 * Math.Pow(tmpAC, 2);
                    }
                    else
                    {
                        G_11 = -2.07 + 0.06 / tmpAC;
                    }

                    Results.AddResult("G11", G_11);
                    return G_11;
                }

                double G12()
                {
                    double G_12 = 0.0;

                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;
                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                    {
                        G_12 = 1.25 - 1.19 * tmpAC + 4.39 * Math.Pow(tmpAC, 2);
                    }
                    else
                    {
                        G_12 = 4.35 + 0.16 / tmpAC;
                    }

                    Results.AddResult("G12", G_12);
                    return G_12;
                }

                double G13()
                {
                    double G_13 = 0.0;

                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;
                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                    {
                        G_13 = -1.94 + 4.22 * tmpAC - 5.51 * Math.Pow(tmpAC, 2);
                    }
                    else
                    {
                        G_13 = -2.93 - 0.3 / tmpAC;
                    }

                    Results.AddResult("G13", G_13);
                    return G_13;
                }

                double G21()
                {
                    double G_21 = 0.0;

                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                    {
                        G_21 = -1.50 - 0.04 * tmpAC - 1.73 * Math.Pow(tmpAC, 2);
                    }
                    else
                    {
                        G_21 = -3.64 + 0.37 / tmpAC;
                    }

                    Results.AddResult("G21", G_21);
                    return G_21;
                }

                double G22()
                {
                    double G_22 = 0.0;

                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                    {
                        G_22 = 1.71 - 3.17 * tmpAC + 6.84 * Math.Pow(tmpAC, 2);
                    }
                    else
                    {
                        G_22 = 5.87 - 0.49 / tmpAC;
                    }

                    Results.AddResult("G22", G_22);
                    return G_22;
                }

                double G23()
                {
                    double G_23 = 0.0;

                    double tmpAC = ViewModel.a / ViewModel.Flaw.c;
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;
                    if (tmpAC >= 0.2 && tmpAC <= 1.0)
                    {
                        G_23 = -1.28 + 2.71 * tmpAC - 5.22 * Math.Pow(tmpAC, 2);
                    }
                    else
                    {
                        G_23 = -4.32 + 0.53 / tmpAC;
                    }

                    Results.AddResult("G23", G_23);
                    return G_23;
                }

                double H1()
                {
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;

                    double H_1 = 1 + G11() * tmpAW + G12() * Math.Pow(tmpAW, 2) + G13() * Math.Pow(tmpAW, 3);

                    Results.AddResult("H1", H_1);
                    return H_1;
                }
                double H2()
                {
                    double tmpAW = ViewModel.a / ViewModel.Flaw.B;

                    double H_2 = 1 + G21() * tmpAW + G22() * Math.Pow(tmpAW, 2) + G23() * Math.Pow(tmpAW, 3);

                    Results.AddResult("H2", H_2);
                    return H_2;
                }
                double H(double theta)
                {
                    double H = 0;
                    string key = string.Format("H({0})", theta);

                    double H_1 = H1();
                    double H_2 = H2();

                    // Blends from H1 at theta 0 to H2 at theta 90 with the exponent q.
                    H = H_1 + (H_2 - H_1) * Math.Pow(Math.Sin(UnitConversion.ToRadians(theta)), q());

                    Results.AddResult(key, H);
                    return H;
                }

                double g2i(double theta)
                {
                    string key = string.Format("g2i({0})", theta);
                    double g = 0.0;
                    double c = ViewModel.Flaw.c;
                    double R = ViewModel.Flaw.R;
                    double lambda = this.lambda(theta, c, R, mu(), "ƛ1({0})");

                    g = 1 + 0.358 * lambda + 1.425 * Math.Pow(lambda, 2) - 1.578 * Math.Pow(lambda, 3) + 2.156 * Math.Pow(lambda, 4);
                    g = g / (1 + 0.13 * Math.Pow(lambda, 2));

                    Results.AddResult(key, g);
                    return g;
                }
        #endregion
    }
}
