/*
 * Records the flaw size after a fatigue step, with blocks done, why growth stopped and the
 * fracture checks made at that size keyed by number; Clone gives a copy whose intermediate values
 * and fracture dictionary change apart from the original.
 */
using System;
using System.Linq;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Results
{
    /// <summary>
    /// The flaw after a fatigue step, with the fracture checks made there. Tags 3200 to 3206.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class FatigueResult : IResult
    {
        public FatigueResult()
        {
            // Clone relies on both members being non-null.
            IntermediateValues = new Result();
            FractureResults = new SerializableDictionary<int, FractureResult>();
        }

        [ProtoMember(3200)]
        public double a { get; set; }

        [ProtoMember(3201)]
        public double c { get; set; }

        [ProtoMember(3202)]
        public double p { get; set; }

        [ProtoMember(3203)]
        public Result IntermediateValues { get; set; }

        [ProtoMember(3204)]
        public double BlocksDone { get; set; }

        [ProtoMember(3205)]
        public string TerminatingCondition { get; set; }

        [ProtoMember(3206)]
        public SerializableDictionary<int, FractureResult> FractureResults { get; set; }

        /// <summary>
        /// A copy with its own intermediate values and fracture results.
        /// </summary>
        public FatigueResult Clone()
        {
            var clone = (FatigueResult)MemberwiseClone();
            clone.IntermediateValues = IntermediateValues.Clone();
            // A new dictionary is filled entry by entry, but the FractureResult objects are shared
            // with the original, so changing one shows in both.
            clone.FractureResults = new SerializableDictionary<int, FractureResult>();
            foreach (var fr in FractureResults)
            {
                clone.FractureResults.Add(fr.Key, fr.Value);
            }
            return clone;
        }
    }
}
