/*
 * Supplies secondary stress terms for an assessment case. Calculate picks a strategy from the
 * container's SecondaryStressType, and Qm and Qb run it first if no strategy is set yet.
 * CalculateRelaxedValue and CalculateProofRelaxedValue scale a yield value by how a reference
 * stress compares with a mean of yield and tensile strength. They store their results for
 * QmRelaxed and QmProof, which return 0 until those methods run. Which yield is used depends on
 * the stress type, the relaxation flag and the assessment-temperature flags in the container.
 */
using System;
using VELVETRO.CYVAVIO.Calculations.Stresses.SecondaryStresses;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;
using VELVETRO.CYVAVIO.FactoryBuilder.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    public class SecondaryStress : IDataObject, ISecondaryStress
    {
        private ISecondaryStressCalculation _ssCalc;
        private IVMFlaw m_flawvm;
        private double _qmRelaxed;
        private double _qmProof;

        private SecondaryStressContainer m_secondaryStresses;

        public SecondaryStress(AssessmentCase _case) : this(_case.SecondaryStresses)
        {
            m_flawvm = GeometryFactory.ViewModelFactory(_case);
        }

        private Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger("SecondaryStress");

        public SecondaryStress(SecondaryStressContainer ssc)
        {
            SecondaryStresses = ssc;
        }

        /// <summary>
        /// A weight-function type that cannot be used is rewritten to Known in the container
        /// itself, so the change persists. An undefined type is logged and, like any unlisted type,
        /// leaves no strategy set, so Qm and Qb need one of the four handled types.
        /// </summary>
        public void Calculate()
        {
            if (SecondaryStresses.SecondaryStressType ==
                SecondaryStressType.AnnexQWeightFunction &&
                !UseWeightFunction)
            {
                // User cannot set the secondary stress to WF when values are missing
                // Default to Known
                SecondaryStresses.SecondaryStressType = SecondaryStressType.Known;
            }

            switch (SecondaryStresses.SecondaryStressType)
            {
                case SecondaryStressType.Known:
                    _ssCalc = new KnownStresses();
                    break;

                case SecondaryStressType.As_Welded:
                    _ssCalc = new AsWelded();
                    break;

                case SecondaryStressType.PWHT:
                    _ssCalc = new PWHT();
                    break;

                case SecondaryStressType.AnnexQWeightFunction:
                    _ssCalc = new WeightFunction(SecondaryStresses);
                    break;

                case SecondaryStressType.undefined:
                    _logger.DebugFormat("Secondary stress type not implemented : {0}", SecondaryStresses.SecondaryStressType);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Returns 0 unless relaxation applies. Otherwise F = min(1, 1.4 − refStress / mean) and Qm
        /// = F × the AT yield. The lesser of that Qm and the yield is raised to 0.4 × the AT yield
        /// when it is below that and is not the yield itself. Take yield 300 both ways, a mean of
        /// 400 and Qtm 10: refStress 320 gives F 0.6, 180 and a result of 190. refStress 480 gives
        /// F 0.2, 60 raised to 120, and a result of 130.
        /// </summary>
        public void CalculateRelaxedValue(double refStress, MaterialProperties _mprop)
        {
            if (!TryRelaxation)
            {
                _qmRelaxed = 0.0;
                return;
            }

            // A zero AppropriateUTSAT is filled from the material UTS and written back into the
            // container.
            if (SecondaryStresses.AppropriateUTSAT == 0)
                SecondaryStresses.AppropriateUTSAT = _mprop.UTS;

            var mean = (_mprop.YieldStrength + _mprop.UTS) / 2;

            // Either temperature flag switches the mean to the assessment-temperature yield and
            // UTS.
            if ((SecondaryStresses.AssessmentTemperatureGreaterThanRoomTemperature
                || SecondaryStresses.AssessmentTemperatureLessThanRoomTemperature))
            {
                mean = (SecondaryStresses.AppropriateYieldAT + SecondaryStresses.AppropriateUTSAT) / 2;
            }

            var Ffactor = Math.Min(1, 1.4 - (refStress / mean));

            var appropriateYield = AppropriateYieldRTorAT();
            if (SecondaryStresses.AssessmentTemperatureLessThanRoomTemperature)
            {
                // Sy at RT in BS653X is 1600MPa, limitation required.
                appropriateYield = SecondaryStresses.AppropriateYieldRT;
            }

            var appropriateYieldAT = AppropriateYieldRTorAT();
            if (SecondaryStresses.AssessmentTemperatureLessThanRoomTemperature)
            {
                appropriateYieldAT = SecondaryStresses.AppropriateYieldAT;
            }

            // Clamped at 0, so a reference stress above 1.4 times the mean cannot give a negative
            // Qm.
            var Qm = Math.Max(0.0, (Ffactor * appropriateYieldAT));
            var lesser = Math.Min(appropriateYield, Qm);

            // PD6493 limitation - Qm can't be 0.
            if (lesser != appropriateYield && lesser < 0.4 * appropriateYieldAT)
            {
                lesser = 0.4 * appropriateYieldAT;
            }

            _qmRelaxed = Math.Max(0, lesser + SecondaryStresses.Qtm);
        }

        /// <summary>
        /// F is clamped to the range 0.4 to 1 before it scales the yield, so no separate floor step
        /// is needed. A ratio of 1.2 gives 0.2, clamped to 0.4, and with yield 300 and Qtm 10 the
        /// result is 130.
        /// </summary>
        public void CalculateProofRelaxedValue(double refStressOverFlow, double appropriateYield)
        {
            // Refstress overflow is, well, refstress = refstress / flowstress.
            // Calculate Qm for proof test then add Qtm
            var Ffactor = Math.Max(0.4, Math.Min(1, 1.4 - refStressOverFlow));
            _qmProof = (Ffactor * appropriateYield) + SecondaryStresses.Qtm;
        }

        #region Properties

        /// <summary>
        /// False under mismatch; otherwise true only for as-welded or PWHT types with
        /// RelaxationEnabled.
        /// </summary>
        public bool TryRelaxation
        {
            get
            {
                if (m_flawvm != null && m_flawvm.UseMismatch)
                {
                    return false;
                }
                return (SecondaryStresses.SecondaryStressType == SecondaryStressType.As_Welded ||
                    SecondaryStresses.SecondaryStressType == SecondaryStressType.PWHT) &&
                    SecondaryStresses.RelaxationEnabled;
            }
        }

        /// <summary>
        /// False without a flaw view model. Otherwise the geometry must allow a weight function and
        /// the container must hold one.
        /// </summary>
        public bool UseWeightFunction
        {
            get
            {
                if (m_flawvm == null || SecondaryStresses == null)
                    return false;
                return m_flawvm.WeightFunctionPossible && SecondaryStresses.HasWeightFunction;
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// The assessment-temperature yield applies only to as-welded stresses with relaxation
        /// enabled and a temperature flag set; every other case returns the room-temperature yield.
        /// </summary>
        private double AppropriateYieldRTorAT()
        {
            if (SecondaryStresses.RelaxationEnabled &&
                SecondaryStressType.As_Welded == SecondaryStresses.SecondaryStressType)
            {
                if (SecondaryStresses.AssessmentTemperatureGreaterThanRoomTemperature ||
                    SecondaryStresses.AssessmentTemperatureLessThanRoomTemperature)
                {
                    return SecondaryStresses.AppropriateYieldAT;
                }
            }
            return SecondaryStresses.AppropriateYieldRT;
        }

        public double QmRelaxed()
        {
            return _qmRelaxed;
        }

        public double QmProof()
        {
            return _qmProof;
        }

        public double Qtm()
        {
            return SecondaryStresses.Qtm;
        }

        public double Qtb()
        {
            return SecondaryStresses.Qtb;
        }

        /// <summary>
        /// The yield passed in is what the as-welded strategy returns as Qm; the known-stresses
        /// strategy ignores it.
        /// </summary>
        public double Qm()
        {
            if (_ssCalc == null)
                Calculate();
            return _ssCalc.Qm(SecondaryStresses, AppropriateYieldRTorAT());
        }

        public double Qb()
        {
            if (_ssCalc == null)
                Calculate();
            return _ssCalc.Qb(SecondaryStresses);
        }

        #endregion Public Methods

        #region Properties

        /// <summary>
        /// Creates an empty container on first read; the setter ignores the same reference.
        /// </summary>
        public SecondaryStressContainer SecondaryStresses
        {
            get
            {
                if (m_secondaryStresses == null)
                {
                    m_secondaryStresses = new SecondaryStressContainer();
                }

                return m_secondaryStresses;
            }
            set
            {
                if (m_secondaryStresses == value)
                    return;
                m_secondaryStresses = value;
            }
        }

        #endregion Properties

        #region IDataObject Members

        public ErrorList CheckParameters()
        {
            throw new NotSupportedException();
        }

        public bool IsValid
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsDirty
        {
            get { throw new NotSupportedException(); }
        }

        public bool RequiresCalculation
        {
            get { throw new NotSupportedException(); }
        }

        #endregion IDataObject Members
    }
}
