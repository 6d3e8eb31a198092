using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.SolverSettings;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel
{
    /// <summary>
    /// Shared steps of the view models: the parameter tables of the studies and the collection
    /// of validation failures.
    /// </summary>
    internal static class ViewModelHelper
    {
        /// <summary>
        /// Runs the property check over every validated property and collects each failure under
        /// its property name at level Error.
        /// </summary>
        internal static ErrorList CheckAll(string[] properties, Func<string, string> getValidationError)
        {
            var errors = new ErrorList();
            foreach (string property in properties)
            {
                string msg = getValidationError(property);
                if (!string.IsNullOrEmpty(msg))
                    errors.Add(new ErrorMessage(property, msg, 1, ErrorLevel.Error));
            }
            return errors;
        }

        internal static void AddParameter(Dictionary<SensitiveCriticalParameter, SensitivityCriticalityParameter> table,
            SensitiveCriticalParameter parameter, string description,
            Func<AssessmentCase, double> getValue, Action<AssessmentCase, double> setValue)
        {
            table[parameter] = new SensitivityCriticalityParameter(parameter, description, getValue, setValue);
        }
    }
}
