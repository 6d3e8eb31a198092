using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Results
{
    /// <summary>
    /// One point of a fracture assessment: the flaw, its Lr and Kr and the verdict. Tags 3100
    /// to 3113.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class FractureResult : IResult
    {
        public FractureResult()
        {
            IntermediateValues = new Result();
        }

        [ProtoMember(3100)]
        public double a { get; set; }

        [ProtoMember(3101)]
        public double c { get; set; }

        [ProtoMember(3102)]
        public double p { get; set; }

        [ProtoMember(3103)]
        public Result IntermediateValues { get; set; }

        [ProtoMember(3104)]
        public double Lr { get; set; }

        [ProtoMember(3105)]
        public double Kr { get; set; }

        /// <summary>Kr of the FAD at Lr less the Kr of the point.</summary>
        [ProtoMember(3106)]
        public double dKr { get; set; }

        /// <summary>Lr scaled by the FAD's LrMax.</summary>
        [ProtoMember(3107)]
        public double sLr { get; set; }

        /// <summary>Kr scaled by the FAD's Kr at Lr.</summary>
        [ProtoMember(3108)]
        public double sKr { get; set; }

        [ProtoMember(3109)]
        public double Theta { get; set; }

        [ProtoMember(3110)]
        public double Delta_a { get; set; }

        [ProtoMember(3111)]
        public double Toughness { get; set; }

        [ProtoMember(3112)]
        public FADResult Result { get; set; }

        public FractureResult Clone()
        {
            var clone = (FractureResult)MemberwiseClone();
            clone.IntermediateValues = IntermediateValues.Clone();
            return clone;
        }
    }
}
