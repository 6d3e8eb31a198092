/*
 * Holds one specimen's intermediate results, filled in by the single- and multi-temperature
 * calculators and attached to that specimen's Calculation. The KJC values follow its toughness
 * through capping, censoring and size adjustment, and every Delta is a failure flag of 0 or 1.
 */
namespace VELVETRO.CYVAVIO.Calculations.Toolkit.BS7710MML
{
    public class SingleTemperatureSpecimenCalculation
    {
        public double CorrectedYield { get; set; }
        public double CorrectedYoungsModulus { get; set; }
        public double KJCLimit { get; set; }
        public int Delta1 { get; set; }
        public bool IncludeDelta1 { get; set; }
        public double KJC1 { get; set; }
        public int Delta2 { get; set; }
        public bool IncludeDelta2 { get; set; }
        public double KJC2 { get; set; }
        public int Delta3 { get; set; }
        public bool IncludeDelta3 { get; set; }
        public double KJC3 { get; set; }
        public double KJC25 { get; set; }
        public double KJCCen { get; set; }
        public double Numerator21 { get; set; }
        public double Kcens { get; set; }
        public int Delta4 { get; set; }
        public bool IncludeDelta4 { get; set; }
        public double KJC4 { get; set; }
        public double NumeratorL8 { get; set; }
    }

}
