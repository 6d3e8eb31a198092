using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.ViewModel.SecondaryStresses
{
    /// <summary>
    /// View model of the secondary (residual) stresses: the values a study can vary and the
    /// checks that the chosen kind of residual stress has the yield values it is built from.
    /// </summary>
    public class VMSecondaryStresses : IViewModel
    {
        private static readonly string[] ValidatedProperties = { "SecondaryStressType", "AppropriateYieldRT", "AppropriateYieldAT", "AppropriateUTSAT", "ProofAppropriateYield" };

        private readonly SecondaryStressContainer _secondaryStresses;
        private readonly ProofTested _proofTested;

        /// <summary>
        /// The flaw view model is taken for the callers' symmetry with the other stress view
        /// models; no check here depends on the flaw.
        /// </summary>
        public VMSecondaryStresses(SecondaryStressContainer secondaryStresses, ProofTested proofTested, IVMFlaw flawViewModel)
        {
            _secondaryStresses = secondaryStresses;
            _proofTested = proofTested;

            var table = SensitivityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            ViewModelHelper.AddParameter(table, SensitiveCriticalParameter.Qm, "Secondary membrane stress (Qm)", c => c.SecondaryStresses.Qm, (c, x) => c.SecondaryStresses.Qm = x);
            ViewModelHelper.AddParameter(table, SensitiveCriticalParameter.Qb, "Secondary bending stress (Qb)", c => c.SecondaryStresses.Qb, (c, x) => c.SecondaryStresses.Qb = x);
            ViewModelHelper.AddParameter(table, SensitiveCriticalParameter.Qtm, "Thermal membrane stress (Qtm)", c => c.SecondaryStresses.Qtm, (c, x) => c.SecondaryStresses.Qtm = x);
            ViewModelHelper.AddParameter(table, SensitiveCriticalParameter.Qtb, "Thermal bending stress (Qtb)", c => c.SecondaryStresses.Qtb, (c, x) => c.SecondaryStresses.Qtb = x);
            ViewModelHelper.AddParameter(table, SensitiveCriticalParameter.AppropriateYieldRT, "Appropriate yield strength at room temperature",
                c => c.SecondaryStresses.AppropriateYieldRT, (c, x) => c.SecondaryStresses.AppropriateYieldRT = x);
        }

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters { get; }

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters => SensitivityParameters;

        /// <summary>
        /// An undefined kind leaves the solver without a residual stress calculation. As-welded
        /// stresses are the appropriate yield strength, so it must be given, at the assessment
        /// temperature too when that differs from room temperature. A zero UTS at temperature
        /// stands for the material's UTS; only a negative one is wrong.
        /// </summary>
        public string GetValidationError(string propertyName)
        {
            var ss = _secondaryStresses;
            bool asWelded = ss.SecondaryStressType == SecondaryStressType.As_Welded;
            bool atTemperature = ss.AssessmentTemperatureGreaterThanRoomTemperature || ss.AssessmentTemperatureLessThanRoomTemperature;

            switch (propertyName)
            {
                case "SecondaryStressType":
                    if (ss.SecondaryStressType == SecondaryStressType.undefined)
                        return CommonStrings.STR_ErrorSecondaryStressNotSet;
                    break;
                case "AppropriateYieldRT":
                    if (asWelded && ss.AppropriateYieldRT <= 0)
                        return String.Format(CommonStrings.STR_ErrorSecondaryYieldRT, ss.AppropriateYieldRT);
                    break;
                case "AppropriateYieldAT":
                    if (asWelded && atTemperature && ss.AppropriateYieldAT <= 0)
                        return String.Format(CommonStrings.STR_ErrorSecondaryYieldAT, ss.AppropriateYieldAT);
                    break;
                case "AppropriateUTSAT":
                    if (atTemperature && ss.AppropriateUTSAT < 0)
                        return String.Format(CommonStrings.STR_ErrorSecondaryUTSAT, ss.AppropriateUTSAT);
                    break;
                case "ProofAppropriateYield":
                    if (_proofTested != null && _proofTested.ProofEnabled && _proofTested.AppropriateYield <= 0)
                        return String.Format(CommonStrings.STR_ErrorYield, _proofTested.AppropriateYield);
                    break;
            }
            return null;
        }

        public ErrorList CheckParameters()
        {
            return ViewModelHelper.CheckAll(ValidatedProperties, GetValidationError);
        }

        public bool IsValid => CheckParameters().Count == 0;
    }
}
