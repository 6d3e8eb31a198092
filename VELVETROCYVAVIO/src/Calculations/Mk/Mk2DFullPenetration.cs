/*
 * Computes membrane and bending Mk factors for a flaw at a full-penetration weld as v·(z/B)^w.
 * When L/B is small (up to 2 for membrane, up to 1 for bending), the depth threshold, v and w all
 * depend on L/B; larger L/B uses fixed constants. Unlike the fillet weld variant, v is not scaled
 * by B/tw. Calculate clears Results, records validation errors, then stores both factors keyed by
 * the flaw's Theta. CheckValues(AssessmentCase) first loads the case geometry into the shared flaw
 * view model.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.Mk
{
	public class Mk2DFullPenetration : BaseMk, ICalculation
    {
        private readonly IVMFlaw _vmflaw;

        public Mk2DFullPenetration(IVMFlaw vmflaw)
        {
            _vmflaw = vmflaw;
        }

        // ReSharper disable once UnusedMember.Local
        private Mk2DFullPenetration()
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
            double L = _vmflaw.Flaw.L;

            double v = 0d, w = 0d;
            //Depth primary switch
            if (L / B <= 2)
            {
                //Length secondary switch
                if (z / B < (0.05 * Math.Pow((L / B), 0.55)))
                {
                    v = 0.51 * Math.Pow((L / B), 0.27);
                    w = -0.31;
                }
                else
                {
                    v = 0.83;
                    w = -0.15 * Math.Pow(L / B, 0.46);
                }
            }
            else
            {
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
            }
            this.Results.AddResult("Mkm({0}) z", _vmflaw.Flaw.Theta, z);
            this.Results.AddResult("Mkm({0}) v", _vmflaw.Flaw.Theta, v);
            this.Results.AddResult("Mkm({0}) w", _vmflaw.Flaw.Theta, w);
            // Example: L/B = 0.5 and z/B = 0.02 fall under the threshold 0.05 × 0.5^0.55 ≈ 0.034,
            // so v ≈ 0.423 and w = -0.31, giving Mkm ≈ 0.423 × 3.36 ≈ 1.42.
            mkm = v * Math.Pow((z / B), w);
            Results.AddResult("Mkm({0})-unrestricted", _vmflaw.Flaw.Theta, mkm);
            // Values under 1 are returned as 1; z = 0 yields infinity because w is negative.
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
            double L = _vmflaw.Flaw.L;

            double v = 0d, w = 0d;
            //Depth primary switch
            if (L / B <= 1)
            {
                //Length secondary switch
                if (z / B < 0.03 * Math.Pow((L / B), 0.55))
                {
                    v = 0.45 * Math.Pow((L / B), 0.21);
                    w = -0.31;
                }
                else
                {
                    v = 0.68;
                    w = -0.19 * Math.Pow((L / B), 0.21);
                }
            }
            else
            {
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
            }
            this.Results.AddResult("Mkb({0}) z", _vmflaw.Flaw.Theta, z);
            this.Results.AddResult("Mkb({0}) v", _vmflaw.Flaw.Theta, v);
            this.Results.AddResult("Mkb({0}) w", _vmflaw.Flaw.Theta, w);
            mkb = v * Math.Pow((z / B), w);
            Results.AddResult("Mkb({0})-unrestricted", _vmflaw.Flaw.Theta, mkb);
            if (mkb < 1)
            {
                Results.AddResult("Mkb({0})-unrestricted", _vmflaw.Flaw.Theta, mkb);
                return 1;
            }
            else
                return mkb;
        }

        #endregion

        public void Calculate()
        {
            this.Results.Clear();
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
