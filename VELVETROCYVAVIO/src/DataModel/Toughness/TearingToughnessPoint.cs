/*
 * Stores one tearing and toughness pair of a user-defined resistance curve for protobuf-net under
 * tags 1500 and 1501.
 */
using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.Toughness
{
    /// <summary>
    /// A point of a user-defined resistance curve. Tags 1500 to 1501.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TearingToughnessPoint
    {
        /// <summary>
        /// protobuf-net needs this constructor to build the point before it fills the tagged
        /// members.
        /// </summary>
        public TearingToughnessPoint()
        {
        }

        public TearingToughnessPoint(double tearing, double toughness)
        {
            Tearing = tearing;
            Toughness = toughness;
        }

        [ProtoMember(1500)]
        public double Tearing { get; set; }

        [ProtoMember(1501)]
        public double Toughness { get; set; }
    }
}
