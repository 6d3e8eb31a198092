/*
 * Computes membrane and bending Mk factors for a flaw at a fillet weld from the power law
 * v·(z/B)^w, where the constants switch on relative depth z/B and v is scaled by √(B/tw).
 * Calculate clears the shared Results, records validation errors from the base CheckValues, then
 * stores both factors keyed by the flaw's Theta, with the intermediate v, z and w written into
 * Results along the way. CheckValues(AssessmentCase) copies the case geometry into the flaw view
 * model before validating.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.Mk
{
	public class Mk2DFilletWeld : BaseMk, ICalculation
    {
        private readonly IVMFlaw _vmflaw;

        public Mk2DFilletWeld(IVMFlaw vmflaw)
        {
            _vmflaw = vmflaw;
        }

        // ReSharper disable once UnusedMember.Local
        private Mk2DFilletWeld()
        {
        }

        #region CALCULATION FORMULAE
        // Mkm   Part through wall axial (membrane) stress
        // Mkb   Part through wall axial (bending) stress
        

        /// <summary>Flat Plate membrane Mk</summary>
        private double Mkm()
        {
            double mkm = 0;
            double z = _vmflaw.ParametricDepth();
            double B = _vmflaw.Flaw.B;
            double tw = _vmflaw.Flaw.tw;

            double v = 0d, w = 0d;
            //Depth primary switch
            if (z / B < 0.073)
            {
                v = 0.615;
                w = -0.31;
            }
            else
            {
                v = 0.83;
                w = -0.2;
            }
                
            this.Results.AddResult("Mkm({0}) v", _vmflaw.Flaw.Theta, v);
            v = v * Math.Pow(B / tw, 0.5);
            Results.AddResult("Mkm({0}) v1", _vmflaw.Flaw.Theta, v);
            this.Results.AddResult("Mkm({0}) z", _vmflaw.Flaw.Theta, z);
            Results.AddResult("Mkm({0}) w", _vmflaw.Flaw.Theta, w);
            // Example: z/B = 0.1 and B/tw = 4 take the deep branch, so v1 = 0.83 × 2 = 1.66, and
            // 0.1^-0.2 ≈ 1.585, giving Mkm ≈ 2.63. Because w is negative, z = 0 makes Math.Pow
            // return infinity.
            mkm = v * Math.Pow((z / B), w);
            Results.AddResult("Mkm({0})-unrestricted", _vmflaw.Flaw.Theta, mkm);
            // Values under 1 are returned as 1, so the factor never lowers the stress; the
            // unclamped value is already recorded above.
            if (mkm < 1)
                return 1;
            else
                return mkm;
        }

        /// <summary>Flat Plate bending Mk</summary>
        private double Mkb()
        {
            double mkb = 0;
            double z = _vmflaw.ParametricDepth();
            double B = _vmflaw.Flaw.B;
            double tw = _vmflaw.Flaw.tw;
            double v = 0d, w = 0d;
            if (z / B < 0.03)
            {
                v = 0.45;
                w = -0.31;
            }
            else
            {
                v = 0.68;
                w = -0.19;
            }
            this.Results.AddResult("Mkb({0}) v", _vmflaw.Flaw.Theta, v);

            v = v * Math.Pow(B / tw, 0.5);
            this.Results.AddResult("Mkb({0}) z", _vmflaw.Flaw.Theta, z);
            Results.AddResult("Mkb({0}) v1", _vmflaw.Flaw.Theta, v);
            this.Results.AddResult("Mkb({0}) w", _vmflaw.Flaw.Theta, w);
            // Example: z/B = 0.1 and B/tw = 4 pass the 0.03 threshold, so v1 = 0.68 × 2 = 1.36 and
            // 0.1^-0.19 ≈ 1.549, giving Mkb ≈ 2.11.
            mkb = v * Math.Pow((z / B), w);
            Results.AddResult("Mkb({0})-unrestricted", _vmflaw.Flaw.Theta, mkb);
            if (mkb < 1)
                return 1;
            else
                return mkb;
        }
        #endregion

        public void Calculate()
        {
            this.Results.Clear();
            // Validation errors are only recorded here, and both factors are still computed and
            // stored afterwards.
            this.Results.AddErrors(this.CheckValues());
            this.Results.AddResult("Mkm({0})", _vmflaw.Flaw.Theta, Mkm(), false);
            this.Results.AddResult("Mkb({0})", _vmflaw.Flaw.Theta, Mkb(), false);
            OnResultsReady();
        }
        public ErrorList CheckValues(AssessmentCase acase)
        {
            _vmflaw.Flaw = acase.GeometryData;
            return CheckValues();
        }
    }
}
