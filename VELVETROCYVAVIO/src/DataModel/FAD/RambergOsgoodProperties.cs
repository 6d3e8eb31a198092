/*
 * Ramberg-Osgood fit settings as a protobuf-net contract, stored inside FADProperties under tag
 * 2505.
 */
using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.FAD
{
    /// <summary>
    /// Ramberg-Osgood fit of the stress-strain curve. Tags 2600 to 2604.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class RambergOsgoodProperties
    {
        [ProtoMember(2600)]
        public double Constant { get; set; }

        [ProtoMember(2601)]
        public double HardeningExponent { get; set; }

        [ProtoMember(2602)]
        public double ReferenceStrain { get; set; }

        /// <summary>
        /// IsRequired makes a false flag be written too rather than skipped as a default value.
        /// </summary>
        [ProtoMember(2603, IsRequired = true)]
        public bool UserEnteredReferenceStrain { get; set; }

        [ProtoMember(2604)]
        public int NumberOfPoints { get; set; }
    }
}
