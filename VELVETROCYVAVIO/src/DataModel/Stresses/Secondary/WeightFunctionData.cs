using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Secondary
{
    /// <summary>
    /// A through-thickness stress profile (Stress at positions Z) and the polynomial fitted to
    /// it for the weight function SIF. Tags 800 to 804.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class WeightFunctionData
    {
        [ProtoMember(800, IsRequired = true)]
        public bool FitWeightFunction { get; set; }

        [ProtoMember(801)]
        public int PolynomialOrder { get; set; }

        [ProtoMember(802, OverwriteList = true)]
        public double[] Z { get; set; }

        [ProtoMember(803, OverwriteList = true)]
        public double[] Stress { get; set; }

        [ProtoMember(804, OverwriteList = true)]
        public double[] PolynomialParameters { get; set; }
    }
}
