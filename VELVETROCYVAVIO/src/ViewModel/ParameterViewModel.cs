using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel
{
    /// <summary>
    /// Base of the view models of one part of a case (stresses, tensile properties, toughness):
    /// the values of that part a study can vary, each open to sensitivity and criticality alike,
    /// and the checks of the properties listed in ValidatedProperties.
    /// </summary>
    public abstract class ParameterViewModel : IViewModel
    {
        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> SensitivityParameters { get; } =
            new Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter>();

        public Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> CriticalityParameters => SensitivityParameters;

        protected void AddParameter(SensitiveCriticalParameter parameter, string description,
            Func<AssessmentCase, double> getValue, Action<AssessmentCase, double> setValue)
        {
            SensitivityParameters[parameter] = new SensitivityCriticalityParameter(parameter, description, getValue, setValue);
        }

        protected virtual string[] ValidatedProperties => new string[0];

        public virtual string GetValidationError(string propertyName)
        {
            return null;
        }

        public virtual ErrorList CheckParameters()
        {
            return ViewModelHelper.CheckAll(ValidatedProperties, GetValidationError);
        }

        public bool IsValid => CheckParameters().Count == 0;
    }
}
