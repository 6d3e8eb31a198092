using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Material;

namespace VELVETRO.CYVAVIO.FADs
{
    /// <summary>
    /// BS 7910 Level (Option) 2A general curve: Kr = (1 - 0.14 Lr^2)(0.3 + 0.7 exp(-0.65 Lr^6)).
    /// </summary>
    public class FAD7910Option2A : BaseFAD
    {
        public FAD7910Option2A(AssessmentCase acase) : base(acase) { }

        public FAD7910Option2A(FADProperties fad, MaterialProperties material) : base(fad, material) { }

        protected override double KrFromLr(double lr)
        {
            // At Lr = 0 this gives 1; at Lr = 1 it gives 0.86 × (0.3 + 0.7e^-0.65) ≈ 0.572.
            return (1 - 0.14 * lr * lr) * (0.3 + 0.7 * Math.Exp(-0.65 * Math.Pow(lr, 6)));
        }
    }
}
