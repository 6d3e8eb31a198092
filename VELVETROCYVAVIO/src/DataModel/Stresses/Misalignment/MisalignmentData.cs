/*
 * Stores one misalignment case as a protobuf-net contract: its type, whether it is on, the factor
 * it gives, and the dimensions and flags its formula reads. MisalignmentContainer keeps one of
 * these per type in its dictionary. When a case is first turned on, the container creates it with
 * only MisalignmentType set. After that, the container toggles Enabled rather than removing the
 * entry.
 */
using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment
{
    /// <summary>
    /// The inputs of one misalignment case (the dimensions its formula reads) and its Km
    /// (Result). Tags 1000 to 1028.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class MisalignmentData
    {
        /// <summary>
        /// This matches the dictionary key the object sits under, because TurnMisalignmentCaseOn
        /// sets both from one argument.
        /// </summary>
        [ProtoMember(1000)]
        public MisalignmentType MisalignmentType { get; set; }

        /// <summary>
        /// IsMisalignmentCaseOn reads this flag, and turning a case off only clears it, so the
        /// values below survive for the next time it is turned on; IsRequired writes false too.
        /// </summary>
        [ProtoMember(1001, IsRequired = true)]
        public bool Enabled { get; set; }

        /// <summary>The misalignment factor Km the case gives.</summary>
        [ProtoMember(1002)]
        public double Result { get; set; }

        /// <summary>
        /// Each dimension starts at 0 on a newly enabled case until it is set.
        /// </summary>
        [ProtoMember(1003)]
        public double B { get; set; }

        [ProtoMember(1004)]
        public double B1 { get; set; }

        [ProtoMember(1005)]
        public double B2 { get; set; }

        [ProtoMember(1006)]
        public double D { get; set; }

        [ProtoMember(1007)]
        public double DMax { get; set; }

        [ProtoMember(1008)]
        public double DMin { get; set; }

        [ProtoMember(1009)]
        public double E { get; set; }

        [ProtoMember(1010)]
        public double Kappa { get; set; }

        [ProtoMember(1011)]
        public double L { get; set; }

        [ProtoMember(1012)]
        public double Pm { get; set; }

        [ProtoMember(1013)]
        public double PoissionsRatio { get; set; }

        [ProtoMember(1014)]
        public double Pressure { get; set; }

        [ProtoMember(1015)]
        public double Theta { get; set; }

        [ProtoMember(1016)]
        public double Two_l { get; set; }

        [ProtoMember(1017)]
        public double alpha { get; set; }

        [ProtoMember(1018)]
        public double d { get; set; }

        [ProtoMember(1019)]
        public double e { get; set; }

        [ProtoMember(1020)]
        public double h { get; set; }

        [ProtoMember(1021)]
        public double l1 { get; set; }

        [ProtoMember(1022)]
        public double l2 { get; set; }

        [ProtoMember(1023)]
        public double n { get; set; }

        [ProtoMember(1024)]
        public double v { get; set; }

        [ProtoMember(1025)]
        public double y { get; set; }

        /// <summary>
        /// These three flags are IsRequired so protobuf-net writes them even when false.
        /// </summary>
        [ProtoMember(1026, IsRequired = true)]
        public bool PinnedEnds { get; set; }

        [ProtoMember(1027, IsRequired = true)]
        public bool DNV { get; set; }

        [ProtoMember(1028, IsRequired = true)]
        public bool DNV2012 { get; set; }
    }
}
