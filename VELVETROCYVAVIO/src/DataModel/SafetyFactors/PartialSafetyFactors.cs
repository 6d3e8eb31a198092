/*
 * Stores the inputs of the partial safety factor option as a protobuf-net contract. It holds an
 * on/off switch, where the factors come from, the failure consequence and redundancy, and a target
 * probability of failure. It also holds a coefficient of variation and two sets of factors, one
 * working and one user-defined, each for stress, flaw size, toughness and yield strength. The
 * class has no logic and derives no value from another.
 */
using System;
using ProtoBuf;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.SafetyFactors
{
    /// <summary>
    /// Partial safety factors on stress, flaw size, toughness and yield strength, from the
    /// code's tables (by coefficient of variation and failure consequence) or given by the user.
    /// Tags 2200 to 2219.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class PartialSafetyFactors
    {
        /// <summary>
        /// The four working factors start at 1.0, while the user-defined factors and the
        /// coefficients of variation start at 0.
        /// </summary>
        public PartialSafetyFactors()
        {
            StressPSF = 1.0;
            FlawPSF = 1.0;
            ToughnessPSF = 1.0;
            YieldPSF = 1.0;
        }

        /// <summary>
        /// IsRequired makes protobuf-net write this flag even when it is false, its default;
        /// Redundant is tagged the same way for the same reason.
        /// </summary>
        [ProtoMember(2200, IsRequired = true)]
        public bool UsePartialSafetyFactors { get; set; }

        [ProtoMember(2201)]
        public PartialSafetyFactorSource Source { get; set; }

        [ProtoMember(2202)]
        public PartialSafetyFactorFailureConsequence Consequence { get; set; }

        [ProtoMember(2203, IsRequired = true)]
        public bool Redundant { get; set; }

        [ProtoMember(2204)]
        public double TargetProbabilityOfFailure { get; set; }

        [ProtoMember(2205)]
        public double StressCOV { get; set; }

        [ProtoMember(2206)]
        public double FlawCOV { get; set; }

        [ProtoMember(2207)]
        public double ToughnessCOV { get; set; }

        [ProtoMember(2208)]
        public double YieldCOV { get; set; }

        [ProtoMember(2209)]
        public double StressPSF { get; set; }

        [ProtoMember(2210)]
        public double FlawPSF { get; set; }

        [ProtoMember(2211)]
        public double ToughnessPSF { get; set; }

        [ProtoMember(2212)]
        public double YieldPSF { get; set; }

        /// <summary>
        /// These four are stored apart from StressPSF to YieldPSF, so setting one set leaves the
        /// other unchanged.
        /// </summary>
        [ProtoMember(2213)]
        public double UserDefinedStressPSF { get; set; }

        [ProtoMember(2214)]
        public double UserDefinedFlawPSF { get; set; }

        [ProtoMember(2215)]
        public double UserDefinedToughnessPSF { get; set; }

        [ProtoMember(2216)]
        public double UserDefinedYieldPSF { get; set; }
    }
}
