/*
 * Contract for the flaw view model that IPrimaryStress reaches through its FlawViewModel. It wraps
 * FlawData and PartialSafetyFactors, reports which features the current flaw and solution allow,
 * and gives derived sizes and the flaw area. It also holds the chosen SIF and reference-stress
 * standards and solutions. GrowFlaw changes the flaw size by dx along a TearingDirection, and
 * CheckParameters returns an ErrorList.
 */
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SafetyFactors;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Geometry
{
    public interface IVMFlaw
    {
        FlawData Flaw
        {
            get;
            set;
        }
        PartialSafetyFactors PSFs
        {
            get;
            set;
        }
        /// <summary>
        /// The flags from here through CanUseMultipleMk are getter-only, so callers can read them
        /// but not set them.
        /// </summary>
        bool PossibleToUse3D
        {
            get;
        }
        bool MkPossible
        {
            get;
        }
        bool Possible2DFullPenetration
        {
            get;
        }
        bool Possible2DFillet
        {
            get;
        }
        bool UseSplitPrimaryStresses
        {
            get;
        }
        bool UsePressure
        {
            get;
        }
        bool MultipleSIFLocations
        {
            get;
        }
        bool WeightFunctionPossible
        {
            get;
        }
        bool UsesA
        {
            get;
        }
        bool UsesC
        {
            get;
        }
        bool UsesP
        {
            get;
        }
        bool UsesTheta
        {
            get;
        }
        bool UsesBendingCorrection
        {
            get;
        }
        bool CanUseMultipleMk
        {
            get;
        }
        double a
        {
            get;
        }
        double BPrime
        {
            get;
        }
        double R
        {
            get;
        }
        double W
        {
            get;
        }
        UnitSystem UnitScheme
        {
            get;
            set;
        }
        /// <summary>
        /// View2a and View2c are getter-only too. Only Flaw, PSFs, UnitScheme and the mismatch,
        /// user-defined, standard and solution members have setters.
        /// </summary>
        bool View2a
        {
            get;
        }
        bool View2c
        {
            get;
        }
        MismatchSolution MismatchSolution
        {
            get;
            set;
        }
        bool UseMismatch
        {
            get;
            set;
        }
        bool UserDefinedSIF
        {
            get;
            set;
        }
        bool UserDefinedLimitLoad
        {
            get;
            set;
        }
        double Area
        {
            get;
        }
        /// <summary>
        /// Grows the flaw by dx along a TearingDirection such as LengthOnly or LengthAndDepth.
        /// </summary>
        void GrowFlaw(double dx, TearingDirection direction);
        double ParametricDepth();
        double ParametricDepth(bool bypassZLimit);
        ErrorList CheckParameters();
        /// <summary>
        /// Standard and solution are set separately for SIF and reference stress, so each can
        /// follow a different CalculationStandard.
        /// </summary>
        CalculationStandard SIFStandard
        {
            get;
            set;
        }
        CalculationStandard RefStressStandard
        {
            get;
            set;
        }
        SIFSolution SIF
        {
            get;
            set;
        }
        RefStressSolution RefStress
        {
            get;
            set;
        }
    }
}
