/*
 * Describes the primary stresses for sensitivity and criticality studies and validates the
 * stresses entered. The constructor registers each stress a study can vary once, in the base
 * class's table, which also serves as the criticality table. Each entry's setter writes into the
 * PrimaryStresses of the case it is given. GetValidationError reads PrimaryStressContainer, so
 * that container must be set before checking. Until it is set, or while its type is undefined,
 * only the PrimaryStress name reports an error. The flaw view model passed to the constructor
 * decides whether pressure is checked.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.DataModel.Stresses.Primary;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.ViewModel.PrimaryStresses
{
    /// <summary>
    /// View model of the primary stresses: the stresses a sensitivity or criticality study can
    /// vary, and the checks on the stresses entered.
    /// </summary>
    public class VMPrimaryStresses : ParameterViewModel
    {
        /// <summary>
        /// PrimaryStress has no case of its own in the switch; its message comes only from the
        /// early return for a missing or undefined container. Pb and the other split stresses are
        /// not in this list and are never checked.
        /// </summary>
        private static readonly string[] Properties = { "PrimaryStress", "Pm", "Ktm", "Ktb", "ReferenceStressFactor", "Pressure" };

        protected override string[] ValidatedProperties => Properties;

        /// <summary>
        /// This may be null, and then pressure is never checked.
        /// </summary>
        private readonly IVMFlaw _flawViewModel;

        public VMPrimaryStresses(IVMFlaw flawViewModel)
        {
            _flawViewModel = flawViewModel;

            // The getters and setters act on the AssessmentCase the study passes in, through its
            // PrimaryStresses, not on PrimaryStressContainer.
            AddParameter(SensitiveCriticalParameter.Pm, "Primary membrane stress (Pm)", c => c.PrimaryStresses.Pm, (c, x) => c.PrimaryStresses.Pm = x);
            AddParameter(SensitiveCriticalParameter.Pb, "Primary bending stress (Pb)", c => c.PrimaryStresses.Pb, (c, x) => c.PrimaryStresses.Pb = x);
            AddParameter(SensitiveCriticalParameter.Pma, "Primary membrane stress (Pma)", c => c.PrimaryStresses.Pma, (c, x) => c.PrimaryStresses.Pma = x);
            AddParameter(SensitiveCriticalParameter.Pmp, "Primary membrane stress (Pmp)", c => c.PrimaryStresses.Pmp, (c, x) => c.PrimaryStresses.Pmp = x);
            AddParameter(SensitiveCriticalParameter.Pmb, "Primary membrane stress (Pmb)", c => c.PrimaryStresses.Pmb, (c, x) => c.PrimaryStresses.Pmb = x);
            AddParameter(SensitiveCriticalParameter.Pbl, "Primary bending stress (Pbl)", c => c.PrimaryStresses.Pbl, (c, x) => c.PrimaryStresses.Pbl = x);
            AddParameter(SensitiveCriticalParameter.Ktm, "Membrane stress concentration (Ktm)", c => c.PrimaryStresses.Ktm, (c, x) => c.PrimaryStresses.Ktm = x);
            AddParameter(SensitiveCriticalParameter.Ktb, "Bending stress concentration (Ktb)", c => c.PrimaryStresses.Ktb, (c, x) => c.PrimaryStresses.Ktb = x);
            // Both keep the ratio Pm/Pb: the other stress is rescaled with the old ratio before
            // the entered one is stored. With Pm = 100 and Pb = 50, entering Pm = 200 sets Pb = 100.
            AddParameter(SensitiveCriticalParameter.PmPbRatioEnteringPm, "constant Pm/Pb, entering Pm", c => c.PrimaryStresses.Pm,
                (c, x) => { c.PrimaryStresses.Pb = x * (c.PrimaryStresses.Pb / c.PrimaryStresses.Pm); c.PrimaryStresses.Pm = x; });
            // This is the mirror of the entry above: with Pm = 100 and Pb = 50, entering Pb = 25
            // sets Pm = 50 before Pb is stored.
            AddParameter(SensitiveCriticalParameter.PmPbRatioEnteringPb, "constant Pm/Pb, entering Pb", c => c.PrimaryStresses.Pb,
                (c, x) => { c.PrimaryStresses.Pm = x * (c.PrimaryStresses.Pm / c.PrimaryStresses.Pb); c.PrimaryStresses.Pb = x; });
        }

        public PrimaryStressContainer PrimaryStressContainer { get; set; }

        public override string GetValidationError(string propertyName)
        {
            var ps = PrimaryStressContainer;
            // A missing or undefined container stops every other check, so the only error shown is
            // the one asking for the primary stresses.
            if (ps == null || ps.PrimaryStressType == PrimaryStressType.undefined)
                return propertyName == "PrimaryStress" ? CommonStrings.STR_ErrorPrimaryStresses : null;

            switch (propertyName)
            {
                case "Pm":
                    // A negative Pm is rejected only for the linear stress type; other types
                    // accept any Pm.
                    if (ps.PrimaryStressType == PrimaryStressType.linear && ps.Pm < 0)
                        return String.Format(CommonStrings.STR_ErrorPm, ps.Pm);
                    break;
                case "Ktm":
                    // Zero or a negative value fails; any positive concentration factor passes.
                    if (ps.Ktm <= 0)
                        return String.Format(CommonStrings.STR_ErrorKtm, ps.Ktm);
                    break;
                case "Ktb":
                    if (ps.Ktb <= 0)
                        return String.Format(CommonStrings.STR_ErrorKtb, ps.Ktb);
                    break;
                case "ReferenceStressFactor":
                    // The factor is checked only while UseReferenceStressFactor is on, so a zero
                    // left over while it is off raises no error.
                    if (ps.UseReferenceStressFactor && ps.ReferenceStressFactor <= 0)
                        return String.Format(CommonStrings.STR_ErrorRefStressFactor, ps.ReferenceStressFactor);
                    break;
                case "Pressure":
                    // Pressure is checked only where the flaw view model reports UsePressure; a
                    // pressure of zero passes.
                    if (_flawViewModel != null && _flawViewModel.UsePressure && ps.Pressure < 0)
                        return String.Format(CommonStrings.STR_ErrorPressure, ps.Pressure);
                    break;
            }
            return null;
        }
    }
}
