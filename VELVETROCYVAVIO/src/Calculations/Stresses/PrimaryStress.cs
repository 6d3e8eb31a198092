/*
 * Supplies primary stress terms for a flaw assessment: membrane and bending stress, their split
 * membrane parts, pressure, stress concentration factors and a through-section stress polynomial.
 * Most values are scaled by a partial safety factor taken from the flaw view model. Pm and Pb also
 * fold in the misalignment factor that the assessment-case constructor gets from
 * MisalignmentCalculator. The overloads taking proofTested switch to the proof-test values in
 * ProofStresses. Calculate must run before PAcrossFlaw, which rescales the across-section
 * coefficients to the flaw depth and stores them, and PAcrossFlaw must run before Sigma, which
 * evaluates that stored result.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using MathNet.Numerics;
using MathNet.Numerics.LinearRegression;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    public class PrimaryStress : IDataObject, IPrimaryStress
    {
        public double[] m_fittedX;
        public double[] m_fittedStress;
        private PrimaryStressSettings _psettings;
        private ProofTested _proof;
        private IVMFlaw m_flawvm;
        private PrimaryStressContainer m_primaryStresses;
        /// <summary>
        /// Both misalignment fields are set only by the assessment-case constructor. The other
        /// constructors leave Misalignment at 0, so Pm and Pb get no misalignment term.
        /// </summary>
        private readonly DataModel.Stresses.Misalignment.MisalignmentContainer _misalignment;
        private readonly double Misalignment;

        public PrimaryStress(PrimaryStressContainer primaryStress)
        {
            PrimaryStresses = primaryStress;
        }

        public PrimaryStress(PrimaryStressContainer primaryStress, IVMFlaw _vm)
            : this(primaryStress)
        {
            m_flawvm = _vm;
        }

        /// <summary>
        /// Running the calculator overwrites OverallMisalignmentFactor in the case's own container
        /// before it is copied here. Without misalignment data the factor stays 0.
        /// </summary>
        public PrimaryStress(AssessmentCase _case)
            : this(_case.PrimaryStresses, GeometryFactory.ViewModelFactory(_case))
        {
            ProofStresses = _case.ProofTested;
            _misalignment = _case.Misalignment;

            Misalignment = 0.0;
            if (_misalignment != null)
            {
                var mCalc = new MisalignmentCalculator(_misalignment);
                mCalc.Calculate();
                Misalignment = _misalignment.OverallMisalignmentFactor;
            }
        }

        #region Serialization Stuff

        /// <summary>
        /// Only the container and the fitted arrays are restored. The flaw view model and proof
        /// data stay null, so PSFs is 1 and the split, mismatch and pressure branches fall back to
        /// their defaults.
        /// </summary>
        protected PrimaryStress(SerializationInfo info, StreamingContext context)
        {
            m_primaryStresses = (PrimaryStressContainer)info.GetValue("m_primaryStresses", typeof(PrimaryStressContainer));
            m_fittedX = (double[])info.GetValue("m_fittedX", typeof(double[]));
            m_fittedStress = (double[])info.GetValue("m_fittedStress", typeof(double[]));
        }

        #endregion Serialization Stuff

        public PrimaryStress()
        {
        }

        /// <summary>
        /// This is 1.0 unless the flaw view model has partial safety factors switched on; for
        /// example, a StressPSF of 1.2 turns Pm 100 into 120.
        /// </summary>
        private double PSFs
        {
            get
            {
                if (FlawViewModel != null && FlawViewModel.PSFs != null && FlawViewModel.PSFs.UsePartialSafetyFactors)
                    return FlawViewModel.PSFs.StressPSF;
                return 1.0;
            }
        }

        /// <summary>
        /// Every type other than polynomial, undefined included, takes the straight-line route from
        /// Pm and Pb. The settings are kept for the polynomial fit and its linearisation.
        /// </summary>
        public void Calculate(PrimaryStressSettings psettings)
        {
            _psettings = psettings;

            if (m_primaryStresses.PrimaryStressType == PrimaryStressType.polynomial)
                CalculateFromPolynomial();
            else
                CalculateFromLinearised();
        }

        /// <summary>
        /// With proofTested, ProofStresses must be set. Proof values get the safety factor but
        /// never the misalignment or mismatch adjustments that Pm() applies.
        /// </summary>
        public double Pm(bool proofTested)
        {
            double result = 0;
            if (!proofTested)
            {
                result = Pm();
            }
            else if (m_flawvm != null && m_flawvm.UseSplitPrimaryStresses)
            {
                result = (_proof.Pma + _proof.Pmp + _proof.Pmb) * PSFs; // No secondary membrane behind the flaw.
            }
            else
            {
                result = _proof.Pm * PSFs;
            }

            return result;
        }

        public double Pb(bool proofTested)
        {
            double result = 0;
            if (!proofTested)
            {
                result = Pb();
            }
            else if (m_flawvm != null && m_flawvm.UseSplitPrimaryStresses)
            {
                result = _proof.Pbl * PSFs;
            }
            else
            {
                result = _proof.Pb * PSFs;
            }

            return result;
        }

        /// <summary>
        /// In proof mode the split parts are 0 unless split primary stresses are in use; Pma, Pmb
        /// and Pbl below follow the same rule.
        /// </summary>
        public double Pmp(bool proofTested)
        {
            double result = 0;
            if (!proofTested)
            {
                result = Pmp();
            }
            else if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
            {
                result = 0;
            }
            else
            {
                result = _proof.Pmp * PSFs;
            }
            return result;
        }

        public double Pma(bool proofTested)
        {
            double result = 0;
            if (!proofTested)
            {
                result = Pma();
            }
            else if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
            {
                result = 0;
            }
            else
            {
                result = _proof.Pma * PSFs;
            }
            return result;
        }

        public double Pmb(bool proofTested)
        {
            double result = 0;
            if (!proofTested)
            {
                result = Pmb();
            }
            else if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
            {
                result = 0;
            }
            else
            {
                result = _proof.Pmb * PSFs;
            }
            return result;
        }

        public double Pbl(bool proofTested)
        {
            double result = 0;
            if (!proofTested)
            {
                result = Pbl();
            }
            else if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
            {
                result = 0;
            }
            else
            {
                result = _proof.Pbl * PSFs;
            }
            return result;
        }

        /// <summary>
        /// With mismatch, the full Pm is raised by the misalignment factor, and neither the split
        /// parts nor the safety factor apply: Misalignment 0.1 and Pm 100 give 110. Otherwise the
        /// three split parts are summed, or Pm is taken, and the result is scaled.
        /// </summary>
        public double Pm()
        {
            if (m_flawvm != null && m_flawvm.UseMismatch)
            {
                return (1 + Misalignment) * m_primaryStresses.Pm; // Use the full membrane stress behind HAZ.
            }
            double result;
            if (m_flawvm != null && m_flawvm.UseSplitPrimaryStresses)
            {
                result = m_primaryStresses.Pma + m_primaryStresses.Pmp + m_primaryStresses.Pmb;
            }
            else
            {
                result = m_primaryStresses.Pm;
            }
            result *= PSFs;

            return result;
        }

        /// <summary>
        /// Returns 0 under mismatch, since Pm() then carries the misalignment. Otherwise
        /// misalignment adds a bending part equal to the factor times Pm(): Pb 20, Pm 100, PSF 1.2
        /// and Misalignment 0.1 give 24 + 0.1 × 120 = 36.
        /// </summary>
        public double Pb()
        {
            if (m_flawvm != null && m_flawvm.UseMismatch)
            {
                return 0.0;
            }
            double result;
            if (m_flawvm != null && m_flawvm.UseSplitPrimaryStresses)
            {
                result = m_primaryStresses.Pbl;
            }
            else
            {
                result = m_primaryStresses.Pb;
            }
            result *= PSFs;
            if (Misalignment != 0.0)
            {
                result += Misalignment * Pm();
            }
            return result;
        }

        /// <summary>
        /// This is 0 unless split primary stresses are in use, and otherwise the stored value as
        /// is. Pma, Pmb and Pbl follow the same pattern.
        /// </summary>
        public double Pmp()
        {
            if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
                return 0.0;
            return m_primaryStresses.Pmp;
        }

        public double Pma()
        {
            if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
                return 0.0;
            return m_primaryStresses.Pma;
        }

        public double Pmb()
        {
            if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
                return 0.0;
            return m_primaryStresses.Pmb;
        }

        public double Pbl()
        {
            if (m_flawvm == null || !m_flawvm.UseSplitPrimaryStresses)
                return 0.0;
            return m_primaryStresses.Pbl;
        }

        /// <summary>
        /// Crack-face pressure here, and Pressure below, are both 0 unless the flaw view model asks
        /// for pressure.
        /// </summary>
        public double CrackFacePressure()
        {
            if (m_flawvm == null || !m_flawvm.UsePressure)
                return 0.0;
            return m_primaryStresses.CrackFacePressure;
        }

        public double Pressure()
        {
            if (m_flawvm == null || !m_flawvm.UsePressure)
                return 0.0;
            return m_primaryStresses.Pressure;
        }

        public double Ktm()
        {
            return m_primaryStresses.Ktm;
        }

        public double Ktb()
        {
            return m_primaryStresses.Ktb;
        }

        /// <summary>
        /// This is 1.0 unless the container's UseReferenceStressFactor is set.
        /// </summary>
        public double ReferenceStressFactor()
        {
            if (m_primaryStresses.UseReferenceStressFactor)
            {
                return m_primaryStresses.ReferenceStressFactor;
            }
            else
                return 1.0;
        }

        public double[] PAcrossSection()
        {
            return m_primaryStresses.PolynomialCoefficientsAcrossSection;
        }

        /// <summary>
        /// Divides coefficient i by (B/a)^i, which turns a polynomial over the section depth into
        /// one over the flaw depth. For B 20 and a 5, B/a is 4, so c1 is divided by 4 and c2 by 16,
        /// while c0 is unchanged. The result replaces PolynomialCoefficientsAcrossFlaw in the
        /// container, which Sigma then reads.
        /// </summary>
        public double[] PAcrossFlaw(double a, double B)
        {
            double BonA = B / a;
            m_primaryStresses.PolynomialCoefficientsAcrossFlaw = new double[PAcrossSection().Length];
            for (int i = 0; i < m_primaryStresses.PolynomialCoefficientsAcrossFlaw.Length; i++)
            {
                m_primaryStresses.PolynomialCoefficientsAcrossFlaw[i] =
                    m_primaryStresses.PolynomialCoefficientsAcrossSection[i] / Math.Pow(BonA, i);
            }
            return m_primaryStresses.PolynomialCoefficientsAcrossFlaw;
        }

        public double Sigma(double u)
        {
            return Polynomial.Evaluate(u, m_primaryStresses.PolynomialCoefficientsAcrossFlaw);
        }

        /// <summary>
        /// Creates an empty container on first read, so the getter never returns null.
        /// </summary>
        public PrimaryStressContainer PrimaryStresses
        {
            get
            {
                if (m_primaryStresses == null)
                {
                    m_primaryStresses = new PrimaryStressContainer();
                }

                return m_primaryStresses;
            }
            set { m_primaryStresses = value; }
        }

        public IVMFlaw FlawViewModel
        {
            get
            {
                return m_flawvm;
            }
            set
            {
                if (m_flawvm == value)
                    return;
                m_flawvm = value;
            }
        }

        public ProofTested ProofStresses
        {
            get
            {
                return _proof;
            }
            set
            {
                if (_proof == value)
                    return;
                _proof = value;
            }
        }

        #region IPrimaryStress Members

        /// <summary>
        /// When proof data is enabled this reads the flaw view model, so FlawViewModel must be set
        /// by then.
        /// </summary>
        public bool ConsiderProofRelaxation
        {
            get
            {
                return ProofStresses != null && ProofStresses.ProofEnabled && !m_flawvm.UseMismatch && m_flawvm.RefStress != RefStressSolution.UserDefined;
            }
        }

        /// <summary>
        /// Reads the flaw view model once the container has an enabled weight function, so
        /// FlawViewModel must be set.
        /// </summary>
        public bool UseWeightFunction
        {
            get
            {
                return PrimaryStresses.WeightFunction != null && PrimaryStresses.UseWeightFunction && m_flawvm.WeightFunctionPossible;
            }
        }

        #endregion IPrimaryStress Members

        private void CalculateFromLinearised()
        {
            GenerateCoefficientsFromPmPb();
        }

        private void CalculateFromPolynomial()
        {
            m_fittedStress = new double[1001];
            double offset = 0;
            // The fit uses the stored X as given, while the linearisation below evaluates the fit
            // at x / B, so X is treated as fractions of the thickness B.
            m_primaryStresses.PolynomialCoefficientsAcrossSection = PolynomialFit(m_primaryStresses.X, m_primaryStresses.Stress, offset, _psettings.Order);

            // The fitted coefficients stay as the across-section polynomial; only Pm and Pb in the
            // container are replaced. Pm is the mean over the thickness, and Pb is −6/B² times the
            // first moment about mid-thickness.
            if (_psettings.LineariseData)
            {
                // Discussed in the analysis group.  Preference is to calculate linearised Pm and Pb (back in Pm/Pb based format) then reconvert them using the same shape into a polynomial to satisfy all cases.
                m_primaryStresses.Pm = (MathNet.Numerics.Integrate.OnClosedInterval(
                    x => Polynomial.Evaluate(x / _psettings.B, m_primaryStresses.PolynomialCoefficientsAcrossSection)
                        , 0, _psettings.B) / _psettings.B);

                // Shifting x by −B/2 takes the moment about mid-thickness. A profile of 120 at x =
                // 0 falling linearly to 80 at x = B gives Pb 20, with Pm 100 from above.
                offset = -_psettings.B / 2;
                m_primaryStresses.Pb = (MathNet.Numerics.Integrate.OnClosedInterval(
                    x => Polynomial.Evaluate(x / _psettings.B, m_primaryStresses.PolynomialCoefficientsAcrossSection) * (offset + x)
                        , 0, _psettings.B) * -6 / Math.Pow(_psettings.B, 2.0));
            }
        }

        private void GenerateCoefficientsFromPmPb()
        {
            // Seven coefficients, with only c0 and c1 set, make a straight line: Pm + Pb at u = 0
            // and Pm - Pb at u = 1. For example Pm 100 and Pb 20 give 120 falling to 80.
            m_primaryStresses.PolynomialCoefficientsAcrossSection = new double[7];
            // Pm() and Pb() already include the safety factor and misalignment, so the line
            // carries them too. Under mismatch Pb() is 0 and the line is flat.
            m_primaryStresses.PolynomialCoefficientsAcrossSection[0] = Pm() + Pb();
            m_primaryStresses.PolynomialCoefficientsAcrossSection[1] = -2 * Pb();
        }

        /// <summary>
        /// Copies X so the caller's array is not shifted, and caps the degree at one less than the
        /// point count: three points with order 6 give a quadratic. Coefficients come back lowest
        /// power first, which is the order Polynomial.Evaluate expects.
        /// </summary>
        private static double[] PolynomialFit(double[] X, double[] Sigma, double offset, int order)
        {
            var offsetX = new double[X.Length];
            X.CopyTo(offsetX, 0);
            if (offset != 0)
                for (var i = 0; i < offsetX.Length; i++)
                {
                    offsetX[i] = offsetX[i] + offset;
                }
            return MathNet.Numerics.Fit.Polynomial(offsetX, Sigma, Math.Min(X.Length - 1, order), DirectRegressionMethod.QR);
        }

        #region IDataObject Members

        /// <summary>
        /// Reports the same error for a missing container and for an undefined stress type.
        /// </summary>
        public ErrorList CheckParameters()
        {
            var errors = new ErrorList();

            if (PrimaryStresses == null)
            {
                errors.Add(new ErrorMessage("PrimaryStress", "Primary stress: Not set", 1, ErrorLevel.Error));
            }
            else if (PrimaryStresses.PrimaryStressType == PrimaryStressType.undefined)
            {
                errors.Add(new ErrorMessage("PrimaryStress", "Primary stress: Not set", 1, ErrorLevel.Error));
            }

            return errors;
        }

        public bool IsValid
        {
            get
            {
                return CheckParameters().Count == 0;
            }
        }

        public bool IsDirty { get { throw new NotSupportedException(); } }
        public bool RequiresCalculation { get { throw new NotSupportedException(); } }

        #endregion IDataObject Members
    }

    /// <summary>
    /// Settings for Calculate. B is the thickness used in the linearisation integrals, Order is the
    /// highest fit degree before capping, and LineariseData says whether to rebuild Pm and Pb from
    /// the fit.
    /// </summary>
    public class PrimaryStressSettings
    {
        public double a { get; set; }

        public double B { get; set; }

        public int Order { get; set; }

        public bool LineariseData { get; set; }

        public PrimaryStressSettings(double a, double B, int order, bool lineariseData)
        {
            this.a = a;
            this.B = B;
            this.Order = order;
            this.LineariseData = lineariseData;
        }
    }
}
