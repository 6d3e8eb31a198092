/*
 * Converts quantities between units by name. The constructor fills a table of multiplying factors
 * keyed "from -> to". Convert(quantity, from, to) builds that key from trimmed unit names, and
 * Convert(quantity, conversion) applies the matching factor. Celsius and Fahrenheit are handled by
 * formula, since they need an offset rather than a factor.
 */
using System;
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class UnitConverter
    {
        /// <summary>
        /// Maps an exact, case-sensitive key to the factor the quantity is multiplied by. Every
        /// unit pair is entered in both directions, usually as a factor and its reciprocal, such as
        /// "in -&gt; mm" 25.4 and "mm -&gt; in" 1/25.4.
        /// </summary>
        private readonly Dictionary<string, double> LinearConversion;

        public UnitConverter()
        {
            LinearConversion = new Dictionary<string, double>();
            LinearConversion.Add("mm -> in", 1/ 25.4);
            LinearConversion.Add("m -> ft", 1 / 0.3048);
            LinearConversion.Add("km -> mile", 1/ 1.609344001);
            LinearConversion.Add("kg -> lb", 1/ 0.45359237);
            LinearConversion.Add("g -> oz", 1 / 28.34952316);
            LinearConversion.Add("rad -> deg", 1 / 0.017453293);
            LinearConversion.Add("mm^2 -> in^2", 1 / 645.16);
            LinearConversion.Add("m^2 -> ft^2", 1 / 0.09290304);
            LinearConversion.Add("mm -> mils", 1 / 0.0254);
            LinearConversion.Add("kg/m^3 -> lb/ft^3", 1 / 16.01846337);
            LinearConversion.Add("kg/hr -> lb/hr", 1 / 0.45359237);
            LinearConversion.Add("J -> ft.lb", 1 / 1.355817949);
            LinearConversion.Add("l/min -> ft^3/hr", 1 / 0.4719);
            LinearConversion.Add("m^3/hr -> l/min", 1 / 0.06);
            LinearConversion.Add("kN -> lbf", 1 / 0.004448222);
            LinearConversion.Add("kJ/mm -> kJ/in", 1 / 0.03937);
            LinearConversion.Add("kJ/m^2 -> in.lb/in^2", 1 / 0.17513);
            // Keys with the "(alternative)" suffix match only when the suffix is part of the
            // requested unit name.
            LinearConversion.Add("kJ/m^2 (alternative) -> ft.lb/in^2", 1 / 2.10152);
            LinearConversion.Add("N/mm^3/2 -> ksi/in", 1 / 34.7485);
            LinearConversion.Add("MPa.m^0.5 -> ksi/in (alternative)", 1 / 1.0988);
            LinearConversion.Add("kW -> hp", 1 / 0.745699871);
            LinearConversion.Add("bar -> psi", 1 / 0.068947573);
            LinearConversion.Add("MPa -> psi (alternative)", 1 / 0.0068947573);
            LinearConversion.Add("m/s -> ft/s", 1 / 0.3048);
            LinearConversion.Add("km/hr -> mph", 1 / 1.609344001);
            // This direction is stored as a direct factor rather than a reciprocal, so 1 MPa gives
            // about 0.145 ksi.
            LinearConversion.Add("MPa -> ksi", 0.1450377);
            LinearConversion.Add("m^3 -> ft^3", 1 / 0.0283168);
            LinearConversion.Add("mm^3 -> in^3", 1 / 16387.064);
            LinearConversion.Add("l -> US gal", 1 / 3.785);
            LinearConversion.Add("in -> mm", 25.4);
            LinearConversion.Add("ft -> m", 0.3048);
            LinearConversion.Add("mile -> km", 1.609344001);
            LinearConversion.Add("lb -> kg", 0.45359237);
            LinearConversion.Add("oz -> g", 28.34952316);
            LinearConversion.Add("deg -> rad", 0.017453293);
            LinearConversion.Add("in^2 -> mm^2", 645.16);
            LinearConversion.Add("ft^2 -> m^2", 0.09290304);
            LinearConversion.Add("mils -> mm", 0.0254);
            LinearConversion.Add("lb/ft^3 -> kg/m^3", 16.01846337);
            LinearConversion.Add("lb/hr -> kg/hr", 0.45359237);
            LinearConversion.Add("ft.lb -> J", 1.355817949);
            LinearConversion.Add("ft^3/hr -> l/min", 0.4719);
            LinearConversion.Add("l/min -> m^3/hr", 0.06);
            LinearConversion.Add("lbf -> kN", 0.004448222);
            LinearConversion.Add("kJ/in -> kJ/mm", 0.03937);
            LinearConversion.Add("in.lb/in^2 -> kJ/m^2", 0.17513);
            LinearConversion.Add("ft.lb/in^2 -> kJ/m^2 (alternative)", 2.10152);
            LinearConversion.Add("ksi/in -> N/mm^3/2", 34.7485);
            LinearConversion.Add("ksi/in (alternative) -> MPa.m^0.5", 1.0988);
            LinearConversion.Add("hp -> kW", 0.745699871);
            LinearConversion.Add("psi -> bar", 0.068947573);
            LinearConversion.Add("psi (alternative) -> MPa", 0.0068947573);
            LinearConversion.Add("ft/s -> m/s", 0.3048);
            LinearConversion.Add("mph -> km/hr", 1.609344001);
            LinearConversion.Add("ksi -> MPa", 6.89475908677537);
            LinearConversion.Add("ft^3 -> m^3", 0.0283168);
            LinearConversion.Add("in^3 -> mm^3", 16387.064);
            LinearConversion.Add("US gal -> l", 3.785);
        }

        public double Convert(double quantity, string from, string to)
        {
            // Only the ends of each name are trimmed. Convert(10, " in", "mm ") looks up "in ->
            // mm" and returns 254, but case and inner spacing must match exactly.
            return Convert(quantity, string.Format("{0} -> {1}", from.Trim(), to.Trim()));
        }

        public double Convert(double quantity, string conversion)
        {
            double res = 0.0;
            // The temperature cases are checked before the table: 100 C gives 212 F, and 32 F
            // gives 0 C.
            switch (conversion)
            {
                case "C -> F":
                    res = (quantity * 9.0 / 5.0 ) + 32.0;
                    break;
                case "F -> C":
                    res = (quantity - 32.0) * (5.0 / 9.0);
                    break;
                default:
                    if (LinearConversion.ContainsKey(conversion))
                    {
                        res = quantity * LinearConversion[conversion];
                    }
                    else
                    {
                        // A key missing from the table throws NotImplementedException instead of
                        // returning 0.
                        throw new NotImplementedException(string.Format("Unit conversion not implemented : {0}", conversion));
                    }
                    break;
            }
     
            return res;
        }
    }
}
