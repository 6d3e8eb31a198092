using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Secondary
{
    /// <summary>
    /// Secondary (residual) stresses: how they are given, their values, the tensile properties
    /// for as-welded levels and relaxation, post-weld heat treatment and the weight function
    /// data. Tags 700 to 720.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class SecondaryStressContainer
    {
        [ProtoMember(700)]
        public SecondaryStressType SecondaryStressType { get; set; }

        [ProtoMember(701)]
        public PlasticityFactorType PlasticityFactorType { get; set; }

        [ProtoMember(702)]
        public double Qm { get; set; }

        [ProtoMember(703)]
        public double Qb { get; set; }

        [ProtoMember(704)]
        public double Qtm { get; set; }

        [ProtoMember(705)]
        public double Qtb { get; set; }

        [ProtoMember(706)]
        public double AppropriateYieldRT { get; set; }

        [ProtoMember(707)]
        public double AppropriateYieldAT { get; set; }

        [ProtoMember(708)]
        public double AppropriateUTSAT { get; set; }

        [ProtoMember(709, IsRequired = true)]
        public bool AssessmentTemperatureLessThanRoomTemperature { get; set; }

        [ProtoMember(710, IsRequired = true)]
        public bool AssessmentTemperatureGreaterThanRoomTemperature { get; set; }

        [ProtoMember(711, IsRequired = true)]
        public bool RelaxationEnabled { get; set; }

        [ProtoMember(712)]
        public FlawOrientation PWHTOrientation { get; set; }

        [ProtoMember(713, IsRequired = true)]
        public bool HeatTreatedBetween550and580C { get; set; }

        [ProtoMember(714)]
        public WeightFunctionData WeightFunction { get; set; }

        /// <summary>
        /// True when the secondary stresses are given as a profile for the weight function.
        /// </summary>
        public bool HasWeightFunction
        {
            get { return SecondaryStressType == SecondaryStressType.AnnexQWeightFunction || SecondaryStressType == SecondaryStressType.CW4WeightFunction; }
        }
    }
}
