using System;
using System.Collections.Generic;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue
{
    /// <summary>
    /// The cyclic loading of a fatigue assessment: the stress ranges and their cycles, how many
    /// blocks of them, in how many increments. Tags 1100 to 1105.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class CyclicStresses
    {
        public CyclicStresses()
        {
            CyclicStressData = new List<CyclicStressDataPoint>();
            Ktm = 1;
            Ktb = 1;
        }

        [ProtoMember(1100, OverwriteList = true)]
        public List<CyclicStressDataPoint> CyclicStressData { get; set; }

        [ProtoMember(1101)]
        public double Blocks { get; set; }

        [ProtoMember(1102)]
        public double Increments { get; set; }

        [ProtoMember(1103)]
        public double Ktm { get; set; }

        [ProtoMember(1104)]
        public double Ktb { get; set; }

        [ProtoMember(1105)]
        public FatigueSolverAlgorithm FatigueSolverAlgorithm { get; set; }

        public CyclicStresses Clone()
        {
            return Serializer.DeepClone(this);
        }
    }
}
