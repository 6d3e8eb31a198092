using System.Collections.Generic;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;

namespace VELVETRO.CYVAVIO.DataModel.AssessmentCases
{
    /// <summary>
    /// One run of a case: the case (or the file it comes from), the parameter values to apply
    /// to it, and what the run gave.
    /// </summary>
    public class CommandSet
    {
        public CommandSet()
        {
            ParameterList = new Dictionary<string, double>();
            Results = new ResultSet();
        }

        public int id { get; set; }

        /// <summary>
        /// Path of the case file the run starts from.
        /// </summary>
        public string BaseCase { get; set; }

        public string CaseStr { get; set; }

        public AssessmentCase CurrentAssessment { get; set; }

        public Dictionary<string, double> ParameterList { get; set; }

        public double FractureCheckInterval { get; set; }

        public bool Report { get; set; }

        public ResultSet Results { get; set; }

        /// <summary>Lr of the run's fracture points, as its results hold them.</summary>
        public double[] Lr { get { return Results.Lr; } }

        /// <summary>Kr of the run's fracture points, as its results hold them.</summary>
        public double[] Kr { get { return Results.Kr; } }
    }
}
