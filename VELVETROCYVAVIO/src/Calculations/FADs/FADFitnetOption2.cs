using VELVETRO.CYVAVIO.DataModel.AssessmentCases;

namespace VELVETRO.CYVAVIO.FADs
{
    /// <summary>
    /// FITNET mismatch option: the Option 1 curve drawn with the equivalent properties of the
    /// weld and base materials. With M = ReL,W/ReL,B and F = FeM/FeP from the limit load: ReL,M =
    /// F ReL,B; Rm,M = ((F - 1) Rm,W + (M - F) Rm,B)/(M - 1); N,M = (M - 1)/((F - 1)/N,W + (M -
    /// F)/N,B). Without a weld material or a mismatch limit load the base material is used.
    /// </summary>
    public class FADFitnetOption2 : FADFitnetOption1
    {
        private const string FeMOverFeP = "Lr FeM/FeP (Stress)";

        public FADFitnetOption2(AssessmentCase acase) : base(acase) { }

        public override bool RequiresLimitLoad => true;

        private bool Mismatched => WeldMaterialProperties != null && M != 1 && LimitLoadResult != null && LimitLoadResult.dResults.ContainsKey(FeMOverFeP);

        private double M => WeldMaterialProperties.YieldStrength / BaseMaterialProperties.YieldStrength;

        private double F => LimitLoadResult.dResults[FeMOverFeP];

        protected override double ReL => Mismatched ? F * BaseMaterialProperties.YieldStrength : base.ReL;

        protected override double Rm => Mismatched ? ((F - 1) * WeldMaterialProperties.UTS + (M - F) * BaseMaterialProperties.UTS) / (M - 1) : base.Rm;

        protected override double N
        {
            get
            {
                double nBase = HardeningExponent(BaseMaterialProperties.YieldStrength, BaseMaterialProperties.UTS);
                if (!Mismatched)
                    return nBase;
                double nWeld = HardeningExponent(WeldMaterialProperties.YieldStrength, WeldMaterialProperties.UTS);
                return (M - 1) / ((F - 1) / nWeld + (M - F) / nBase);
            }
        }

        protected override bool Continuous => base.Continuous && (WeldMaterialProperties == null || WeldMaterialProperties.ContinuousYielding);
    }
}
