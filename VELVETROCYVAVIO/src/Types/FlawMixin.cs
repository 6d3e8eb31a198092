/*
 * Bundles a section geometry, flaw type, SIF and reference-stress choices and mismatch settings
 * into one serializable value, stored by protobuf under field numbers 100 to 106.
 */
using System;
using ProtoBuf;


namespace VELVETRO.CYVAVIO.Types
{
    [Serializable()]
    [ProtoContract()]
    public class FlawMixin
    {
        public FlawMixin(GeometryType section, FlawType flaw)
        {
            Section = section;
            Flaw = flaw;
        }

        public FlawMixin()
        {
        }

        [ProtoMember(100)]
        public GeometryType Section{get; set;}
        [ProtoMember(101)]
        public FlawType Flaw { get; set; }
        [ProtoMember(102)]
        public SIFSolution SIF { get; set; }
        [ProtoMember(103)]
        public RefStressSolution RefStress { get; set; }
        /// <summary>
        /// IsRequired makes protobuf-net write the flag even when it is false, which it would
        /// otherwise leave out as the default.
        /// </summary>
        [ProtoMember(104, IsRequired = true)]
        public bool UseMismatch{get;set;}
        [ProtoMember(105)]
        public MismatchFlawLocation MismatchFlawLocation { get; set; }
        [ProtoMember(106)]
        public MismatchSolution MismatchSolution { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy, so any reference-type member is shared with the
        /// original.
        /// </summary>
        public FlawMixin Clone()
        {
            return (FlawMixin) this.MemberwiseClone();
        }
    }
}
