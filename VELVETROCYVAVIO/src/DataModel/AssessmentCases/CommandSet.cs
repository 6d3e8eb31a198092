using System.Collections.Generic;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.Probabilistic;

namespace VELVETRO.CYVAVIO.DataModel.AssessmentCases
{
    /// <summary>
    /// One run of a case: the case (or the file it comes from), the parameter values to apply
    /// to it, and what the run gave.
    /// </summary>
    public class CommandSet
    {
        private Dictionary<string, double> _parameterList;

        public CommandSet()
        {
            Results = new ResultSet();
            ParameterList = new Dictionary<string, double>();
        }

        public int id { get; set; }

        /// <summary>
        /// Path of the case file the run starts from.
        /// </summary>
        public string BaseCase { get; set; }

        public string CaseStr { get; set; }

        public AssessmentCase CurrentAssessment { get; set; }

        /// <summary>
        /// The values to apply, by parameter name; setting it also gives the results one
        /// parameter value for each, which the run then fills with the values it used.
        /// </summary>
        public Dictionary<string, double> ParameterList
        {
            get { return _parameterList; }
            set
            {
                _parameterList = value;
                Results.ParameterValues = value.Values.ToArray();
            }
        }

        public double FractureCheckInterval { get; set; }

        public bool Report { get; set; }

        public ResultSet Results { get; set; }

        /// <summary>Lr of the run's fracture points, as its results hold them.</summary>
        public double[] Lr { get { return Results.Lr; } }

        /// <summary>Kr of the run's fracture points, as its results hold them.</summary>
        public double[] Kr { get { return Results.Kr; } }
    }
}
