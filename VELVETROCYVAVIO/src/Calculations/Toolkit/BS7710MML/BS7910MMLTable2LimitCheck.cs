namespace VELVETRO.CYVAVIO.Calculations.Toolkit.BS7710MML
{
    /// <summary>
    /// One row of a temperature and Kjc band with its weighting, used to test whether a case falls
    /// inside that band.
    /// </summary>
    public class BS7910MMLTable2LimitCheck
    {
        public double UpperTemperature { get; set; }
        public double LowerTemperature { get; set; }
        public double KjcLower { get; set; }
        public double KjcUpper { get; set; }
        public double Weighting { get; set; }

        public BS7910MMLTable2LimitCheck(double upperTemperature,
            double lowerTemperature, double kjcLower, double kjcUpper,
            double weighting)
        {
            UpperTemperature = upperTemperature;
            LowerTemperature = lowerTemperature;
            KjcLower = kjcLower;
            KjcUpper = kjcUpper;
            Weighting = weighting;
        }

        /// <summary>
        /// Both ranges are open at the lower end and closed at the upper, so a value on a shared
        /// boundary matches only the band below it.
        /// </summary>
        public BS7910MMLTable2LimitCheck WithinBounds(double tcheck,
            double kJcMed)
        {
            if (tcheck <= this.UpperTemperature &&
                tcheck > this.LowerTemperature &&
                kJcMed > this.KjcLower &&
                kJcMed <= this.KjcUpper)
            {
                // If all of these conditions are met, then return this -
                // The Annex M spreadsheet would return a value of 1, this is
                // a multiplication factor, so returning "this" and checking for
                // null == true to indicate the failed condition.
                return this;
            }
            return null;
        }
    }
}
