using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses
{
    /// <summary>
    /// Stress intensity factors given by the user, or read from a table. Tags 1800 to 1803.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class UserDefinedSIF
    {
        [ProtoMember(1800)]
        public double KIP { get; set; }

        [ProtoMember(1801)]
        public double KIS { get; set; }

        [ProtoMember(1802)]
        public UnitType SIFUnits { get; set; }

        /// <summary>True when KIP and KIS come from the user-defined table.</summary>
        [ProtoMember(1803, IsRequired = true)]
        public bool TabularData { get; set; }
    }
}
