/*
 * Works out a total misalignment factor for one container and writes it back into that container's
 * OverallMisalignmentFactor. The public Calculate picks the group of misalignment types that
 * matches the container's geometry. The array overload sums the results for those types that are
 * present in the dictionary. The per-type overload skips disabled entries and sends each type to
 * its own static calculator. A user-defined geometry keeps the factor already stored, and callers
 * read the factor from the container after Calculate returns, as PrimaryStress does.
 */
using System;
using VELVETRO.CYVAVIO.Calculations.Stresses.Misalignment;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    public class MisalignmentCalculator : ICalculation
    {
        public MisalignmentContainer MisalignmentDataCases { get; set; }

        public MisalignmentCalculator(MisalignmentContainer misalignmentDataCases)
        {
            MisalignmentDataCases = misalignmentDataCases;
        }

        /// <summary>
        /// The Enabled check runs before the switch, so a disabled entry returns 0 even for NotSet,
        /// while an enabled NotSet entry or any unlisted type throws. The dictionary is indexed
        /// again here, so the key must exist; the array overload checks this before calling.
        /// </summary>
        private double Calculate(MisalignmentType mType, MisalignmentData _data)
        {
            var result = 0.0;
            if (!MisalignmentDataCases.Misalignment[mType].Enabled)
                return result;

            switch (mType)
            {
                case MisalignmentType.FlatPlate_SameThickness:
                    result = FlatPlateSameThickness.Calculate(_data);
                    break;

                case MisalignmentType.FlatPlate_DifferentThickness:
                    result = FlatPlateDifferentThickness.Calculate(_data);
                    break;

                case MisalignmentType.FlatPlate_Angular:
                    result = FlatPlateAngular.Calculate(_data);
                    break;

                case MisalignmentType.Vessel_SeamWelds:
                    result = VesselSeamWelds.Calculate(_data);
                    break;

                case MisalignmentType.Vessel_GirthWelds:
                    result = VesselGirthWelds.Calculate(_data);
                    break;

                case MisalignmentType.Vessel_Angular:
                    result = VesselAngular.Calculate(_data);
                    break;

                case MisalignmentType.Vessel_Ovality:
                    result = VesselOvality.Calculate(_data);
                    break;

                case MisalignmentType.Cruciform_Toe:
                    result = CruciformToe.Calculate(_data);
                    break;

                case MisalignmentType.Cruciform_Root:
                    result = CruciformRoot.Calculate(_data);
                    break;

                case MisalignmentType.Cruciform_Angular:
                    result = CruciformAngular.Calculate(_data);
                    break;

                case MisalignmentType.NotSet:
                default:
                    throw new Exception(String.Format("Invalid misalignment type specified {0}", mType));
            }
            return result;
        }

        /// <summary>
        /// A null container gives 0, and types missing from the dictionary are skipped rather than
        /// failing. For example, enabled same-thickness and angular flat-plate entries returning
        /// 0.10 and 0.05 add up to 0.15.
        /// </summary>
        private double Calculate(MisalignmentType[] _mtypes)
        {
            var result = 0.0;

            if (MisalignmentDataCases != null)
            {
                foreach (MisalignmentType mtype in _mtypes)
                {
                    if (MisalignmentDataCases.Misalignment.ContainsKey(mtype))
                    {
                        result += Calculate(mtype, MisalignmentDataCases.Misalignment[mtype]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike the array overload, this reads MisalignmentGeometry directly, so
        /// MisalignmentDataCases must not be null here.
        /// </summary>
        public void Calculate()
        {
            var result = 0.0;
            MisalignmentType[] flatPlateTypes = { MisalignmentType.FlatPlate_SameThickness,
                                                  MisalignmentType.FlatPlate_DifferentThickness,
                                                  MisalignmentType.FlatPlate_Angular};

            MisalignmentType[] vesselTypes = {MisalignmentType.Vessel_SeamWelds,
                                              MisalignmentType.Vessel_GirthWelds,
                                              MisalignmentType.Vessel_Angular,
                                              MisalignmentType.Vessel_Ovality};

            MisalignmentType[] cruciformTypes = {MisalignmentType.Cruciform_Toe,
                                                 MisalignmentType.Cruciform_Root,
                                                 MisalignmentType.Cruciform_Angular};

            // A geometry value outside the four cases leaves result at 0, and that 0 is then
            // stored as the overall factor.
            switch (MisalignmentDataCases.MisalignmentGeometry)
            {
                case MisalignmentGeometryType.FlatPlates:
                    result = Calculate(flatPlateTypes);
                    break;

                case MisalignmentGeometryType.Vessels:
                    result = Calculate(vesselTypes);
                    break;

                case MisalignmentGeometryType.Cruciform:
                    result = Calculate(cruciformTypes);
                    break;

                case MisalignmentGeometryType.UserDefined:
                    result = MisalignmentDataCases.OverallMisalignmentFactor;
                    break;
            }

            // The factor is stored even when every type is disabled or absent, so for the three
            // built-in geometries an earlier factor is replaced by 0.
            MisalignmentDataCases.OverallMisalignmentFactor = result;
        }

        public ErrorList CheckValues()
        {
            throw new NotSupportedException();
        }

        public ErrorList CheckValues(DataModel.AssessmentCases.AssessmentCase currentCase)
        {
            throw new NotSupportedException();
        }

        public Result GetResults()
        {
            throw new NotSupportedException();
        }

        public event EventHandler ResultsReady;
    }
}
