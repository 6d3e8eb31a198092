namespace VELVETRO.CYVAVIO.DataModel.SolverSettings
{
    /// <summary>
    /// Settings shared by every case the solvers run (AssessmentCase.SolverSettings).
    /// </summary>
    public class GeneralSolverSettings
    {
        /// <summary>
        /// How often, as a fraction of the blocks, a fatigue run checks for fracture.
        /// </summary>
        public double FractureCheckPercentage { get; set; }
    }
}
