using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Results
{
    /// <summary>
    /// One step of a sensitivity or criticality study: the parameter values and the fracture
    /// results there. Tags 3400 to 3405.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class SensitiveCriticalResult
    {
        public SensitiveCriticalResult()
        {
            Errors = new ErrorList();
            FractureResults = new SerializableDictionary<int, FractureResult>();
        }

        public SensitiveCriticalResult(SensitiveCriticalParameter sensitiveParameter, double sensitiveValue,
            SensitiveCriticalParameter criticalParameter, double criticalValue)
            : this()
        {
            SensitiveParameter = sensitiveParameter;
            SensitiveValue = sensitiveValue;
            CriticalParameter = criticalParameter;
            CriticalValue = criticalValue;
        }

        /// <summary>
        /// The fracture results are copied, as the solver clears its own at the next step.
        /// </summary>
        public SensitiveCriticalResult(SensitiveCriticalParameter sensitiveParameter, double sensitiveValue,
            SensitiveCriticalParameter criticalParameter, double criticalValue,
            SerializableDictionary<int, FractureResult> fractureResults)
            : this(sensitiveParameter, sensitiveValue, criticalParameter, criticalValue)
        {
            foreach (var fr in fractureResults)
            {
                FractureResults.Add(fr.Key, fr.Value);
            }
        }

        public SensitiveCriticalResult(SensitiveCriticalParameter sensitiveParameter, double sensitiveValue,
            SensitiveCriticalParameter criticalParameter, double criticalValue, ErrorList errors,
            SerializableDictionary<int, FractureResult> fractureResults)
            : this(sensitiveParameter, sensitiveValue, criticalParameter, criticalValue, fractureResults)
        {
            Errors = new ErrorList(errors);
        }

        [ProtoMember(3400)]
        public SensitiveCriticalParameter SensitiveParameter { get; set; }

        [ProtoMember(3401)]
        public double SensitiveValue { get; set; }

        [ProtoMember(3402)]
        public SensitiveCriticalParameter CriticalParameter { get; set; }

        [ProtoMember(3403)]
        public double CriticalValue { get; set; }

        [ProtoMember(3404, OverwriteList = true)]
        public ErrorList Errors { get; set; }

        [ProtoMember(3405)]
        public SerializableDictionary<int, FractureResult> FractureResults { get; set; }

        /// <summary>
        /// Lr, Kr and result of the step's first fracture point (before any tearing); 0 and
        /// Unknown when the step has none.
        /// </summary>
        public double Lr => FractureResults.ContainsKey(0) ? FractureResults[0].Lr : 0;

        public double Kr => FractureResults.ContainsKey(0) ? FractureResults[0].Kr : 0;

        public FADResult Result => FractureResults.ContainsKey(0) ? FractureResults[0].Result : FADResult.Unknown;
    }
}
