/*
 * Holds a fatigue crack growth law's settings as a protobuf-net contract. It records where the
 * constants come from and the environment, material, reliability, stress ratio and weld options,
 * along with the Paris law segments. It also holds several elastic moduli, an ASME material with
 * its factor, a threshold, and APIB and APIR.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue
{
    /// <summary>
    /// The fatigue crack growth law: where its constants come from (code, environment,
    /// material) and the Paris law segments. Tags 1200 to 1217.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ParisLawConstants
    {
        /// <summary>
        /// The list starts empty rather than null, ESteel starts at 210000 and FMatl at 1, and
        /// every other member starts at its type's default.
        /// </summary>
        public ParisLawConstants()
        {
            ParisLawData = new List<ParisConstantPoint>();
            ESteel = 210000;
            FMatl = 1;
        }

        /// <summary>
        /// OverwriteList makes protobuf-net replace this list on read instead of appending to the
        /// empty one the constructor made.
        /// </summary>
        [ProtoMember(1200, OverwriteList = true)]
        public List<ParisConstantPoint> ParisLawData { get; set; }

        [ProtoMember(1201)]
        public ParisDataSource DataSource { get; set; }

        [ProtoMember(1202)]
        public ParisEnvironment Environment { get; set; }

        [ProtoMember(1203)]
        public ParisMarineEnvironment MarineEnvironment { get; set; }

        [ProtoMember(1204)]
        public ParisMaterialType MaterialType { get; set; }

        [ProtoMember(1205)]
        public ParisReliability Reliability { get; set; }

        [ProtoMember(1206)]
        public double StressRatio { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write Weld even when it is false.
        /// </summary>
        [ProtoMember(1207, IsRequired = true)]
        public bool Weld { get; set; }

        /// <summary>Young's modulus of steel, which the code's constants are for.</summary>
        [ProtoMember(1208)]
        public double ESteel { get; set; }

        [ProtoMember(1209)]
        public double EMaterial { get; set; }

        [ProtoMember(1210)]
        public double E20C { get; set; }

        [ProtoMember(1211)]
        public double EElevatedTemperature { get; set; }

        [ProtoMember(1212)]
        public ASMEFatigueMaterial ASMEMaterial { get; set; }

        /// <summary>Material factor of the ASME crack growth rate.</summary>
        [ProtoMember(1213)]
        public double FMatl { get; set; }

        [ProtoMember(1214)]
        public double Kthreshold { get; set; }

        [ProtoMember(1215)]
        public double APIB { get; set; }

        [ProtoMember(1216)]
        public double APIR { get; set; }

        /// <summary>
        /// DeepClone round-trips the object through protobuf-net, so the copy gets its own list;
        /// only tagged members are copied, and every property here has a tag.
        /// </summary>
        public ParisLawConstants Clone()
        {
            return Serializer.DeepClone(this);
        }
    }
}
