using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.SafetyFactors;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.ViewModel.Flaw.Geometry
{
    /// <summary>
    /// Base of the flaw view models: the flaw data, its safety factors and chosen solutions, the
    /// sensitivity and criticality tables, and the validation of the properties each geometry
    /// lists in ValidatedProperties. The capability flags are false unless a geometry says
    /// otherwise.
    /// </summary>
    public abstract class AbstractVMFlaw : IVMFlaw, IViewModel, INotifyPropertyChanged, IDataErrorInfo
    {
        protected AbstractVMFlaw()
        {
            Flaw = new FlawData();
            PSFs = new PartialSafetyFactors();
            SIFStandard = CalculationStandard.BS7910_2008;
            RefStressStandard = CalculationStandard.BS7910_2008;
            ValidatedProperties = new string[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public FlawData Flaw { get; set; }

        public PartialSafetyFactors PSFs { get; set; }

        public UnitSystem UnitScheme { get; set; }

        public CalculationType SolverType { get; set; }

        public CalculationStandard SIFStandard { get; set; }

        public CalculationStandard RefStressStandard { get; set; }

        public SIFSolution SIF { get; set; }

        public RefStressSolution RefStress { get; set; }

        public bool UserDefinedSIF { get; set; }

        public bool UserDefinedLimitLoad { get; set; }

        public virtual MismatchSolution MismatchSolution { get; set; }

        public virtual bool UseMismatch { get; set; }

        /// <summary>
        /// The property names GetValidationError checks; CheckParameters and IsValid walk them.
        /// </summary>
        protected string[] ValidatedProperties { get; set; }

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters { get; protected set; }

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters { get; protected set; }

        public void Initialize(FlawData flaw)
        {
            Flaw = flaw;
        }

        /// <summary>
        /// Called once the case's flaw data, units and safety factors are in place.
        /// </summary>
        public virtual void PostProcessLoadedData()
        {
        }

        /// <summary>
        /// Adds the parameter to the sensitivity table, the criticality table, or both.
        /// </summary>
        protected void AddSensCritParameter(SensitiveCriticalParameter parameter, string description,
            Func<AssessmentCase, double> getValue, Action<AssessmentCase, double> setValue,
            bool sensitivity = true, bool criticality = true)
        {
            var item = new SensitivityCriticalityParameter(parameter, description, getValue, setValue);
            // A view model that creates only its sensitivity set gets the criticality set here.
            if (CriticalityParameters == null)
                CriticalityParameters = new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();
            if (sensitivity)
                SensitivityParameters[parameter] = item;
            if (criticality)
                CriticalityParameters[parameter] = item;
        }

        #region Flaw dimensions

        /// <summary>
        /// The flaw height the solutions use: the entered a times the flaw partial safety factor
        /// when partial safety factors are on.
        /// </summary>
        public double a
        {
            get
            {
                if (PSFs != null && PSFs.UsePartialSafetyFactors)
                    return Flaw.a * PSFs.FlawPSF;
                return Flaw.a;
            }
        }

        /// <summary>
        /// B' of an embedded flaw, 2a + 2p: the thickness of the band between the flaw's nearer
        /// surface and its mirror image about the flaw centre.
        /// </summary>
        public double BPrime => 2 * Flaw.a + 2 * Flaw.p;

        /// <summary>
        /// The radius used in place of a solution's default; 0 means the geometry has none.
        /// </summary>
        public virtual double R => 0;

        public virtual double W => Flaw.W;

        public virtual double Area => Flaw.B * Flaw.W;

        /// <summary>
        /// 0.15 mm (0.006 in) - the smallest depth used for Mk at the surface points of a flaw.
        /// </summary>
        public double ZeroPoint15Length => UnitScheme == UnitSystem.US ? 0.006 : 0.15;

        public double ParametricDepth()
        {
            return ParametricDepth(false);
        }

        public virtual double ParametricDepth(bool bypassZLimit)
        {
            return Flaw.a;
        }

        public void GrowFlaw(double dx, TearingDirection direction)
        {
            Grow(dx, direction);
        }

        protected abstract void Grow(double dx, TearingDirection direction);

        #endregion

        #region Capabilities

        public abstract bool IsDepthVisible { get; }
        public abstract bool IsLengthVisible { get; }

        public virtual bool PossibleToUse3D => false;
        public virtual bool MkPossible => false;
        public virtual bool Possible2DFullPenetration => false;
        public virtual bool Possible2DFillet => false;
        public virtual bool UseSplitPrimaryStresses => false;
        public virtual bool UsePressure => false;
        public virtual bool MultipleSIFLocations => false;
        public virtual bool WeightFunctionPossible => false;
        public virtual bool UsesA => false;
        public virtual bool UsesC => false;
        public virtual bool UsesP => false;
        public virtual bool UsesTheta => false;
        public virtual bool UsesBendingCorrection => false;
        public virtual bool CanUseMultipleMk => false;
        public virtual bool View2a => false;
        public virtual bool View2c => false;

        #endregion

        #region Validation

        string IDataErrorInfo.Error => null;

        string IDataErrorInfo.this[string propertyName] => GetValidationError(propertyName);

        protected abstract string GetValidationError(string propertyName);

        /// <summary>
        /// The message for a dimension that is zero or negative, else null.
        /// </summary>
        protected static string ValidatePositive(double value, string format)
        {
            return value <= 0.0 ? String.Format(format, value) : null;
        }

        /// <summary>
        /// A user-defined Mk needs at least two points to interpolate between.
        /// </summary>
        protected string ValidateUDMk()
        {
            if (Flaw.MkSolution == MkType.MKUserDefined && (Flaw.UserDefinedMk == null || Flaw.UserDefinedMk.Count < 2))
                return CommonStrings.STR_ErrorInsufficientMkPoints;
            return null;
        }

        /// <summary>
        /// The attachment length L is only needed by the 2D full-penetration and 3D Mk solutions.
        /// </summary>
        protected string ValidateMkAttachmentLength()
        {
            if (Flaw.MkSolution == MkType.MK2DFullPenetrationNonLoadBearing || Flaw.MkSolution == MkType.MK3D)
            {
                if (Flaw.L <= 0.0)
                    return String.Format(CommonStrings.STR_ErrorL, Flaw.L);
            }
            return null;
        }

        public ErrorList CheckParameters()
        {
            return ViewModelHelper.CheckAll(ValidatedProperties, GetValidationError);
        }

        public bool IsValid => CheckParameters().Count == 0;

        #endregion
    }
}
