using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.Probabilistic
{
    /// <summary>
    /// The distribution of one input parameter of a probabilistic run: its name (normal,
    /// lognormal ...) and its two parameters. Tags 3800 to 3805.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Distribution
    {
        [ProtoMember(3800)]
        public string Parameter { get; set; }

        [ProtoMember(3801)]
        public string DistributionName { get; set; }

        [ProtoMember(3802, IsRequired = true)]
        public bool Use { get; set; }

        [ProtoMember(3803)]
        public double Value1 { get; set; }

        [ProtoMember(3804)]
        public double Value2 { get; set; }

        /// <summary>Position of the parameter in the sampled rows.</summary>
        [ProtoMember(3805)]
        public int SortOrder { get; set; }
    }
}
