/*
 * Validates the sensitivity and criticality settings of one assessment case. It routes each chosen
 * parameter to the view model that owns it and asks that view model to check the case. The static
 * CreateViewModelForParameter overloads map a parameter to a geometry, primary stress, secondary
 * stress, tensile or toughness view model, and copy that parameter's description and get/set
 * delegates onto the solver settings. CheckParameters uses those delegates to push the case to the
 * ends of the ranges, collects the child view models' errors under a few fixed names, and then
 * writes the values back. GetValidationError exposes these errors through IDataErrorInfo, so each
 * validated property lookup reruns the whole check.
 */
namespace VELVETRO.CYVAVIO.ViewModel.SensitivityCriticality
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using DataModel.SolverSettings;
  using FactoryBuilder.Geometry;
  using Types;

  /// <summary>
  /// The view model for the sensitive critical parameters.
  /// </summary>
  public class VMSensitiveCritical : IDataErrorInfo, IViewModel
  {
    #region Fields

    /// <summary>
    /// Property names that GetValidationError answers; any other name returns null at once without
    /// running CheckParameters. The first three are the labels CheckParameters writes onto errors
    /// that come from child view models.
    /// </summary>
    private static readonly string[] ValidatedProperties =
        {
                    "maximum sensitivity",
                    "minimum sensitivity",
                    "initial criticality",
                    "Criticality parameter",
                    "Sensitivity parameter"
                };

    /// <summary>
    /// The case being validated. CheckParameters temporarily changes values in it through the
    /// settings' SetValue delegates and restores them before returning.
    /// </summary>
    private readonly VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase _assessment;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="VMSensitiveCritical"/> class.
    /// </summary>
    /// <param name="acase">The assessment case.</param>
    public VMSensitiveCritical(VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase)
    {
      this._assessment = acase;

      // The returned view model is discarded. The call is made for its side effect of copying
      // DisplayDescription, GetValue and SetValue onto each solver settings object whose parameter
      // is set, and CheckParameters needs those when it reads and writes the parameter values.
      CreateViewModelForParameter(acase);
    }

    #endregion

    #region Explicit Interface Properties

    /// <summary>
    /// Gets an error.
    /// </summary>
    string IDataErrorInfo.Error => null;

    /// <summary>
    /// Gets the property with the given name.
    /// </summary>
    /// <param name="propertyName">The name of the property.</param>
    string IDataErrorInfo.this[string propertyName] => this.GetValidationError(propertyName);

    #endregion

    #region Public Methods and Operators

    /// <summary>
    /// Gets a string containing the validation error for the given property.
    /// </summary>
    /// <param name="propertyName">
    /// The name of the property.
    /// </param>
    /// <returns>
    /// The message describing the validation error, null if not available.
    /// </returns>
    public string GetValidationError(string propertyName)
    {
      // Array.IndexOf compares exactly and case-sensitively, so a name like "Maximum sensitivity"
      // returns null here even though HasError itself ignores case.
      if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
      {
        return null;
      }

      // Return the appropriate error string for the property 
      string result = null;

      // "Criticality parameter" and "Sensitivity parameter" are handled here as well. HasError
      // compares names without regard to case, so the conflict errors stored under lowercase names
      // reach these keys.
      switch (propertyName)
      {
        case "maximum sensitivity":
        case "minimum sensitivity":
        case "initial criticality":
        case "Criticality parameter":
        case "Sensitivity parameter":
          {
            // Each call reruns the full CheckParameters, which creates child view models and
            // probes the case values, so asking for all five properties runs the whole check five
            // times.
            VELVETRO.CYVAVIO.Types.ErrorList errors = this.CheckParameters();

            // HasError gives the first error in the list that belongs to this property.
            result = errors.HasError(propertyName)?.ErrorStr;

            break;
          }
      }

      // Null when the property is not validated or has no error in the list.
      return result;
    }

    /// <summary>
    /// Gets the values of the sensitivity parameter for every step, from the initial to the final value.
    /// </summary>
    /// <returns>The values of the sensitivity parameter.</returns>
    public double[] GetSensitivityValues()
    {
      // Steps intervals give Steps + 1 sample points, including both ends of the range.
      double[] values = new double[_assessment.SensitivitySolverSettings.Steps + 1];
      // Example: InitialValue 2, FinalValue 10 and Steps 4 give stepSize 2 and values 2, 4, 6, 8,
      // 10. A FinalValue below InitialValue gives a negative step and a descending sequence.
      double stepSize = (_assessment.SensitivitySolverSettings.FinalValue - _assessment.SensitivitySolverSettings.InitialValue) / _assessment.SensitivitySolverSettings.Steps;
      for (int i = 0; i < _assessment.SensitivitySolverSettings.Steps + 1; i++)
      {
        // Each value is computed as initial plus i steps rather than by adding to the previous
        // value, so rounding does not build up across the steps.
        values[i] = _assessment.SensitivitySolverSettings.InitialValue + i * stepSize;
      }
      return values;
    }

    /// <summary>
    /// Create viewmodel for parameter according to the properties of the solver settings. The parameters must be different.
    /// </summary>
    /// <param name="acase">The assessmentcase.</param>
    /// <param name="sensitivity">True to use <see cref="AssessmentCase.SensitivitySolverSettings"/> property else <see cref="AssessmentCase.CriticalitySolverSettings"/>.</param>
    /// <returns>The view model corresponding to the parameter, null if none.</returns>
    public static IViewModel CreateViewModelForParameter(VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase, bool sensitivity)
    {
      // Only the sensitivity settings are used here; the result is null when they are missing or
      // their parameter is NotSet.
      if (sensitivity)
      {
        if (acase.SensitivitySolverSettings != null && acase.SensitivitySolverSettings.Parameter != VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.NotSet)
        {
          return CreateViewModelForParameter(acase.SensitivitySolverSettings, acase);
        }
        return null;
      }
      else
      {
        IViewModel vm = null;
        // Both settings are built when set, so both get their delegates wired. The criticality
        // view model overwrites the sensitivity one, so the result is the criticality view model
        // whenever its parameter is set and the sensitivity one otherwise.
        if (acase.SensitivitySolverSettings != null && acase.SensitivitySolverSettings.Parameter != VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.NotSet)
        {
          vm = CreateViewModelForParameter(acase.SensitivitySolverSettings, acase);
        }
        if (acase.CriticalitySolverSettings != null && acase.CriticalitySolverSettings.Parameter != VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.NotSet)
        {
          vm = CreateViewModelForParameter(acase.CriticalitySolverSettings, acase);
        }
        return vm;
      }
    }

    /// <summary>
    /// Create viewmodel for parameter according to the properties of the solver settings. The parameters must be different.
    /// </summary>
    /// <param name="acase">The assessmentcase.</param>
    /// <returns>The view model corresponding to the parameter, null if none.</returns>
    public static IViewModel CreateViewModelForParameter(VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase)
    {
      // The constructor uses this overload, which wires the delegates of both settings.
      return CreateViewModelForParameter(acase, false);
    }

    /// <summary>
    /// Check if parameter is include in any testing
    /// </summary>
    /// <param name="sp">The Parameter</param>
    /// <returns>if true the parameters should be checked</returns>
    public static bool IncludeInBackCheck(VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter sp)
    {
      // Returns true only for the plain geometry, stress, yield, strength and toughness parameters
      // listed. ParametricAngle, the ratio-based parameters, NotSet and any other value give
      // false.
      switch (sp)
      {
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawDepth:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLigament:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionThickness:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionWidth:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.AttachmentLength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.WeldLegLength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.WeldThroat:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionRadius:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pma:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pmp:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pmb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pbl:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qtm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qtb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.AppropriateYieldAT:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.AppropriateYieldRT:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Ktm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Ktb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.YieldStrength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.UTS:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Toughness:
          return true;
      }
      return false;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Create ViewModel for specific parameter
    /// </summary>
    /// <param name="sp">the Parameter</param>
    /// <param name="acase">The AssessmentCase</param>
    /// <returns>The IViewModel needed | null if not in cache </returns>
    private static IViewModel CreateViewModelForParameter(VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter sp, VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase)
    {
      IViewModel vm = null;
      // Parameters are grouped by the view model that holds their value; each group builds that
      // view model from the case.
      switch (sp)
      {
        // Geometry parameters, ParametricAngle and the geometry ratio parameters all use the view
        // model from GeometryFactory.
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawDepth:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLigament:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.ParametricAngle:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionThickness:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionWidth:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.AttachmentLength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.WeldLegLength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.WeldThroat:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionRadius:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength_c_Vs_SectionWidth_W:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength_a_Vs_SectionWidth_W:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c:
          {
            vm = GeometryFactory.ViewModelFactory(acase);
            break;
          }
        // Primary stress parameters, including Ktm, Ktb and the Pm/Pb ratio parameters, need a
        // primary stress view model that wraps a geometry view model and is given the case's
        // primary stress container.
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pma:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pmp:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Ktb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Ktm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pbl:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pmb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.PmPbRatioEnteringPm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.PmPbRatioEnteringPb:
          {
            vm = new VELVETRO.CYVAVIO.ViewModel.PrimaryStresses.VMPrimaryStresses(
              GeometryFactory.ViewModelFactory(acase)) { PrimaryStressContainer = acase.PrimaryStresses };
            break;
          }

        // AppropriateYieldRT is routed here with the secondary stresses, while AppropriateYieldAT
        // goes to the tensile properties below.
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qtb:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Qtm:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.AppropriateYieldRT:
          {
            vm = new VELVETRO.CYVAVIO.ViewModel.SecondaryStresses.VMSecondaryStresses(acase.SecondaryStresses,
                                                                             acase.ProofTested,
                                                                             GeometryFactory.ViewModelFactory(acase));
            break;
          }
        // Tensile parameters and the yield/UTS ratio parameters use the base and weld materials
        // together with their FAD settings.
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.AppropriateYieldAT:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.YieldStrength:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.UTS:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Yield_Vs_UTS_yield:
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Yield_Vs_UTS_uts:
          {
            vm = new VELVETRO.CYVAVIO.ViewModel.TensileProperties.VMTensileProperties(acase.BaseMaterial,
                                                                             acase.WeldMaterial,
                                                                             acase.FADSettingsBase,
                                                                             acase.FADSettingsWeld);
            break;
          }
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Toughness:
          {
            vm = new VELVETRO.CYVAVIO.ViewModel.Toughness.VMToughness(acase.Toughness, acase.Geometry, acase.UnitSystem);
            break;
          }
        // NotSet leaves vm null, so it reaches the null check below and throws like an unlisted
        // value. The callers in this class skip NotSet settings before they call.
        case VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.NotSet:
          {
            break;
          }
        default:
          {
            // Any parameter without a case throws, so a new parameter needs a case here to be
            // usable.
            throw new System.NotImplementedException(
            $"CreateViewModelForParameter not implemented - {sp}");
          }
      }

      // This also catches a factory returning null, so the method either returns a view model or
      // throws.
      if (vm == null)
      {
        throw new System.NotImplementedException(
            $"CreateViewModelForParameter not implemented - {sp}");
      }

      return vm;
    }

    /// <summary>
    /// Create ViewModel for a solver setting
    /// </summary>
    /// <param name="sp">the setting</param>
    /// <param name="acase">The AssessmentCase</param>
    /// <returns>The IViewModel needed | null if not in cache </returns>
    public static IViewModel CreateViewModelForParameter(VELVETRO.CYVAVIO.DataModel.SolverSettings.SensitivityCriticalityParameter sp, VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase)
    {
      // Throws NotImplementedException for a parameter with no mapping, including NotSet.
      IViewModel vm = CreateViewModelForParameter(sp.Parameter, acase);
      // The child view model lists its own parameters in SensitivityParameters. When this
      // parameter is listed, its description and accessors are copied, so later code can read and
      // write the value through the settings object alone. If it is not listed, the settings keep
      // whatever delegates they already had.
      if (vm != null && vm.SensitivityParameters.ContainsKey(sp.Parameter))
      {
        sp.DisplayDescription = vm.SensitivityParameters[sp.Parameter].DisplayDescription;
        sp.GetValue = vm.SensitivityParameters[sp.Parameter].GetValue;
        sp.SetValue = vm.SensitivityParameters[sp.Parameter].SetValue;
      }
      return vm;
    }

    #endregion

    #region Explicit Interface Properties and Indexers

    /// <summary>
    /// Gets the sensitivity parameters of the object.
    /// </summary>
    public Dictionary<Types.SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters
    {
      // This class only routes to other view models and owns no parameters, so these IViewModel
      // members throw NotSupportedException; parameter lists must be taken from the child view
      // models.
      get { throw new System.NotSupportedException(); }
    }

    /// <summary>
    /// Gets the criticality parameters that can be tested for this viewmodel.
    /// </summary>
    public Dictionary<Types.SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters
    {
      get { throw new System.NotSupportedException(); }
    }

    /// <summary>
    /// Gets a value indicating whether the object is valid.
    /// </summary>
    public bool IsValid => throw new System.NotSupportedException();

    #endregion

    /// <summary>
    /// Reports a conflict when one setting is a ratio parameter and the other is one of the two
    /// plain parameters that the ratio combines. Example: sensitivity PmPbRatioEnteringPm with
    /// criticality Pb matches that key on sense and its second entry on crit, so both errors are
    /// added. Returns null, not an empty list, when nothing conflicts.
    /// </summary>
    private Types.ErrorList CheckConflictingParameters(VELVETRO.CYVAVIO.DataModel.AssessmentCases.AssessmentCase acase)
    {
      VELVETRO.CYVAVIO.Types.ErrorList errors = null;
      // Reads both settings' Parameter directly; CheckParameters calls this only inside the branch
      // where both settings are on.
      VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter sense = acase.SensitivitySolverSettings.Parameter;
      VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter crit = acase.CriticalitySolverSettings.Parameter;
      Dictionary<VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]> cannotBeTogether = new Dictionary<SensitiveCriticalParameter, SensitiveCriticalParameter[]>()
      {
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_a, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength_c_Vs_SectionWidth_W, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionWidth} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength_a_Vs_SectionWidth_W, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionWidth} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight_a_Vs_SectionThickness_B, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionThickness} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionRadius_R_Vs_SectionThickness_B, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionRadius, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.SectionThickness} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.PmPbRatioEnteringPm, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pm, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pb} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.PmPbRatioEnteringPb, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pm, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Pb} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Yield_Vs_UTS_yield, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.YieldStrength, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.UTS} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.Yield_Vs_UTS_uts, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.YieldStrength, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.UTS} },
        { VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight_a_Vs_FlawLength_c_enter_c, new VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[]{VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawHeight, VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter.FlawLength} },
      };
      foreach(VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter item in cannotBeTogether.Keys)
      {
        // A key matches when either setting uses that ratio. The arrays hold only plain
        // parameters, so the component test can succeed only through the other setting.
        if (sense == item || crit == item)
        {
          VELVETRO.CYVAVIO.Types.SensitiveCriticalParameter[] parameters = cannotBeTogether[item];
          for (int i = 0; i < parameters.Length; i++)
          {
            if (parameters[i] == sense || parameters[i] == crit)
            {
              if (errors == null)
              {
                errors = new Types.ErrorList();
              }
              // The same message is added under each setting's name, so the error appears on both,
              // whichever of the two holds the ratio.
              errors.AddUniqueError(new Types.ErrorMessage("sensitivity parameter", "Conflicting parameters, if choosing a ratio based parameter the other cannot be one of these.", 0, Types.ErrorLevel.Error));
              errors.AddUniqueError(new Types.ErrorMessage("criticality parameter", "Conflicting parameters, if choosing a ratio based parameter the other cannot be one of these.", 0, Types.ErrorLevel.Error));

            }
          }
        }
      }
      return errors;
    }

    /// <summary>
    /// Check the parameters of the solver settings to see if everything is plausible.
    /// </summary>
    /// <returns>List with errors related to the properties in related viewmodels.</returns>
    public Types.ErrorList CheckParameters()
    {
      IViewModel vm;
      // Errors from every pass accumulate here and none are removed, so a problem found in several
      // passes appears several times.
      Types.ErrorList res = new Types.ErrorList();

      var assessment = _assessment;
      // Snapshots of geometry, primary stresses and base material are taken before any probe value
      // is written. Other parts of the case are restored only by the inner finally blocks that
      // write back the captured current values.
      var ge = _assessment.GeometryData.Clone();
      var ps = _assessment.PrimaryStresses.Clone();
      var bm = _assessment.BaseMaterial.Clone();


      try
      {
        if (SensitivityCriticalityParameter.IsOn(assessment.CriticalitySolverSettings) && SensitivityCriticalityParameter.IsOn(assessment.SensitivitySolverSettings))
        {
          // vm owns the sensitivity parameter. vc comes from the overload that prefers the
          // criticality settings when their parameter is set.
          vm = CreateViewModelForParameter(assessment, true);
          IViewModel vc = CreateViewModelForParameter(assessment, false);
          // The current values are captured before any probing so that the finally block can
          // restore them even if a check throws.
          double s_curr = assessment.SensitivitySolverSettings.GetValue(assessment);
          double c_curr = assessment.CriticalitySolverSettings.GetValue(assessment);

          try
          {
            // Equal parameters are reported under all three range labels rather than under the
            // parameter names.
            if (assessment.CriticalitySolverSettings.Parameter == assessment.SensitivitySolverSettings.Parameter)
            {
              res.Add(new VELVETRO.CYVAVIO.Types.ErrorMessage("initial criticality", "Sensitivity Parameter and Criticality Parameter should be different", 0, VELVETRO.CYVAVIO.Types.ErrorLevel.Error));
              res.Add(new VELVETRO.CYVAVIO.Types.ErrorMessage("maximum sensitivity", "Sensitivity Parameter and Criticality Parameter should be different", 0, VELVETRO.CYVAVIO.Types.ErrorLevel.Error));
              res.Add(new VELVETRO.CYVAVIO.Types.ErrorMessage("minimum sensitivity", "Sensitivity Parameter and Criticality Parameter should be different", 0, VELVETRO.CYVAVIO.Types.ErrorLevel.Error));
            }


            // First corner: sensitivity at its final value and criticality at its initial value.
            // vm's errors become "maximum sensitivity" and vc's become "initial criticality".
            assessment.SensitivitySolverSettings.SetValue(assessment, assessment.SensitivitySolverSettings.FinalValue);
            assessment.CriticalitySolverSettings.SetValue(assessment, assessment.CriticalitySolverSettings.InitialValue);

            Types.ErrorList vmres = vm.CheckParameters();
            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              // Relabelling to one of the ValidatedProperties names is what lets
              // GetValidationError find child errors; the child's own property name is lost.
              item.Parameter = "maximum sensitivity";
            }
            res.AddRange(vmres);
            vmres = vc.CheckParameters();
            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              item.Parameter = "initial criticality";
            }
            res.AddRange(vmres);

            // Second corner: sensitivity at its initial value, with criticality still at its
            // initial value.
            assessment.SensitivitySolverSettings.SetValue(assessment, assessment.SensitivitySolverSettings.InitialValue);
            vmres = vm.CheckParameters();

            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              item.Parameter = "minimum sensitivity";
            }
            res.AddRange(vmres);
            // This probe moves criticality one InitialStepSize past its initial value and keeps
            // sensitivity at its initial value. For example, initial criticality 5 with step 0.5
            // is probed at 5.5, and vm's errors again count as minimum sensitivity.
            assessment.CriticalitySolverSettings.SetValue(assessment, assessment.CriticalitySolverSettings.InitialValue + assessment.CriticalitySolverSettings.InitialStepSize);
            vmres = vm.CheckParameters();
            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              item.Parameter = "minimum sensitivity";
            }
            res.AddRange(vmres);
            vmres = vc.CheckParameters();
            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              item.Parameter = "initial criticality";
            }
            res.AddRange(vmres);
            // Conflict errors keep their lowercase parameter names and are added only when the
            // returned list is non-null and non-empty.
            vmres = CheckConflictingParameters(assessment);
            if (vmres != null && vmres.Count > 0)
            {
              res.AddRange(vmres);
            }
          }
          finally
          {
            assessment.SensitivitySolverSettings.SetValue(assessment, s_curr);
            assessment.CriticalitySolverSettings.SetValue(assessment, c_curr);
          }
        }
        // This is not an else branch. With both settings on, this pass and the criticality pass
        // below also run and repeat checks already made in the combined pass.
        if (SensitivityCriticalityParameter.IsOn(assessment.SensitivitySolverSettings))
        {
          vm = CreateViewModelForParameter(assessment, true);
          double s_curr = assessment.SensitivitySolverSettings.GetValue(assessment);

          try
          {
            // Sensitivity alone is checked at both ends of its range while criticality stays at
            // its current value.
            assessment.SensitivitySolverSettings.SetValue(assessment, assessment.SensitivitySolverSettings.FinalValue);
            Types.ErrorList vmres = vm.CheckParameters();

            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              item.Parameter = "maximum sensitivity";
            }
            res.AddRange(vmres);
            assessment.SensitivitySolverSettings.SetValue(assessment, assessment.SensitivitySolverSettings.InitialValue);
            vmres = vm.CheckParameters();
            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              item.Parameter = "minimum sensitivity";
            }
            res.AddRange(vmres);
          }
          finally
          {
            assessment.SensitivitySolverSettings.SetValue(assessment, s_curr);
          }
        }
        // Criticality alone is checked only at its initial value.
        if (SensitivityCriticalityParameter.IsOn(assessment.CriticalitySolverSettings))
        {
          vm = CreateViewModelForParameter(assessment, false);
          double c_curr = assessment.CriticalitySolverSettings.GetValue(assessment);

          try
          {
            assessment.CriticalitySolverSettings.SetValue(assessment, assessment.CriticalitySolverSettings.InitialValue);
            Types.ErrorList vmres = vm.CheckParameters();

            foreach (VELVETRO.CYVAVIO.Types.ErrorMessage item in vmres)
            {
              item.Parameter = "initial criticality";
            }
            res.AddRange(vmres);
          }
          finally
          {
            assessment.CriticalitySolverSettings.SetValue(assessment, c_curr);
          }
        }
      }
      finally
      {
        // Runs even if a check throws, and replaces the three members with clones of the snapshots
        // taken at the start.
        this._assessment.GeometryData = ge.Clone();
        this._assessment.PrimaryStresses = ps.Clone();
        this._assessment.BaseMaterial = bm.Clone();
      }

      // The list is empty when neither setting is on.
      return res;
    }
  }
}
