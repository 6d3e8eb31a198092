using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;

namespace VELVETRO.CYVAVIO.FADs
{
    /// <summary>
    /// FITNET / BS 7910:2013 Option 1. Continuous yielding: Kr = (1 + 0.5 Lr^2)^-1/2 (0.3 + 0.7
    /// exp(-mu Lr^6)) up to Lr = 1, mu = min(0.001 E/ReL, 0.6). Yield discontinuity: Kr = (1 + 0.5
    /// Lr^2)^-1/2 below Lr = 1 and (lambda + 1/(2 lambda))^-1/2 at Lr = 1, lambda = 1 + E
    /// d_eps/ReL with the Luders strain d_eps = 0.0375 (1 - ReL/1000). Beyond Lr = 1 both follow
    /// f(1) Lr^((N - 1)/(2N)), N = 0.3 (1 - ReL/Rm), up to Lrmax = 0.5 (1 + Rm/ReL).
    /// </summary>
    public class FADFitnetOption1 : BaseFAD
    {
        public FADFitnetOption1(AssessmentCase acase) : base(acase) { }

        protected virtual double ReL => BaseMaterialProperties.YieldStrength;
        protected virtual double Rm => BaseMaterialProperties.UTS;
        protected virtual double N => HardeningExponent(ReL, Rm);
        protected virtual bool Continuous => BaseMaterialProperties.ContinuousYielding;

        protected static double HardeningExponent(double reL, double rm)
        {
            return 0.3 * (1 - reL / rm);
        }

        protected override bool StepAtLrOne => !Continuous;

        protected override double CalculatedLrMax()
        {
            return 0.5 * (1 + Rm / ReL);
        }

        protected override double KrFromLr(double lr)
        {
            double E = BaseMaterialProperties.YoungsModulus;
            double mu = Math.Min(0.001 * E / ReL, 0.6);
            if (lr < 1)
                return Math.Pow(1 + 0.5 * lr * lr, -0.5) * (Continuous ? 0.3 + 0.7 * Math.Exp(-mu * Math.Pow(lr, 6)) : 1);

            double f1;
            if (Continuous)
            {
                f1 = Math.Pow(1.5, -0.5) * (0.3 + 0.7 * Math.Exp(-mu));
            }
            else
            {
                double lambda = 1 + E * 0.0375 * (1 - ReL / 1000) / ReL;
                f1 = Math.Pow(lambda + 1 / (2 * lambda), -0.5);
            }
            return f1 * Math.Pow(lr, (N - 1) / (2 * N));
        }
    }
}
