/*
 * Creates the R-curve object that matches a set of toughness properties. The assessment-case
 * overload just forwards the case's Toughness. The toughness overload switches on
 * RCurveEquationType and passes the whole properties object to the chosen class. Types without a
 * curve class throw rather than return null.
 */
using VELVETRO.CYVAVIO.DataModel.Toughness;
using VELVETRO.CYVAVIO.Toughness.RCurves;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.FactoryBuilder.Toughness
{
    public class RCurveFactory
    {
        /// <summary>
        /// Create an r curve instance for this toughness case
        /// </summary>
        /// <param name="currentCase"></param>
        /// <returns></returns>
        public static IRCurve RCurve(DataModel.AssessmentCases.AssessmentCase currentCase)
        {
            return RCurve(currentCase.Toughness);
        }

        /// <summary>
        /// Create an r curve instance for the selected toughness properties
        /// </summary>
        /// <param name="toughness"></param>
        /// <returns></returns>
        public static IRCurve RCurve(ToughnessProperties toughness)
        {
            // Every branch either assigns r or throws, so the method never returns null.
            IRCurve r = null;
            switch (toughness.RCurveEquationType)
            {
                case RCurveType.Linear:
                    r = new Linear(toughness);
                    break;

                case RCurveType.OffsetPower2:
                    r = new OffsetPower2(toughness);
                    break;

                case RCurveType.OffsetPowerBS7448:
                    r = new OffsetPowerBS7448(toughness);
                    break;

                case RCurveType.UserDefined:
                    r = new UserDefinedRCurve(toughness);
                    break;
                // NotSet, SingleValue and any unlisted value throw NotImplementedException, so
                // callers should request an R-curve only when a curve equation type is selected.
                case RCurveType.NotSet:
                case RCurveType.SingleValue:
                default:
                    throw new System.NotImplementedException();
            };
            return r;
        }

    }
}
