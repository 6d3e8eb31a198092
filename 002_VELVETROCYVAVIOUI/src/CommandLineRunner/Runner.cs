namespace VELVETRO.CYVAVIO.UI.CommandLineRunner
{
    /// <summary>
    /// Holds no state and no members beyond its empty constructor.
    /// </summary>
    public class Runner
    {
        public Runner ()
        {

        }
    }
}
