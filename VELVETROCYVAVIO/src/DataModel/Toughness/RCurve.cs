using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.Toughness
{
    /// <summary>
    /// Coefficients u, v and w of a fitted resistance curve. Tags 1400 to 1402.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class RCurve
    {
        [ProtoMember(1400)]
        public double u { get; set; }

        [ProtoMember(1401)]
        public double v { get; set; }

        [ProtoMember(1402)]
        public double w { get; set; }
    }
}
