using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;

namespace VELVETRO.CYVAVIO.FADs
{
    /// <summary>
    /// R6 Option 1 curve: Kr = (1 + 0.5 Lr^2)^-1/2 (0.3 + 0.7 exp(-0.6 Lr^6)).
    /// </summary>
    public class FADR6Option1 : BaseFAD
    {
        public FADR6Option1(AssessmentCase acase) : base(acase) { }

        protected override double KrFromLr(double lr)
        {
            // At Lr = 1 this gives 0.816 × (0.3 + 0.7e^-0.6) ≈ 0.559.
            return Math.Pow(1 + 0.5 * lr * lr, -0.5) * (0.3 + 0.7 * Math.Exp(-0.6 * Math.Pow(lr, 6)));
        }
    }
}
