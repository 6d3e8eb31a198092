/*
 * Builds a failure assessment diagram from a Ramberg-Osgood stress-strain curve. Calculate
 * validates the settings, fills FADData.CalculatedStressStrainData with evenly spaced stress
 * points running from zero up to LrMax times yield strength, and then hands off to the base
 * class's stress-strain calculation. The constraint factor is fixed at 1.
 */
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.FADs
{
    public class FADRambergOsgood : FADFromStressStrain
    {

        public FADRambergOsgood(AssessmentCase acase) : base(acase) { }

        public FADRambergOsgood(FADProperties fad, MaterialProperties material)
            : base(fad, material) { }

        public FADRambergOsgood(FADProperties fad, MaterialProperties material, MaterialProperties weldMaterial)
            : base(fad, material, weldMaterial) { }

        public override void Calculate()
        {
            Results.Clear();

            Results.AddErrors(CheckValues());
            // Returning here keeps curve generation from dereferencing a null FADData or null
            // RambergOsgoodSettings.
            if (Results.HasErrors)
            {
                return;
            }

            CalculateRambergOsgoodStressStrainCurve();

            base.CalculateFromStressStrain();
        }

        public override ErrorList CheckValues(AssessmentCase currentCase)
        {
            // Assigns FADData from the case before validating, so a later Calculate uses these
            // settings.
            FADData = currentCase.FADSettingsBase;
            return CheckValues();
        }

        public override double ConstraintFactor(double lr)
        {
            //There is no constriant for ramberg osgood
            return 1;
        }

        public override ErrorList CheckValues()
        {
            var errors = new ErrorList();

            // The else-if chain reports at most one error, the first missing setting.
            if (FADData == null)
                errors.Add(new ErrorMessage("FADData", "FADData is null", 0, ErrorLevel.Error));
            else if (FADData.LrPoints == 0)
                errors.Add(new ErrorMessage("Points", "FAD Points must be > 0", 0, ErrorLevel.Error));
            else if (FADData.RambergOsgoodSettings == null)
                errors.Add(new ErrorMessage("RambergOsgood", "No Ramberg Osgood paramters set", 0, ErrorLevel.Error));

            return errors;
        }

        private void CalculateRambergOsgoodStressStrainCurve()
        {
            //Pre-Conditions: material properties must be valid.
            if (FADData.CalculatedStressStrainData == null)
                FADData.CalculatedStressStrainData = new List<StressStrainPoint>();
            else
                FADData.CalculatedStressStrainData.Clear();

            // SetLrMax must run before the step size is computed, because the step reads
            // FADData.LrMax.
            SetLrMax();
            var lrmax = FADData.LrMax;

            var rambergOsgood = FADData.RambergOsgoodSettings;

            // For example, LrMax 1.2, yield 300 and 60 points give a step of 6, so the last point
            // is at stress 360.
            double stressStep = FADData.LrMax * BaseMaterialProperties.YieldStrength / rambergOsgood.NumberOfPoints;

            //Must have 0,0 line at start !
            FADData.CalculatedStressStrainData.Add(new StressStrainPoint(0, 0));

            // The reference strain defaults to yield strength over Young's modulus unless the user
            // entered one.
            var eref = !rambergOsgood.UserEnteredReferenceStrain? (BaseMaterialProperties.YieldStrength / BaseMaterialProperties.YoungsModulus): rambergOsgood.ReferenceStrain;

            for (int i = 1; i <= FADData.RambergOsgoodSettings.NumberOfPoints; i++)
            {
                //Cacluate new Stress
                double stress = i * stressStep;

                //Calculate new Strain
                var point = new StressStrainPoint(stress, StrainFromStress(stress, eref));

                FADData.CalculatedStressStrainData.Add(point);
            }

        }

        /// <summary>
        /// Returns strain as a percentage
        /// </summary>
        /// <param name="stress"></param>
        /// <returns></returns>
        private double StrainFromStress(double stress, double eref)
        {
            var ros = FADData.RambergOsgoodSettings;

            // Strain is eref*(r + C*r^n) with r = stress/yield. For example, at yield with eref
            // 0.0015 and C 1, the result is 0.0015*2*100 = 0.3 percent.
            double sigmaratio = stress / BaseMaterialProperties.YieldStrength;

            //x100 to convert to percent
            return eref * (sigmaratio + ros.Constant * System.Math.Pow(sigmaratio, ros.HardeningExponent)) * 100.0;
        }

    }
}
