using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Primary
{
    /// <summary>
    /// The proof (pressure) test a structure has passed: the stresses of the test and the
    /// tensile properties at it. Tags 600 to 610.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ProofTested
    {
        [ProtoMember(600, IsRequired = true)]
        public bool ProofEnabled { get; set; }

        [ProtoMember(601)]
        public double Pm { get; set; }

        [ProtoMember(602)]
        public double Pb { get; set; }

        [ProtoMember(603)]
        public double Pmp { get; set; }

        [ProtoMember(604)]
        public double Pma { get; set; }

        [ProtoMember(605)]
        public double Pmb { get; set; }

        [ProtoMember(606)]
        public double Pbl { get; set; }

        [ProtoMember(607)]
        public double Yield { get; set; }

        [ProtoMember(608)]
        public double UTS { get; set; }

        [ProtoMember(609)]
        public double AppropriateYield { get; set; }

        /// <summary>
        /// Mean of yield strength and UTS at the proof test.
        /// </summary>
        public double FlowStress()
        {
            return (Yield + UTS) / 2;
        }
    }
}
