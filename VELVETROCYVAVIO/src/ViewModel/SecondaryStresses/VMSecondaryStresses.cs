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
    public class VMSecondaryStresses : ParameterViewModel
    {
        private static readonly string[] Properties = { "SecondaryStressType", "AppropriateYieldRT", "AppropriateYieldAT", "AppropriateUTSAT", "ProofAppropriateYield" };

        protected override string[] ValidatedProperties => Properties;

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

            AddParameter(SensitiveCriticalParameter.Qm, "Secondary membrane stress (Qm)", c => c.SecondaryStresses.Qm, (c, x) => c.SecondaryStresses.Qm = x);
            AddParameter(SensitiveCriticalParameter.Qb, "Secondary bending stress (Qb)", c => c.SecondaryStresses.Qb, (c, x) => c.SecondaryStresses.Qb = x);
            AddParameter(SensitiveCriticalParameter.Qtm, "Thermal membrane stress (Qtm)", c => c.SecondaryStresses.Qtm, (c, x) => c.SecondaryStresses.Qtm = x);
            AddParameter(SensitiveCriticalParameter.Qtb, "Thermal bending stress (Qtb)", c => c.SecondaryStresses.Qtb, (c, x) => c.SecondaryStresses.Qtb = x);
            AddParameter(SensitiveCriticalParameter.AppropriateYieldRT, "Appropriate yield strength at room temperature",
                c => c.SecondaryStresses.AppropriateYieldRT, (c, x) => c.SecondaryStresses.AppropriateYieldRT = x);
        }

        /// <summary>
        /// An undefined kind leaves the solver without a residual stress calculation. As-welded
        /// stresses are the appropriate yield strength, so it must be given, at the assessment
        /// temperature too when that differs from room temperature. A zero UTS at temperature
        /// stands for the material's UTS; only a negative one is wrong.
        /// </summary>
        public override string GetValidationError(string propertyName)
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
    }
}
