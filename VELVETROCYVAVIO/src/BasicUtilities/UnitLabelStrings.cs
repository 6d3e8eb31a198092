/*
 * Maps a UnitType and UnitSystem pair to a unit label string. The outer switch picks the system
 * and the inner switch picks the quantity. The label starts empty and only a matching case
 * overwrites it, so an unsupported pair returns an empty string instead of throwing.
 */
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.BasicUtilities
{
    public class UnitLabelStrings
    {
        public static string GetUnits(UnitType units, UnitSystem unitSystem)
        {
            // Empty is the fallback for every unmatched pair, including NotSet in either argument.
            string unitString = "";
            switch (unitSystem)
            {
                case UnitSystem.SI:
                    switch (units)
                    {
                        // SI lengths are labelled in mm, not m.
                        case UnitType.Length:
                            unitString = "mm";
                            break;
                        case UnitType.Stress:
                            unitString = "MPa";
                            break;
                        // KToughness1 and KToughness2 are the same quantity in two forms: 1 MPa.√m
                        // is about 31.62 N/mm^3/2, since converting √m to √mm multiplies by √1000
                        // ≈ 31.62.
                        case UnitType.KToughness1:
                            unitString = "MPa.√m";
                            break;
                        case UnitType.KToughness2:
                            unitString = "N/mm^3/2";
                            break;
                        case UnitType.JToughness:
                            unitString = "kJ/m²";
                            break;
                        // Degrees, Hardness and ElectricalEnergy get the same label under both
                        // systems.
                        case UnitType.Degrees:
                            unitString = "°";
                            break;
                        case UnitType.Temperature:
                            unitString = "°C";
                            break;
                        case UnitType.Hardness:
                            unitString = "Hv";
                            break;
                        case UnitType.Charpy:
                            unitString = "J";
                            break;
                        case UnitType.Force:
                            unitString = "N";
                            break;
                        case UnitType.ElectricalEnergy:
                            unitString = "J/mm";
                            break;
                        default:
                            break;
                    }
                    break;
                case UnitSystem.US:
                    // The US list has no KToughness2 case, so that type falls to default and
                    // returns an empty label.
                    switch (units)
                    {
                        case UnitType.Length:
                            unitString = "in";
                            break;
                        case UnitType.Stress:
                            unitString = "ksi";
                            break;
                        case UnitType.KToughness1:
                            unitString = "ksi.√in";
                            break;
                        case UnitType.JToughness:
                            unitString = "in.lb/in²";
                            break;
                        case UnitType.Degrees:
                            unitString = "°";
                            break;
                        case UnitType.Temperature:
                            unitString = "°F";
                            break;
                        case UnitType.Hardness:
                            unitString = "Hv";
                            break;
                        case UnitType.Charpy:
                            unitString = "ft.lb";
                            break;
                        case UnitType.Force:
                            unitString = "lbf";
                            break;
                        // Stays in J/mm, the same as the SI label.
                        case UnitType.ElectricalEnergy:
                            unitString = "J/mm";
                            break;
                        default:
                            break;
                    }
                    break;
                // NotSet, or any value outside the enum, skips both inner switches and leaves the
                // label empty.
                default:
                    break;
            }
            return unitString;
        }
    }
}
