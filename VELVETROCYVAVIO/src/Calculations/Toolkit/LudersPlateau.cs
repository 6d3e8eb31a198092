/*
 * Decides whether a steel should be assumed to have a yield plateau, from the process route,
 * composition, heat treatment and yield strength stored in LudersPlateauToolkitData. The Visible
 * methods form a cascade for choosing inputs: process routes are filtered by yield strength,
 * compositions by the chosen route, and heat treatments by the chosen composition. Calculate then
 * tests four rule sets in a fixed order and writes the first match to AssumeYieldPlateau; if none
 * matches, that property is left unchanged. Enum values a switch does not handle are logged at
 * Info level and treated as not visible.
 */
using Common.Logging;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class LudersPlateau
    {
        private readonly LudersPlateauToolkitData _tkData;
        private readonly ILog _logger = LogManager.GetLogger("LudersPlateau");

        public LudersPlateau(LudersPlateauToolkitData tkData)
        {
            _tkData = tkData;            
        }

        /// <summary>
        /// Order decides ties: a data set meeting both DefiniteYes and a later rule gets Yes. For
        /// example, Composition ConventionalSteels gives Yes whatever the heat treatment.
        /// </summary>
        public void Calculate()
        {
            if (DefiniteYes())
            {
                _tkData.AssumeYieldPlateau = LudersResult.Yes;
            }
            else if (DefiniteNo())
            {
                _tkData.AssumeYieldPlateau = LudersResult.No;
            }
            else if (MaybeYes())
            {
                _tkData.AssumeYieldPlateau = LudersResult.YesButNotCertain;
            }
            else if (MaybeNo())
            {
                _tkData.AssumeYieldPlateau = LudersResult.NoButNotCertain;
            }
        }

        /// <summary>
        /// As-rolled and normalised routes are offered only up to a yield strength of 350,
        /// as-quenched up to 1050, and controlled rolled or quenched and tempered at any strength.
        /// </summary>
        public bool ProcessVisible(LudersProcessRoute process)
        {
            switch (process)
            {
                case LudersProcessRoute.AsRolled:
                    return _tkData.YieldStrength <= 350;
                case LudersProcessRoute.Normalised:
                    return _tkData.YieldStrength <= 350;
                case LudersProcessRoute.ControlledRolled:
                    return true;
                case LudersProcessRoute.QuenchedAndTempered:
                    return true;
                case LudersProcessRoute.AsQuenched:
                    return _tkData.YieldStrength <= 1050;
                default:
                    _logger.Info($"Not set or unhandled {process}");
                    return false;
            }
        }

        /// <summary>
        /// Each composition belongs to one process route; under quenched and tempered,
        /// MoOrBNotPresentStrongV and MoOrBNotPresent split at a yield strength of 500, with 500
        /// itself going to MoOrBNotPresentStrongV.
        /// </summary>
        public bool CompositionVisible(LudersComposition composition)
        {
            switch (composition)
            {
                case LudersComposition.ConventionalSteels:
                case LudersComposition.MoCrVNbAlorTiPresent:
                    return _tkData.ProcessRoute == LudersProcessRoute.AsRolled;
                case LudersComposition.EN10025_2_WithoutMicroalloy:
                case LudersComposition.EN10025_3_WithoutMicroalloy:
                    return _tkData.ProcessRoute == LudersProcessRoute.Normalised;
                case LudersComposition.EN10025_3and10025_4:
                    return _tkData.ProcessRoute == LudersProcessRoute.ControlledRolled;
                case LudersComposition.MoOrBPresent:
                    return _tkData.ProcessRoute == LudersProcessRoute.QuenchedAndTempered;
                case LudersComposition.MoOrBNotPresentStrongV:
                    return _tkData.ProcessRoute == LudersProcessRoute.QuenchedAndTempered && _tkData.YieldStrength <= 500;
                case LudersComposition.MoOrBNotPresent:
                    return _tkData.ProcessRoute == LudersProcessRoute.QuenchedAndTempered && _tkData.YieldStrength > 500;
                case LudersComposition.AllCompositions:
                    return _tkData.ProcessRoute == LudersProcessRoute.AsQuenched;
                default:
                    _logger.Info($"Not set or unhandled {composition}");
                    return false;
            }
        }

        /// <summary>
        /// Heat treatments come in pairs tied to a composition; the ReH 690 pair is offered for
        /// either Mo/B composition, but only above a yield strength of 500.
        /// </summary>
        public bool HeatTreatmentVisible(LudersHeatTreatment heatTreatment)
        {
            switch (heatTreatment)
            {
                case LudersHeatTreatment.ConventionalNormalising:
                    return _tkData.Composition == LudersComposition.EN10025_2_WithoutMicroalloy || _tkData.Composition == LudersComposition.EN10025_3_WithoutMicroalloy;
                case LudersHeatTreatment.LightTMCR:
                case LudersHeatTreatment.HeavyTMCR:
                    return _tkData.Composition == LudersComposition.EN10025_3and10025_4;
                case LudersHeatTreatment.HeavyTemperingFavoursPlateau:
                case LudersHeatTreatment.LightTemperingFavoursNoPlateau:
                    return _tkData.Composition == LudersComposition.MoOrBPresent && _tkData.YieldStrength <= 500;
                case LudersHeatTreatment.HeavyTempering:
                case LudersHeatTreatment.LightTempering:
                    return _tkData.Composition == LudersComposition.MoOrBNotPresentStrongV;
                case LudersHeatTreatment.TemperingUptoReH_690:
                case LudersHeatTreatment.TemperingFromReH_690:
                    return (_tkData.Composition == LudersComposition.MoOrBNotPresent && _tkData.YieldStrength > 500) || (_tkData.Composition == LudersComposition.MoOrBPresent && _tkData.YieldStrength > 500);
                default:
                    _logger.Info($"Not set or unhandled {heatTreatment}");
                    return false;
            }
        }

        /// <summary>
        /// False for the three compositions that the rules settle without a heat treatment, and for
        /// controlled-rolled EN10025-3/4 steel at 350 or below, which DefiniteYes settles by yield
        /// strength alone.
        /// </summary>
        public bool HeatTreatmentOptionsVisible()
        {
            return _tkData.Composition != LudersComposition.AllCompositions
                && _tkData.Composition != LudersComposition.MoCrVNbAlorTiPresent
                && _tkData.Composition != LudersComposition.ConventionalSteels
                && !(_tkData.YieldStrength <= 350 && _tkData.ProcessRoute == LudersProcessRoute.ControlledRolled && _tkData.Composition == LudersComposition.EN10025_3and10025_4);
        }

        /// <summary>
        /// Several heat treatments are tested on their own, without their composition, so the
        /// result depends on HeatTreatment holding a value that HeatTreatmentVisible offered.
        /// </summary>
        public bool DefiniteYes()
        {
            return _tkData.Composition == LudersComposition.ConventionalSteels
                || _tkData.HeatTreatment == LudersHeatTreatment.ConventionalNormalising
                || _tkData.HeatTreatment == LudersHeatTreatment.LightTMCR
                || _tkData.HeatTreatment == LudersHeatTreatment.HeavyTemperingFavoursPlateau
                || (_tkData.HeatTreatment == LudersHeatTreatment.TemperingUptoReH_690 && _tkData.Composition == LudersComposition.MoOrBNotPresent)
                || (_tkData.YieldStrength <= 350 && _tkData.Composition == LudersComposition.EN10025_3and10025_4);
        }

        /// <summary>
        /// As-quenched steel (AllCompositions) is always No; TemperingFromReH_690 gives a definite
        /// No only with MoOrBPresent.
        /// </summary>
        public bool DefiniteNo()
        {
            return _tkData.Composition == LudersComposition.AllCompositions
                || (_tkData.HeatTreatment == LudersHeatTreatment.TemperingFromReH_690 && _tkData.Composition == LudersComposition.MoOrBPresent);
        }

        public bool MaybeYes()
        {
            return _tkData.HeatTreatment == LudersHeatTreatment.HeavyTMCR
                || _tkData.HeatTreatment == LudersHeatTreatment.HeavyTempering;
        }

        /// <summary>
        /// The ReH 690 pair mirrors DefiniteYes and DefiniteNo: the composition not covered there
        /// gives only an uncertain No. The last clause covers MoCrVNbAlorTiPresent at 350 or below,
        /// where HeatTreatmentOptionsVisible is always false, so its negation adds no further
        /// condition.
        /// </summary>
        public bool MaybeNo()
        {
            return (_tkData.HeatTreatment == LudersHeatTreatment.TemperingFromReH_690 && _tkData.Composition == LudersComposition.MoOrBNotPresent)
                || (_tkData.HeatTreatment == LudersHeatTreatment.TemperingUptoReH_690 && _tkData.Composition == LudersComposition.MoOrBPresent)
                || _tkData.HeatTreatment == LudersHeatTreatment.LightTempering
                || _tkData.HeatTreatment == LudersHeatTreatment.LightTemperingFavoursNoPlateau
                || (_tkData.Composition == LudersComposition.MoCrVNbAlorTiPresent && _tkData.YieldStrength <= 350 && !HeatTreatmentOptionsVisible());
        }
    }
}
