using System;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel
{
    /// <summary>
    /// The collection of validation failures shared by the view models.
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
    }
}
