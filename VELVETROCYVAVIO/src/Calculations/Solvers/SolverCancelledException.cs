using System;

namespace VELVETRO.CYVAVIO.Calculations.Solvers
{
    /// <summary>
    /// Thrown when the user cancels a running solver.
    /// </summary>
    [Serializable]
    public class SolverCancelledException : Exception
    {
        public SolverCancelledException() : base("Calculation cancelled by user")
        {
        }
    }
}
