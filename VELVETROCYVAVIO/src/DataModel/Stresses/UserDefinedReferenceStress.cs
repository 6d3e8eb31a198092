using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.Stresses
{
    /// <summary>
    /// Reference stress given by the user. Tag 2000.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class UserDefinedReferenceStress
    {
        [ProtoMember(2000)]
        public double SigmaRef { get; set; }
    }
}
