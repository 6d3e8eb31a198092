using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.FADs
{
    /// <summary>
    /// Material-specific (Option 2) curve from the true stress-strain curve: Kr = (E eps_ref/(Lr
    /// ReL) + Lr^3 ReL/(2 E eps_ref))^-1/2, eps_ref being the true strain at the true stress Lr
    /// ReL. Strains are held in percent. The curve ends where the data ends, if before LrMax.
    /// </summary>
    public class FADFromStressStrain : BaseFAD
    {
        private List<StressStrainPoint> _curve;

        public FADFromStressStrain(AssessmentCase acase) : base(acase) { }

        public FADFromStressStrain(FADProperties fad, MaterialProperties material) : base(fad, material) { }

        public FADFromStressStrain(FADProperties fad, MaterialProperties material, MaterialProperties weldMaterial)
            : base(fad, material, weldMaterial) { }

        public override void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            if (Results.HasErrors)
                return;

            // Engineering data is turned into true stress and strain: s(1 + e) and ln(1 + e).
            bool engineering = FADData.TypeOfStressStrainData == StressStrainType.EngineeringStressStrain;
            // With strain in percent, a strain of 2 becomes stress × 1.02 and 100 ln 1.02 ≈ 1.98.
            FADData.CalculatedStressStrainData = FADData.StressStrainData
                .Select(p => engineering
                    ? new StressStrainPoint(p.Stress * (1 + p.Strain / 100), 100 * Math.Log(1 + p.Strain / 100))
                    : new StressStrainPoint(p.Stress, p.Strain))
                .ToList();

            CalculateFromStressStrain();
        }

        protected void CalculateFromStressStrain()
        {
            SetLrMax();
            // StrainAt searches and interpolates assuming ascending stress, so the points are
            // sorted here.
            _curve = FADData.CalculatedStressStrainData.OrderBy(p => p.Stress).ToList();
            // The highest stress over the yield strength sets where the curve ends.
            CalculateCurve(_curve[_curve.Count - 1].Stress / BaseMaterialProperties.YieldStrength);
        }

        protected override double KrFromLr(double lr)
        {
            // Lr = 0 would divide by zero below, so the curve starts at Kr = 1.
            if (lr == 0)
                return 1;
            double ys = BaseMaterialProperties.YieldStrength;
            double E = BaseMaterialProperties.YoungsModulus;
            // Strains are held in percent, hence the division by 100.
            double eref = StrainAt(lr * ys) / 100;
            // For a purely elastic strain, eps_ref = Lr ReL/E, this reduces to (1 + 0.5
            // Lr^2)^-1/2.
            return Math.Pow(E * eref / (lr * ys) + Math.Pow(lr, 3) * ys / (2 * E * eref), -0.5);
        }

        private double StrainAt(double stress)
        {
            // Below the first stress index 0 is used and the first segment is extrapolated; at or
            // above the last stress the last strain is returned.
            int i = Math.Max(0, _curve.FindLastIndex(p => p.Stress <= stress));
            if (i >= _curve.Count - 1)
                return _curve[_curve.Count - 1].Strain;
            var lo = _curve[i];
            var hi = _curve[i + 1];
            return lo.Strain + (hi.Strain - lo.Strain) * (stress - lo.Stress) / (hi.Stress - lo.Stress);
        }

        public override ErrorList CheckValues()
        {
            var errors = base.CheckValues();
            // Two points give at least one segment to interpolate on.
            if (FADData != null && (FADData.StressStrainData == null || FADData.StressStrainData.Count < 2))
                errors.Add(new ErrorMessage("StressStrainData", "At least two stress-strain points are needed", 0, ErrorLevel.Error));
            return errors;
        }
    }
}
