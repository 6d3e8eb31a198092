using System;
using System.Collections.Generic;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Geometry.Flaw
{
    /// <summary>
    /// Dimensions of the section and the flaw. Tags 300 to 315.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class FlawData
    {
        public FlawData()
        {
            UserDefinedMk = new List<MKPoint>();
        }

        /// <summary>Flaw height (surface) or half height (embedded).</summary>
        [ProtoMember(300)]
        public double a { get; set; }

        /// <summary>Half flaw length.</summary>
        [ProtoMember(301)]
        public double c { get; set; }

        /// <summary>Ligament of an embedded flaw.</summary>
        [ProtoMember(302)]
        public double p { get; set; }

        /// <summary>Section thickness.</summary>
        [ProtoMember(303)]
        public double B { get; set; }

        /// <summary>Section width.</summary>
        [ProtoMember(304)]
        public double W { get; set; }

        [ProtoMember(305)]
        public double w { get; set; }

        [ProtoMember(306)]
        public double R { get; set; }

        [ProtoMember(307)]
        public double L { get; set; }

        [ProtoMember(308)]
        public double h { get; set; }

        [ProtoMember(309)]
        public double tw { get; set; }

        [ProtoMember(310)]
        public double Theta { get; set; }

        [ProtoMember(311)]
        public FlawLocation FlawLocation { get; set; }

        [ProtoMember(312)]
        public MkType MkSolution { get; set; }

        [ProtoMember(313, OverwriteList = true)]
        public List<MKPoint> UserDefinedMk { get; set; }

        [ProtoMember(314, IsRequired = true)]
        public bool UseDistinctMkValues { get; set; }

        [ProtoMember(315)]
        public BendingRestraint BendingRestraint { get; set; }

        /// <summary>
        /// A copy with its own list of Mk points.
        /// </summary>
        public FlawData Clone()
        {
            var clone = (FlawData)MemberwiseClone();
            clone.UserDefinedMk = new List<MKPoint>(UserDefinedMk);
            return clone;
        }
    }
}
