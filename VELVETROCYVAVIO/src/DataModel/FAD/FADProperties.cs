/*
 * Keeps a case's FAD settings and point lists as a protobuf-net contract; the constructor gives
 * each list and the Ramberg-Osgood settings a non-null start, and DeepClone copies everything
 * through the stored format.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.FAD
{
    /// <summary>
    /// Settings and points of a failure assessment diagram. Tags 2500 to 2508.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class FADProperties
    {
        public FADProperties()
        {
            FADPoints = new List<FADPoint>();
            UserDefinedFADPoints = new List<FADPoint>();
            StressStrainData = new List<StressStrainPoint>();
            CalculatedStressStrainData = new List<StressStrainPoint>();
            RambergOsgoodSettings = new RambergOsgoodProperties();
            LrPoints = 200;
        }

        /// <summary>
        /// OverwriteList makes reading replace the constructor's list rather than append to it.
        /// </summary>
        [ProtoMember(2500, OverwriteList = true)]
        public List<FADPoint> FADPoints { get; set; }

        [ProtoMember(2501, OverwriteList = true)]
        public List<FADPoint> UserDefinedFADPoints { get; set; }

        [ProtoMember(2502, OverwriteList = true)]
        public List<StressStrainPoint> StressStrainData { get; set; }

        [ProtoMember(2503, OverwriteList = true)]
        public List<StressStrainPoint> CalculatedStressStrainData { get; set; }

        [ProtoMember(2504)]
        public StressStrainType TypeOfStressStrainData { get; set; }

        [ProtoMember(2505)]
        public RambergOsgoodProperties RambergOsgoodSettings { get; set; }

        [ProtoMember(2506)]
        public double LrMax { get; set; }

        /// <summary>
        /// IsRequired writes the flag even when false, so a stored false is read back as written.
        /// </summary>
        [ProtoMember(2507, IsRequired = true)]
        public bool UserDefinedLrMax { get; set; }

        [ProtoMember(2508)]
        public int LrPoints { get; set; }

        /// <summary>
        /// A deep copy, made through the stored format.
        /// </summary>
        public static FADProperties DeepClone(FADProperties fad)
        {
            // Only members with a ProtoMember tag survive this round trip; any other property
            // comes back at its constructor value in the copy.
            return Serializer.DeepClone(fad);
        }
    }
}
