/*
 * Adapts the flat-plate surface-flaw solution to a crack at the weld toe of a load-carrying
 * cruciform joint by overriding the two magnification factors. Each factor has the form
 * v·sqrt(B/tw)·(z/B)^w, where z/B comes from ParametricDepth and the constants v and w switch at a
 * z/B threshold. A factor below 1.0 is raised to 1.0. The overrides evaluate the factor at 0° and
 * 90° so that both are recorded, then return the value at the flaw's own angle.
 */
using System;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using Common.Logging;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Cruciform
{
    [Serializable]
    public class SIFCruciformWeldToeLoadCarryingAttachment : FlatPlate.SIFSurface
    {
        #region Constructors
        
        public SIFCruciformWeldToeLoadCarryingAttachment(IVMFlaw vmFlaw)
            : this()
        {
            this.ViewModel = vmFlaw;
            this.Flaw = this.ViewModel.Flaw;
        }

        public SIFCruciformWeldToeLoadCarryingAttachment(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : this(vflaw)
        {
            this.PrimaryStress = _ps;
            this.SecondaryStress = _ss;
        }

        public SIFCruciformWeldToeLoadCarryingAttachment()
        {
            // Fatigue labels for the two angles that the Mk overrides always evaluate.
            SIFLocationStringsForFatigue = new string[] { "YσP(90)", "YσP(0)" };
        }
        #endregion

        #region Mk Methods

        /// <summary>
        /// Sets Flaw.Theta to the requested angle before calling ParametricDepth and restores it in
        /// finally, so the flaw's angle is unchanged afterwards even if the evaluation throws.
        /// Example: z/B = 0.1 with B = tw gives 0.83·0.1^-0.2 ≈ 1.3155. With z/B = 0.5 it gives ≈
        /// 0.953, which is floored to 1.0.
        /// </summary>
        double Mkm(double theta)
        {
            double initial_theta = Flaw.Theta;
            double Mkm = 1.0;

            try
            {
                Flaw.Theta = theta;
                double zob = ViewModel.ParametricDepth() / ViewModel.Flaw.B;
                double[] parameters = MkParameters(zob);
                double v = parameters[0];
                double w = parameters[1];

                Mkm = v * Math.Sqrt(ViewModel.Flaw.B / ViewModel.Flaw.tw) * Math.Pow(zob, w);

                Results.AddResult("Mkm({0}) v", ViewModel.Flaw.Theta, v, true);
                Results.AddResult("Mkm({0}) w", ViewModel.Flaw.Theta, w, true);

                if(Mkm < 1.0)
                {
                    // The value before the floor is recorded separately, so the unlimited factor
                    // can still be seen.
                    Results.AddResult("Mkm({0}) limited", ViewModel.Flaw.Theta, Mkm, true);
                    Mkm = 1.0;
                    Results.AddResult("Mkm({0}) ", ViewModel.Flaw.Theta, 1.0, false);
                }
                else
                {
                    Results.AddResult("Mkm({0})", ViewModel.Flaw.Theta, Mkm, false);
                }
            }
            finally
            {
                Flaw.Theta = initial_theta;
            }
            return Mkm;
        }

        /// <summary>
        /// Same scheme as Mkm, using the bending constants at indices 2 and 3. Example: z/B = 0.5
        /// with B = tw gives 0.68·0.5^-0.19 ≈ 0.776, which is floored to 1.0.
        /// </summary>
        double Mkb(double theta)
        {
            double initial_theta = Flaw.Theta;
            double Mkb = 1.0;

            try
            {
                Flaw.Theta = theta;
                double zob = ViewModel.ParametricDepth() / ViewModel.Flaw.B;
               
                double[] parameters = MkParameters(zob);
                double v = parameters[2];
                double w = parameters[3];

                Mkb = v * Math.Sqrt(ViewModel.Flaw.B / ViewModel.Flaw.tw) * Math.Pow(zob, w);


                Results.AddResult("Mkb({0}) v", ViewModel.Flaw.Theta, v, true);
                Results.AddResult("Mkb({0}) w", ViewModel.Flaw.Theta, w, true);
                if(Mkb < 1.0)
                {
                    Results.AddResult("Mkb({0}) limited", ViewModel.Flaw.Theta, Mkb, true);
                    Mkb = 1.0;
                    Results.AddResult("Mkb({0})", ViewModel.Flaw.Theta, 1.0, false);
                }
                else
                {
                    Results.AddResult("Mkb({0})", ViewModel.Flaw.Theta, Mkb, false);
                }
            }
            finally
            {
                Flaw.Theta = initial_theta;
            }
            return Mkb;
        }

        /// <summary>
        /// The calls at 0° and 90° only record results for those angles. The last call runs after
        /// both have restored Theta, so it uses the flaw's own angle.
        /// </summary>
        protected override double Mkm()
        {
            Mkm(0.0);
            Mkm(90.0);
            return Mkm(Flaw.Theta);
        }

        protected override double Mkb()
        {
            Mkb(0.0);
            Mkb(90.0);
            return Mkb(Flaw.Theta);
        }

        /// <summary>
        /// Returns the membrane v and w at indices 0–1 and the bending v and w at indices 2–3. The
        /// thresholds are inclusive: z/B = 0.073 still uses the first membrane pair, and z/B = 0.03
        /// the first bending pair.
        /// </summary>
        double[] MkParameters(double zob)
        {
            double[] param = new double[4];
            if(zob <= 0.073)
            {
                param[0] = 0.615;
                param[1] = -0.31;
            }
            else
            {
                param[0] = 0.83;
                param[1] = -0.2;
            }
            
            if(zob <= 0.03)
            {
                param[2] = 0.45;
                param[3] = -0.31;
            }
            else
            {
                param[2] = 0.68;
                param[3] = -0.19;
            }
            return param;
        }
        #endregion
    }
}
