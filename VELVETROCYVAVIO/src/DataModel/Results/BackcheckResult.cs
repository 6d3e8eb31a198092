using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Results
{
    /// <summary>
    /// The assessment point after nudging one parameter of a critical case, and the angle of
    /// the move on the FAD. Tags 3500 to 3504.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class BackcheckResult
    {
        public BackcheckResult()
        {
        }

        public BackcheckResult(SensitiveCriticalParameter backcheckParameter, double lr, double kr, double angle, bool warning)
        {
            BackcheckParameter = backcheckParameter;
            Lr = lr;
            Kr = kr;
            Angle = angle;
            Warning = warning;
        }

        [ProtoMember(3500)]
        public SensitiveCriticalParameter BackcheckParameter { get; set; }

        [ProtoMember(3501)]
        public double Lr { get; set; }

        [ProtoMember(3502)]
        public double Kr { get; set; }

        [ProtoMember(3503)]
        public double Angle { get; set; }

        [ProtoMember(3504, IsRequired = true)]
        public bool Warning { get; set; }
    }
}
