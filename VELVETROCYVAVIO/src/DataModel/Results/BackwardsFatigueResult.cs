using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Results
{
    /// <summary>
    /// The initial flaw found by a backwards fatigue run and how well the forward run from it
    /// meets the final flaw. Tags 3300 to 3312.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class BackwardsFatigueResult
    {
        public BackwardsFatigueResult()
        {
            FatigueResults = new SerializableDictionary<int, FatigueResult>();
        }

        [ProtoMember(3300)]
        public SerializableDictionary<int, FatigueResult> FatigueResults { get; set; }

        [ProtoMember(3301)]
        public double aInitial { get; set; }

        [ProtoMember(3302)]
        public double aFinal { get; set; }

        /// <summary>Difference in percent between the calculated and the given final a.</summary>
        [ProtoMember(3303)]
        public double aDifference { get; set; }

        [ProtoMember(3304)]
        public double cInitial { get; set; }

        [ProtoMember(3305)]
        public double cFinal { get; set; }

        [ProtoMember(3306)]
        public double cDifference { get; set; }

        [ProtoMember(3307)]
        public double pInitial { get; set; }

        [ProtoMember(3308)]
        public double pFinal { get; set; }

        [ProtoMember(3309)]
        public double pDifference { get; set; }

        [ProtoMember(3310)]
        public double initialRatio { get; set; }

        [ProtoMember(3311)]
        public double Blocks { get; set; }

        [ProtoMember(3312)]
        public string ErrorCondition { get; set; }
    }
}
