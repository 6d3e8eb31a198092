/*
 * Tallies a probabilistic run for storage and display: counts of passes, failures and errors,
 * iterations and elapsed time, the per-sample result sets, and FAD curves and fatigue plots; POF
 * is worked out from the counts on each read.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Probabilistic
{
    /// <summary>
    /// The tally of a probabilistic run (or of its progress so far) and the FADs drawn for it.
    /// Tags 3600 to 3610.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ProbabilisticResult
    {
        public ProbabilisticResult()
        {
            // Results starts empty so samples can be added at once; the FAD and fatigue lists stay
            // null until set.
            Results = new List<ResultSet>();
        }

        /// <summary>
        /// Gives a tally without samples by handing on a new empty list.
        /// </summary>
        public ProbabilisticResult(int passes, int failures, int errors, long iterations, long elapsedMilliseconds)
            : this(passes, failures, errors, iterations, elapsedMilliseconds, new List<ResultSet>())
        {
        }

        public ProbabilisticResult(int passes, int failures, int errors, long iterations, long elapsedMilliseconds, List<ResultSet> results)
        {
            Passes = passes;
            Failures = failures;
            Errors = errors;
            Iterations = iterations;
            ElapsedMilliseconds = elapsedMilliseconds;
            // The list passed in is stored, not copied, so later changes by the caller show here.
            Results = results;
        }

        [ProtoMember(3600)]
        public int Passes { get; set; }

        [ProtoMember(3601)]
        public int Failures { get; set; }

        [ProtoMember(3602)]
        public int Errors { get; set; }

        [ProtoMember(3603)]
        public long Iterations { get; set; }

        [ProtoMember(3604)]
        public long ElapsedMilliseconds { get; set; }

        [ProtoMember(3605, OverwriteList = true)]
        public List<ResultSet> Results { get; set; }

        [ProtoMember(3606, OverwriteList = true)]
        public List<FADPoint> FAD { get; set; }

        [ProtoMember(3607, OverwriteList = true)]
        public List<FADPoint> FADLowerBound { get; set; }

        [ProtoMember(3608, OverwriteList = true)]
        public List<FADPoint> FADUpperBound { get; set; }

        [ProtoMember(3609, OverwriteList = true)]
        public List<FatigueProbabilisticPlot> FatiguePOF { get; set; }

        /// <summary>
        /// Probability of failure: failures over the cases that finished without error.
        /// </summary>
        public double POF
        {
            // Errors are left out of both sides of the ratio, and no finished cases gives 0
            // instead of a division by zero; 3 failures and 97 passes with 5 errors gives 3/100 =
            // 0.03.
            get { return Passes + Failures == 0 ? 0 : Failures / (double)(Passes + Failures); }
        }
    }
}
