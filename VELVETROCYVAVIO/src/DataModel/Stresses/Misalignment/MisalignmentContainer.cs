using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment
{
    /// <summary>
    /// The misalignment cases of an assessment, keyed by type, and the overall factor Km they
    /// give. Tags 900 to 902.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class MisalignmentContainer
    {
        public MisalignmentContainer()
        {
            Misalignment = new SerializableDictionary<MisalignmentType, MisalignmentData>();
        }

        [ProtoMember(900)]
        public SerializableDictionary<MisalignmentType, MisalignmentData> Misalignment { get; set; }

        [ProtoMember(901)]
        public MisalignmentGeometryType MisalignmentGeometry { get; set; }

        [ProtoMember(902)]
        public double OverallMisalignmentFactor { get; set; }

        public bool IsMisalignmentCaseOn(MisalignmentType type)
        {
            MisalignmentData data;
            return Misalignment.TryGetValue(type, out data) && data.Enabled;
        }

        /// <summary>
        /// Enables the case, adding it with empty inputs when there is none yet.
        /// </summary>
        public void TurnMisalignmentCaseOn(MisalignmentType type)
        {
            if (!Misalignment.ContainsKey(type))
            {
                Misalignment.Add(type, new MisalignmentData { MisalignmentType = type });
            }
            Misalignment[type].Enabled = true;
        }

        /// <summary>
        /// Disables the case; its inputs are kept.
        /// </summary>
        public void TurnMisalignmentCaseOff(MisalignmentType type)
        {
            if (Misalignment.ContainsKey(type))
            {
                Misalignment[type].Enabled = false;
            }
        }

        public MisalignmentContainer DeepClone()
        {
            return Serializer.DeepClone(this);
        }
    }
}
