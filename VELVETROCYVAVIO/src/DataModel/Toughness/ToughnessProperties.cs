/*
 * Holds fracture toughness either as one value, ToughMat, or as the settings of a resistance curve
 * over a tearing range, with every property tagged for protobuf-net. UseRCurve chooses which group
 * CheckParameters validates. Clone copies everything through a protobuf round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Toughness
{
    /// <summary>
    /// Fracture toughness: a single value, or a resistance curve over a range of tearing.
    /// Tags 1300 to 1311.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class ToughnessProperties
    {
        public ToughnessProperties()
        {
            // Both start non-null so a new object can be filled or cloned without null checks.
            // OverwriteList on the list tag makes deserialising replace this empty list instead of
            // adding to it.
            RCurveParameters = new RCurve();
            UserDefinedTearingToughness = new List<TearingToughnessPoint>();
        }

        [ProtoMember(1300)]
        public ToughnessType ToughnessType { get; set; }

        [ProtoMember(1301)]
        public UnitType ToughnessUnits { get; set; }

        [ProtoMember(1302)]
        public double ToughMat { get; set; }

        /// <summary>
        /// IsRequired makes protobuf-net write the flag even when it is false, its default value,
        /// instead of leaving it out.
        /// </summary>
        [ProtoMember(1303, IsRequired = true)]
        public bool UseRCurve { get; set; }

        [ProtoMember(1304)]
        public RCurveType RCurveEquationType { get; set; }

        [ProtoMember(1305)]
        public RCurve RCurveParameters { get; set; }

        [ProtoMember(1306, OverwriteList = true)]
        public List<TearingToughnessPoint> UserDefinedTearingToughness { get; set; }

        [ProtoMember(1307)]
        public double MinTearing { get; set; }

        [ProtoMember(1308)]
        public double MaxTearing { get; set; }

        [ProtoMember(1309)]
        public int NumberCalculations { get; set; }

        [ProtoMember(1310)]
        public TearingDirection Direction { get; set; }

        /// <summary>
        /// Toughness must be positive; an R-curve needs a tearing range of at least two
        /// points.
        /// </summary>
        public ErrorList CheckParameters()
        {
            var errors = new ErrorList();
            if (!UseRCurve)
            {
                if (ToughMat <= 0)
                {
                    errors.Add(new ErrorMessage("ToughMat", CommonStrings.STR_ErrorToughMat));
                }
                return errors;
            }
            if (MinTearing < 0)
            {
                errors.Add(new ErrorMessage("MinTearing", CommonStrings.STR_ErrorMinTearing));
            }
            // The checks add to one list instead of stopping at the first failure. For example,
            // MinTearing 0.5, MaxTearing 0.5 and NumberCalculations 1 give two errors, one for
            // MaxTearing and one for NumberCalculations.
            if (MaxTearing <= MinTearing)
            {
                errors.Add(new ErrorMessage("MaxTearing", CommonStrings.STR_ErrorMaxTearingltMinTearing));
            }
            if (NumberCalculations < 2)
            {
                errors.Add(new ErrorMessage("NumberCalculations", CommonStrings.STR_ErrorToughnessPoints));
            }
            return errors;
        }

        public ToughnessProperties Clone()
        {
            // Only ProtoMember-tagged members survive the round trip, and the RCurve and the point
            // list come back as new objects.
            return Serializer.DeepClone(this);
        }
    }
}
