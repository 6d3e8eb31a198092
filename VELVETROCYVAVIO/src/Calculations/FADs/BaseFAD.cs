using System;
using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.Calculations;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.FADs
{
    /// <summary>
    /// A failure assessment diagram: the curve Kr = f(Lr) sampled at FADData.LrPoints steps from 0
    /// to the cut-off FADData.LrMax, and the test of an assessment point against it.
    /// </summary>
    public abstract class BaseFAD : ICalculation
    {
        protected BaseFAD(AssessmentCase acase)
            : this(acase.FADSettingsBase, acase.BaseMaterial, acase.WeldMaterial) { }

        protected BaseFAD(FADProperties fad, MaterialProperties material)
            : this(fad, material, null) { }

        protected BaseFAD(FADProperties fad, MaterialProperties material, MaterialProperties weldMaterial)
        {
            FADData = fad;
            BaseMaterialProperties = material;
            WeldMaterialProperties = weldMaterial;
        }

        public FADProperties FADData { get; set; }
        public MaterialProperties BaseMaterialProperties { get; protected set; }
        public MaterialProperties WeldMaterialProperties { get; protected set; }
        public Result Results { get; } = new Result();

        /// <summary>
        /// Limit load results, set by the solver before SetLrMax when RequiresLimitLoad is true.
        /// </summary>
        public Result LimitLoadResult { get; set; }
        public virtual bool RequiresLimitLoad => false;

        public double[] Lr { get; protected set; } = new double[0];
        public double[] Kr { get; protected set; } = new double[0];

        /// <summary>
        /// Curve height at lr, for 0 &lt;= lr &lt;= LrMax.
        /// </summary>
        protected abstract double KrFromLr(double lr);

        /// <summary>
        /// True where the curve drops at Lr = 1 (yield discontinuity), so the point just below 1 is
        /// kept as well.
        /// </summary>
        protected virtual bool StepAtLrOne => false;

        /// <summary>
        /// The cut-off (ReL + Rm) / (2 ReL) of the base material.
        /// </summary>
        protected virtual double CalculatedLrMax()
        {
            return (BaseMaterialProperties.YieldStrength + BaseMaterialProperties.UTS) / (2 * BaseMaterialProperties.YieldStrength);
        }

        /// <summary>
        /// A cut-off entered by the user is kept; otherwise it is worked out from the material.
        /// </summary>
        public virtual void SetLrMax()
        {
            if (!FADData.UserDefinedLrMax)
                FADData.LrMax = CalculatedLrMax();
        }

        public virtual void Calculate()
        {
            Results.Clear();
            Results.AddErrors(CheckValues());
            if (Results.HasErrors)
                return;

            SetLrMax();
            CalculateCurve(FADData.LrMax);
        }

        /// <summary>
        /// Samples the curve from 0 to LrMax in LrPoints steps, stopping after lrLimit.
        /// </summary>
        protected void CalculateCurve(double lrLimit)
        {
            var lr = new List<double>();
            var kr = new List<double>();
            for (int i = 0; i <= FADData.LrPoints; i++)
            {
                double x = FADData.LrMax * i / FADData.LrPoints;
                if (x > lrLimit * (1 + 1e-9))
                    break;
                if (StepAtLrOne && x >= 1 && (lr.Count == 0 || lr[lr.Count - 1] < 1))
                {
                    lr.Add(1);
                    kr.Add(KrFromLr(1 - 1e-12));
                    if (x > 1)
                    {
                        lr.Add(1);
                        kr.Add(KrFromLr(1));
                    }
                }
                lr.Add(x);
                kr.Add(KrFromLr(x));
            }
            SetCurve(lr.ToArray(), kr.ToArray());
        }

        protected void SetCurve(double[] lr, double[] kr)
        {
            Lr = lr;
            Kr = kr;
            FADData.FADPoints = lr.Select((x, i) => new FADPoint(x, kr[i])).ToList();
            OnResultsReady();
        }

        /// <summary>
        /// Curve height at lr by linear interpolation between the calculated points; 0 beyond the
        /// cut-off or the last point. At a step the lower value is taken.
        /// </summary>
        public virtual double YFromX(double lr)
        {
            if (Lr.Length == 0 || lr > FADData.LrMax || lr > Lr[Lr.Length - 1] || lr < Lr[0])
                return 0;
            int i = Array.FindLastIndex(Lr, x => x <= lr);
            if (i == Lr.Length - 1)
                return Kr[i];
            return Kr[i] + (Kr[i + 1] - Kr[i]) * (lr - Lr[i]) / (Lr[i + 1] - Lr[i]);
        }

        /// <summary>
        /// Where (lr, kr) lies against the curve and the cut-off: below the line is inside the
        /// diagram.
        /// </summary>
        public FADResult CheckPoint(double lr, double kr)
        {
            if (Lr.Length == 0)
                return FADResult.Unknown;
            if (lr > FADData.LrMax)
                return FADResult.AboveLine;
            double y = YFromX(lr);
            if (Math.Abs(kr - y) <= 1e-9)
                return FADResult.OnLine;
            return kr < y ? FADResult.BelowLine : FADResult.AboveLine;
        }

        public virtual double ConstraintFactor(double lr)
        {
            return 1;
        }

        public virtual ErrorList CheckValues()
        {
            var errors = new ErrorList();
            if (FADData == null)
                errors.Add(new ErrorMessage("FADData", "FADData is null", 0, ErrorLevel.Error));
            else if (FADData.LrPoints <= 0)
                errors.Add(new ErrorMessage("Points", "FAD Points must be > 0", 0, ErrorLevel.Error));
            if (BaseMaterialProperties == null)
                errors.Add(new ErrorMessage("Material", "Material properties not set", 0, ErrorLevel.Error));
            else
            {
                if (BaseMaterialProperties.YieldStrength <= 0)
                    errors.Add(new ErrorMessage("YieldStrength", "Yield strength must be > 0", 0, ErrorLevel.Error));
                if (BaseMaterialProperties.UTS < BaseMaterialProperties.YieldStrength)
                    errors.Add(new ErrorMessage("UTS", "UTS must not be below the yield strength", 0, ErrorLevel.Error));
                if (BaseMaterialProperties.YoungsModulus <= 0)
                    errors.Add(new ErrorMessage("YoungsModulus", "Young's modulus must be > 0", 0, ErrorLevel.Error));
            }
            return errors;
        }

        public virtual ErrorList CheckValues(AssessmentCase currentCase)
        {
            FADData = currentCase.FADSettingsBase;
            BaseMaterialProperties = currentCase.BaseMaterial;
            WeldMaterialProperties = currentCase.WeldMaterial;
            return CheckValues();
        }

        public Result GetResults()
        {
            return Results;
        }

        public event EventHandler ResultsReady;

        protected void OnResultsReady()
        {
            ResultsReady?.Invoke(this, EventArgs.Empty);
        }
    }
}
