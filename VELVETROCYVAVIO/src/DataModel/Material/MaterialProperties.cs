/*
 * Tensile inputs of a material as a protobuf-net contract, with Clone for a copy that can change
 * without touching the original.
 */
using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.Material
{
    /// <summary>
    /// Tensile properties of a material. Tags 400 to 405.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class MaterialProperties
    {
        [ProtoMember(400)]
        public double YieldStrength { get; set; }

        [ProtoMember(401)]
        public double UTS { get; set; }

        [ProtoMember(402)]
        public double YoungsModulus { get; set; }

        [ProtoMember(403)]
        public double PoissonsRatio { get; set; }

        [ProtoMember(404, IsRequired = true)]
        public bool ContinuousYielding { get; set; }

        [ProtoMember(405)]
        public double UpperYieldStrength { get; set; }

        public MaterialProperties Clone()
        {
            // MemberwiseClone is a full copy here since every member is a double or a bool.
            return (MaterialProperties)MemberwiseClone();
        }
    }
}
