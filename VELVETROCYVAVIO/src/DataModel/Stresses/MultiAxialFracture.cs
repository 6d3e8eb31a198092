using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses
{
    /// <summary>
    /// Mode I, II and III stress intensity factors, primary (P) and secondary (S), of a
    /// multi-axial fracture assessment. Tags 2100 to 2106.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class MultiAxialFracture
    {
        [ProtoMember(2100)]
        public double KIP { get; set; }

        [ProtoMember(2101)]
        public double KIS { get; set; }

        [ProtoMember(2102)]
        public double KIIP { get; set; }

        [ProtoMember(2103)]
        public double KIIS { get; set; }

        [ProtoMember(2104)]
        public double KIIIP { get; set; }

        [ProtoMember(2105)]
        public double KIIIS { get; set; }

        [ProtoMember(2106)]
        public UnitType SIFUnits { get; set; }
    }
}
