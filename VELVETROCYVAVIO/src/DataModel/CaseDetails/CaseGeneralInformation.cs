/*
 * Project details of a case as a protobuf-net contract; each property is written under its fixed
 * tag number, so changing a tag stops earlier saved files from filling that property.
 */
using System;
using ProtoBuf;

namespace VELVETRO.CYVAVIO.DataModel.CaseDetails
{
    /// <summary>
    /// Project details of a case. Tags 2800 to 2804.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class CaseGeneralInformation
    {
        [ProtoMember(2800)]
        public string ProjectTitle { get; set; }

        [ProtoMember(2801)]
        public string ProjectNumber { get; set; }

        [ProtoMember(2802)]
        public string ProjectLeader { get; set; }

        [ProtoMember(2803)]
        public string Comments { get; set; }

        [ProtoMember(2804)]
        public DateTime AssessmentDate { get; set; }
    }
}
