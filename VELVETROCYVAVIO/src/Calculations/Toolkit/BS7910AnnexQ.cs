/*
 * Builds through-thickness residual-stress profiles as polynomials in the normalised depth u =
 * z/B, for the section, orientation and material held in the toolkit data. It then refits the
 * total profile after scaling it by yield. Calculate stores the data in _tk and picks one Q method
 * by section and orientation. That method fills the Polynomial arrays, and FitWithYield then
 * samples PolynomialTotal to fill FittedTotal and FittedForReturn. Calculate must run before any
 * getter or Stress, since they read _tk and the arrays it sets; all coefficients are in ascending
 * powers, the order MathNet's Polynomial.Evaluate and Fit.Polynomial use.
 */
namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    using System;
    using MathNet.Numerics;
    using VELVETRO.CYVAVIO.DataModel.Toolkit;
    using VELVETRO.CYVAVIO.Types;

    public class BS7910AnnexQ
    {
        /// <summary>
        /// Signature shared by the Q methods; each writes the Polynomial arrays rather than
        /// returning a value, and Calculate passes its own _tk, so the parameter and the field are
        /// the same object.
        /// </summary>
        private delegate void QCalculation(BS7910AnnexQToolkitData _tk);

        /// <summary>
        /// Data of the latest Calculate call; the Q methods, FitWithYield and every getter read B,
        /// Yield, Zr, section and position from it.
        /// </summary>
        private BS7910AnnexQToolkitData _tk;
        /// <summary>
        /// Total profile as a fraction of yield, in powers of u. For the tabulated sections it is
        /// the term-by-term sum of membrane, bending and self-balancing up to rounding: for Q22,
        /// 0.311 + 0.289 + 0.3415 = 0.9415 and -0.578 + 0.5461 = -0.0319.
        /// </summary>
        public double[] PolynomialTotal { get; set; }
        public double[] PolynomialMembrane { get; set; }
        public double[] PolynomialBending { get; set; }
        public double[] PolynomialSelfBalancing { get; set; }

        /// <summary>
        /// Six coefficients fitted to the yield-scaled total against a depth that, for the mirrored
        /// cases, is measured from the other face; see FitWithYield.
        /// </summary>
        public double[] FittedForReturn { get; set; }
        /// <summary>
        /// Six coefficients fitted to PolynomialTotal(u) × Yield against u, so evaluating them
        /// gives stress in the units of Yield; Stress reads these.
        /// </summary>
        public double[] FittedTotal { get; set; }
        public double[] FittedMembrane { get; set; }
        public double[] FittedBending { get; set; }
        public double[] FittedSelfBalancing { get; set; }

        /// <summary>
        /// Overwrites _tk and, through the chosen Q method and FitWithYield, the coefficient arrays
        /// of any earlier call.
        /// </summary>
        public void Calculate(BS7910AnnexQToolkitData _tkdata)
        {
            QCalculation qc = null;
            _tk = _tkdata;

            // Q2Plate and Q2Pipe share one branch; each split branch uses Longitudinal for one
            // method and every other orientation for the second, and Q6 ignores orientation.
            switch (_tk.DocumentSection)
            {
                case AnnexQSection.Q2Plate:
                case AnnexQSection.Q2Pipe:
                    if (_tk.Orientation == AnnexQOrientation.Longitudinal)
                    {
                        qc = new QCalculation(Q21);
                    }
                    else
                    {
                        qc = new QCalculation(Q22);
                    }
                    break;
                case AnnexQSection.Q3:
                    if (_tk.Orientation == AnnexQOrientation.Longitudinal)
                    {
                        qc = new QCalculation(Q31);
                    }
                    else
                    {
                        qc = new QCalculation(Q32);
                    }
                    break;
                case AnnexQSection.Q4:
                    if (_tk.Orientation == AnnexQOrientation.Longitudinal)
                    {
                        qc = new QCalculation(Q41);
                    }
                    else
                    {
                        qc = new QCalculation(Q42);
                    }
                    break;
                case AnnexQSection.Q5:
                    if (_tk.Orientation == AnnexQOrientation.Longitudinal)
                    {
                        qc = new QCalculation(Q51);
                    }
                    else
                    {
                        qc = new QCalculation(Q52);
                    }
                    break;
                case AnnexQSection.Q6:
                    qc = new QCalculation(Q6);
                    break;
            }

            // DocumentSection must match one of the cases above, because qc is invoked without a
            // null check.
            qc(_tk);

            // Must follow the Q method, because it samples PolynomialTotal through TotalStress.
            FitWithYield();
        }

        /// <summary>
        /// Fits the polynomial to the data relative to the yield stress.  Supplies the fitted equations raning from 0 - 100%
        /// both for this, and for the reversed case, where 'FittedForReturn' corrects for the reversed sense.
        /// </summary>
        private void FitWithYield()
        {
            // 249 intervals give 250 samples at x = i/249, from 0 to 1 inclusive.
            int pointCount = 249;
            double[] xvals = new double[pointCount + 1];
            double[] yvals = new double[pointCount + 1];
            double[] zvals = new double[pointCount + 1];

            for (int i = 0; i < xvals.Length; i++)
            {
                xvals[i] = (double)i / (double)(pointCount);
                // TotalStress divides by B again, so this evaluates PolynomialTotal at x itself
                // and turns the fraction into stress by multiplying by Yield; for Q2 ferritic,
                // whose total is [1], every sample equals Yield.
                yvals[i] = TotalStress(xvals[i] * _tk.B) * _tk.Yield;

                // For the opposite surface and for Q4, Q5 and Q6 the return fit uses the same
                // depth as the forward fit, so the two coefficient sets come out identical.
                // Otherwise depth is mirrored: x = 0.2 gives z = 0.8, so FittedForReturn evaluated
                // at 0.8 reproduces the total at 0.2.
                if (_tk.CalculationPosition == AnnexQCalculationPosition.OppositeSurface || _tk.DocumentSection == AnnexQSection.Q4 || _tk.DocumentSection == AnnexQSection.Q5 || _tk.DocumentSection == AnnexQSection.Q6)
                {
                    zvals[i] = xvals[i];
                }
                else
                {
                    zvals[i] = 1 - xvals[i];
                }
            }
            int polyCount = 5;
            var coeffs = new double[polyCount];
            // Fit.Polynomial with order 5 returns six least-squares coefficients, hence arrays of
            // polyCount + 1.
            coeffs = Fit.Polynomial(xvals, yvals, polyCount);
            FittedTotal = new double[polyCount+1];
            Array.Copy(coeffs, FittedTotal, coeffs.Length);
            coeffs = Fit.Polynomial(zvals, yvals, polyCount);
            FittedForReturn = new double[polyCount + 1];
            Array.Copy(coeffs, FittedForReturn, coeffs.Length);
        }

        #region Q2
        /// <summary>
        /// Assigns nothing for materials other than Austenitic and Ferritic, so the arrays keep
        /// whatever they held before.
        /// </summary>
        private void Q21(BS7910AnnexQToolkitData _tk)
        {
            if (_tk.Material == AnnexQMaterial.Austenitic)
            {
                PolynomialMembrane = new double[] { 0.767 };    //Ms
                // Every bending array here has the form [b, -2b], that is b(1 - 2u): zero at
                // mid-thickness, equal and opposite at the two faces.
                PolynomialBending = new double[] { 0.266, -0.532 }; //Mb
                PolynomialSelfBalancing = new double[] { -0.0829, 2.037, -8.287, 10.571, -4.08 };   //Qsb
                PolynomialTotal = new double[] { 0.95, 1.505, -8.287, 10.571, -4.08 };  //Qt
            }
            else if (_tk.Material == AnnexQMaterial.Ferritic)
            {
                // One-element zero arrays evaluate to 0 at every depth, so only the uniform total
                // of 1 (full yield) remains.
                PolynomialMembrane = new double[1];
                PolynomialBending = new double[1];
                PolynomialSelfBalancing = new double[1];
                PolynomialTotal = new double[] { 1 };
            }
        }
        private void Q22(BS7910AnnexQToolkitData _tk)
        {
            // Used for every material in this orientation.
            PolynomialMembrane = new double[] { 0.311 };    //Ms
            PolynomialBending = new double[] { 0.289, -0.578 }; //Mb
            PolynomialSelfBalancing = new double[] { 0.3415, 0.5461, -8.3394, 8.66 };   //Qsb
            PolynomialTotal = new double[] { 0.9415, -0.0319, -8.3394, 8.66 };  //Qt
        }
        #endregion

        #region Q3
        private void Q31(BS7910AnnexQToolkitData _tk)
        {
            // ben is the total at u = 0; the total is ben + (1 - ben)u, so it always reaches 1 at
            // u = 1.
            double ben = 1.0;

            if (_tk.B <= 15.0)
            {
                ben = 1.0;
                PolynomialMembrane = new double[] { 1 };
                PolynomialBending = new double[1];
            }
            else if (_tk.B < 85.0)
            {
                // Falls linearly from 1 at B = 15 towards 0 at B = 85. For B = 50: ben = 1 -
                // 0.0143 × 35 = 0.4995, membrane 0.74975, bending [-0.25025, 0.5005], and their
                // sum 0.4995 + 0.5005u equals the total.
                ben = 1.0 - 0.0143 * (_tk.B - 15.0);
                PolynomialMembrane = new double[]{
                    (1.0 + ben) / 2.0
                };
                PolynomialBending = new double[]{
                    (ben - 1.0) / 2.0,
                    (1-ben)
                };
            }
            else
            {
                // From 85 on ben is held at 0, so the total rises linearly from 0 at u = 0 to 1 at
                // u = 1.
                ben = 0.0;
                PolynomialMembrane = new double[] { 0.5 };
                PolynomialBending = new double[] { -0.5, 1 };
            }

            // No self-balancing term in this section; the zero array evaluates to 0.
            PolynomialSelfBalancing = new double[1];
            PolynomialTotal = new double[] { ben, (1 - ben) };
        }
        private void Q32(BS7910AnnexQToolkitData _tk)
        {
            // Power per unit thickness selects the profile. With power 1500 and B = 20 it is 75,
            // which sends ferritic material to the second branch and austenitic to the first.
            double P_bar = _tk.ElectricalPower / _tk.B;

            if ((P_bar <= 50.0 && _tk.Material == AnnexQMaterial.Ferritic) ||
                (P_bar <= 120.0 && _tk.Material == AnnexQMaterial.Austenitic))
            {
                PolynomialMembrane = new double[] { 0.766 };
                PolynomialBending = new double[] {
                    -0.316,
                    0.632
                };
                PolynomialSelfBalancing = new double[] {
                    0.55,
                    -7.432,
                    24.3,
                    -28.68,
                    11.18
                };
                PolynomialTotal = new double[] {
                    1,
                    -6.8,
                    24.3,
                    -28.68,
                    11.18
                };
            }
            else if (P_bar <= 120.0 && _tk.Material == AnnexQMaterial.Ferritic)
            {
                // Reached only by ferritic material with 50 < P_bar ≤ 120.
                PolynomialMembrane = new double[] { 0.469 };
                PolynomialBending = new double[] {
                    0.257,
                    -0.514
                };
                PolynomialSelfBalancing = new double[] {
                    0.274,
                    -3.916,
                    13.53,
                    -16.93,
                    7.03
                };
                PolynomialTotal = new double[] {
                    1,
                    -4.43,
                    13.53,
                    -16.93,
                    7.03
                };
            }
            else
            {
                // Everything else arrives here: ferritic or austenitic above 120, and any other
                // material at any P_bar.
                PolynomialMembrane = new double[] { 0.34 };
                PolynomialBending = new double[] { 0.794, -1.588 };
                PolynomialSelfBalancing = new double[] { -0.134, 1.368, -3.06, 1.88 };
                PolynomialTotal = new double[] { 1, -0.22, -3.06, 1.88 };
            }
        }
        #endregion

        #region Q4
        private void Q41(BS7910AnnexQToolkitData _tk)
        {
            // Non-ferritic material gets the linear total 1 - u split evenly into membrane and
            // bending, the same profile Q42 gives every material.
            if (_tk.Material == AnnexQMaterial.Ferritic)
            {
                PolynomialMembrane = new double[] { 0.398 };
                PolynomialBending = new double[] { 0.543, -1.086 };
                PolynomialSelfBalancing = new double[] {
                    -0.1915,
                    5.853,
                    -26.696,
                    38.11,
                    -16.82
                };
                PolynomialTotal = new double[] {
                    0.75,
                    4.766,
                    -26.696,
                    38.11,
                    -16.82
                };
            }
            else
            {
                PolynomialMembrane = new double[] { 0.5 };
                PolynomialBending = new double[] { 0.5, -1.0 };
                PolynomialSelfBalancing = new double[1];
                PolynomialTotal = new double[] { 1, -1 };
            }
        }
        private void Q42(BS7910AnnexQToolkitData _tk)
        {
            PolynomialMembrane = new double[] { 0.5 };
            PolynomialBending = new double[] { 0.5, -1.0 };
            PolynomialSelfBalancing = new double[1];
            PolynomialTotal = new double[] { 1, -1 };
        }
        #endregion

        #region Q5
        private void Q51(BS7910AnnexQToolkitData _tk)
        {
            if (_tk.Material == AnnexQMaterial.Ferritic)
            {
                PolynomialMembrane = new double[] { 0.564 };
                PolynomialBending = new double[] { 0.307, -0.614 };
                PolynomialSelfBalancing = new double[] {
                    0.1541,
                    4.0918,
                    -27.861,
                    45.788,
                    -21.799
                };
                PolynomialTotal = new double[] {
                    1.025,
                    3.478,
                    -27.861,
                    45.788,
                    -21.799
                };
            }
            else
            {
                // Empty arrays make MembraneStress, BendingStress and SelfBalancingStress return 0
                // through their length checks, while the total stays a uniform 1.
                PolynomialMembrane = new double[] { };
                PolynomialBending = new double[] { };
                PolynomialSelfBalancing = new double[] { };
                PolynomialTotal = new double[] { 1 };
            }

        }
        private void Q52(BS7910AnnexQToolkitData _tk)
        {
            if (_tk.Material == AnnexQMaterial.Ferritic)
            {
                PolynomialMembrane = new double[] { 0.496 };
                PolynomialBending = new double[] { 0.216, -0.432 };
                PolynomialSelfBalancing = new double[] {
                    0.258,
                    2.758,
                    -24.125,
                    42.485,
                    -21.087
                };
                PolynomialTotal = new double[] {
                    0.97,
                    2.3267,
                    -24.125,
                    42.485,
                    -21.087
                };
            }
            else
            {
                PolynomialMembrane = new double[] { };
                PolynomialBending = new double[] { };
                PolynomialSelfBalancing = new double[] { };
                PolynomialTotal = new double[] { 1 };
            }
        }
        #endregion

        #region Q6
        /// <summary>
        /// Samples an exact piecewise profile at 250 points over u in [0, 1] and stores 5th-order
        /// least-squares fits of it; the Unfitted getters rebuild the exact form.
        /// </summary>
        private void Q6(BS7910AnnexQToolkitData _tk)
        {
            int numfit = 250;
            int fitOrder = 5;
            double[] xvals = new double[numfit];
            double[] yvals = new double[numfit];
            double[] ymvals = new double[numfit];
            double[] ybvals = new double[numfit];
            // Depth ratio where the uniform zone ends; up to it the total and membrane are 1 and
            // bending is 0.
            double zr_b = _tk.Zr / _tk.B;
            //Initialise
            for (int i = 0; i < numfit; i++)
            {
                xvals[i] = (double)i / (double)(numfit - 1);

                if (xvals[i] <= zr_b)
                {
                    yvals[i] = 1;
                    ymvals[i] = 1;
                    ybvals[i] = 0;

                }
                else
                {
                    // Beyond zr_b the total falls linearly to 0 at u = 1, and membrane plus
                    // bending equals it: 0.5/(1 - zr_b) × (2 - 2u) = (1 - u)/(1 - zr_b). For zr_b
                    // = 0.25 and u = 0.5: total 0.667, membrane 0.667, bending 0.
                    yvals[i] = 1 / (1 - zr_b) * (1 - xvals[i]);
                    ymvals[i] = 0.5 / (1 - zr_b);
                    ybvals[i] = ymvals[i] * (1 - 2 * xvals[i]);
                }
            }

            double[] coeffs = new double[fitOrder];
            PolynomialTotal = new double[fitOrder + 1];
            PolynomialMembrane = new double[fitOrder + 1];
            PolynomialBending = new double[fitOrder + 1];

            coeffs = Fit.Polynomial(xvals, yvals, fitOrder);
            Array.Copy(coeffs, PolynomialTotal, coeffs.Length);

            coeffs = Fit.Polynomial(xvals, ymvals, fitOrder);
            Array.Copy(coeffs, PolynomialMembrane, coeffs.Length);
            coeffs = Fit.Polynomial(xvals, ybvals, fitOrder);
            Array.Copy(coeffs, PolynomialBending, coeffs.Length);
            // Empty array: SelfBalancingStress returns 0 through its length check.
            PolynomialSelfBalancing = new double[0];

        }

        #endregion

        #region Getters
        /// <summary>
        /// z is in the same length units as B and is evaluated at u = z/B; results are fractions of
        /// yield, not scaled by Yield, and an empty array returns 0 instead of being evaluated.
        /// </summary>
        public double MembraneStress(double z)
        {
            if (PolynomialMembrane == null || PolynomialMembrane.Length == 0)
            {
                return 0;
            }

            return Polynomial.Evaluate(z / _tk.B, PolynomialMembrane);
        }
        public double BendingStress(double z)
        {
            if (PolynomialMembrane == null || PolynomialBending.Length == 0)
            {
                return 0;
            }

            return Polynomial.Evaluate(z / _tk.B, PolynomialBending);
        }
        public double SelfBalancingStress(double z)
        {
            if (PolynomialMembrane == null || PolynomialSelfBalancing.Length == 0)
            {
                return 0;
            }

            return Polynomial.Evaluate(z / _tk.B, PolynomialSelfBalancing);
        }

        public double TotalStress(double z)
        {
            if (PolynomialMembrane == null || PolynomialTotal.Length == 0)
            {
                return 0;
            }

            return Polynomial.Evaluate(z / _tk.B, PolynomialTotal);
        }
        /// <summary>
        /// For Q6 the Unfitted getters return the exact piecewise values that Q6 sampled, so the
        /// kink at zr_b is kept rather than smoothed by the fit. Other sections' polynomials are
        /// already exact and are evaluated directly.
        /// </summary>
        public double UnfittedMembraneStress(double z)
        {
            if (_tk.DocumentSection == AnnexQSection.Q6)
            {
                double zr_b = (_tk.Zr / _tk.B);
                if (z / _tk.B <= zr_b)
                {
                    return 1;
                }
                return 0.5 / (1 - zr_b);
            }
            return Polynomial.Evaluate(z / _tk.B, PolynomialMembrane);
        }
        public double UnfittedBendingStress(double z)
        {
            if (_tk.DocumentSection == AnnexQSection.Q6)
            {
                double zr_b = (_tk.Zr / _tk.B);
                if (z / _tk.B <= zr_b)
                {
                    return 0;
                }
                // For zr_b = 0.25 at z/B = 1: 0.5/0.75 × (1 - 2) = -0.667, the negative of the
                // membrane value there.
                return 0.5 / (1 - zr_b) * (1 - 2 * (z / _tk.B));
            }
            return Polynomial.Evaluate(z / _tk.B, PolynomialBending);
        }
        public double UnfittedSelfBalancingStress(double z)
        {
            if (_tk.DocumentSection == AnnexQSection.Q6)
            {
                return 0;
            }
            return Polynomial.Evaluate(z / _tk.B, PolynomialSelfBalancing);
        }
        public double UnfittedTotalStress(double z)
        {
            if (_tk.DocumentSection == AnnexQSection.Q6)
            {
                double zr_b = (_tk.Zr / _tk.B);
                if (z / _tk.B <= zr_b)
                {
                    return 1;
                }
                // Linear fall from 1 at zr_b to 0 at the far face; for zr_b = 0.25 and z/B = 0.5
                // it gives 0.667.
                return 1 / (1 - zr_b) * (1 - (z / _tk.B));
            }
            return Polynomial.Evaluate(z / _tk.B, PolynomialTotal);
        }
        #endregion

        /// <summary>
        /// Reads FittedTotal, so the result is in stress units already scaled by Yield and exists
        /// only after Calculate has run FitWithYield.
        /// </summary>
        public double Stress(double z)
        {
            return Polynomial.Evaluate(z / _tk.B, FittedTotal);
        }
    }
}
