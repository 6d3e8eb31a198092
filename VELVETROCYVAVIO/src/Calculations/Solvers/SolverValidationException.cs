using System;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    /// <summary>
    /// Thrown when the inputs of a case fail the solver's checks; Errors holds what failed.
    /// </summary>
    [Serializable]
    public class SolverValidationException : Exception
    {
        public ErrorList Errors { get; }

        public SolverValidationException(string message) : this(message, new ErrorList())
        {
        }

        public SolverValidationException(string message, ErrorList errors) : base(message)
        {
            Errors = errors;
        }
    }
}
