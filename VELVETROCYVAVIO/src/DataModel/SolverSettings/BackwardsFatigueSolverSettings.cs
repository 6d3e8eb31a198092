using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.SolverSettings
{
    /// <summary>
    /// The search for the initial flaw of a backwards fatigue run. Tags 3000 to 3002.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class BackwardsFatigueSolverSettings
    {
        [ProtoMember(3000)]
        public int NumberOfSteps { get; set; }

        [ProtoMember(3001)]
        public double Maximum_aoverc_Ratio { get; set; }

        [ProtoMember(3002)]
        public double Minimum_aoverc_Ratio { get; set; }
    }
}
