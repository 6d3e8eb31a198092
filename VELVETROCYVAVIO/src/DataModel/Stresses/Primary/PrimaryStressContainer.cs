using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel.Stresses.Secondary;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Primary
{
    /// <summary>
    /// Primary stresses: membrane and bending (split by location where it matters), stress
    /// concentrations, a stress profile for a polynomial fit, pressures and the weight function
    /// data. Tags 500 to 524.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class PrimaryStressContainer
    {
        public PrimaryStressContainer()
        {
            Ktm = 1;
            Ktb = 1;
            ReferenceStressFactor = 1;
        }

        [ProtoMember(500)]
        public PrimaryStressType PrimaryStressType { get; set; }

        [ProtoMember(501)]
        public double Pm { get; set; }

        [ProtoMember(502)]
        public double Pb { get; set; }

        [ProtoMember(503)]
        public double Pmp { get; set; }

        [ProtoMember(504)]
        public double Pma { get; set; }

        [ProtoMember(505)]
        public double Pmb { get; set; }

        [ProtoMember(506)]
        public double Pbl { get; set; }

        [ProtoMember(507)]
        public double Ktm { get; set; }

        [ProtoMember(508)]
        public double Ktb { get; set; }

        [ProtoMember(509)]
        public double CrackFacePressure { get; set; }

        [ProtoMember(510)]
        public double Pressure { get; set; }

        /// <summary>Positions through the section of the stress profile.</summary>
        [ProtoMember(511, OverwriteList = true)]
        public double[] X { get; set; }

        /// <summary>Stresses of the profile at X.</summary>
        [ProtoMember(512, OverwriteList = true)]
        public double[] Stress { get; set; }

        [ProtoMember(513, OverwriteList = true)]
        public double[] PolynomialCoefficientsAcrossSection { get; set; }

        [ProtoMember(514, OverwriteList = true)]
        public double[] PolynomialCoefficientsAcrossFlaw { get; set; }

        [ProtoMember(515, IsRequired = true)]
        public bool UseReferenceStressFactor { get; set; }

        [ProtoMember(516)]
        public double ReferenceStressFactor { get; set; }

        [ProtoMember(517, IsRequired = true)]
        public bool UseWeightFunction { get; set; }

        [ProtoMember(518)]
        public WeightFunctionData WeightFunction { get; set; }

        /// <summary>
        /// A copy with its own arrays and weight function data.
        /// </summary>
        public PrimaryStressContainer Clone()
        {
            return Serializer.DeepClone(this);
        }
    }
}
