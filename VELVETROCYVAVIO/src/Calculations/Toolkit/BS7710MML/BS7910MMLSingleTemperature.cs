/*
 * Estimates the reference temperature T0 from fracture-toughness specimens all tested at one
 * temperature, Material.T0Guess, and writes the results into the shared data model.
 * DataAtSingleTemperature corrects yield and modulus once, flags each specimen as a valid failure
 * or censored, and size-adjusts it. It then derives Stage 1 from the mean fourth power of the
 * adjusted values. Stage 2 comes from root finding on K0Function and Stage 3 from the smallest
 * value, and each K0 becomes a T0 by inverting the exponential curve. ASTMCheck or FITNETCheck
 * builds the returned message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML;
using MathNet.Numerics;
using Common.Logging;


namespace VELVETRO.CYVAVIO.Calculations.Toolkit.BS7710MML
{
    public class BS7910MMLSingleTemperature
    {
        private static readonly ILog log = LogManager.GetLogger("BS7910MMLSingleTemperature");

        /// <summary>
        /// Reference thickness for size adjustment, set to 25.0 for methods other than
        /// ASTME1921_10.
        /// </summary>
        private double Bx = 25.4;


        private readonly List<BS7910MMLTable2LimitCheck> Table2Limits;

        public SingleTemperatureSpecimenCalculation[] Calculations
        {
            get            {
                return calculations;
            }
            set
            {
                calculations = value;

            }
        }

        private BS7910MMLToolkitData dataModel { get; set; }

        private SingleTemperatureSpecimenCalculation[] calculations;

        public BS7910MMLSingleTemperature(BS7910MMLToolkitData m_DataModel)
        {
            dataModel = m_DataModel;

            if (dataModel.CalculationType == CalculationMethod.ASTME1921_10)
            {
                Table2Limits = new List<BS7910MMLTable2LimitCheck>();
                // ASTMCheck compares the Weighting of the matching entry with ASTMDelta and
                // reports a shortfall.
                Table2Limits.Add(new BS7910MMLTable2LimitCheck(50.0, -14.0, 84.0, 212.0, 6.0));
                Table2Limits.Add(new BS7910MMLTable2LimitCheck(-15.0, -35.0, 66.0, 83.0, 7.0));
                Table2Limits.Add(new BS7910MMLTable2LimitCheck(-36.0, -50.0, 58.0, 65.0, 8.0));
            }

        }

        public string DataAtSingleTemperature()
        {
           
            if (dataModel.CalculationType != CalculationMethod.ASTME1921_10)
            {
                Bx = 25.0;
            }
            calculations = new SingleTemperatureSpecimenCalculation[dataModel.Specimens.Count];
            // All specimens share one temperature, so modulus and yield are computed once at
            // T0Guess.
            double CorrectedYoungsModulus_0 = CorrectedYoungsModulus(dataModel.Material.T0Guess);
            double CorrectedYield_0 = CorrectedYield(dataModel.Material.T0Guess, dataModel.Material.Yield20);

            double max_toughness = 0.0;
            double K0Min = double.MaxValue;
            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                var specimen = dataModel.Specimens[i];
                // SigmaY is set on the specimen before KJC is called, because KJC reads it from
                // there.
                specimen.SigmaY = CorrectedYield_0;
                calculations[i] = new SingleTemperatureSpecimenCalculation()
                {
                    CorrectedYield = CorrectedYield_0,
                    CorrectedYoungsModulus = CorrectedYoungsModulus_0,
                    KJCLimit = KJC(specimen)
                };
                // Delta1 = 1 keeps the measured toughness. Above the limit, KJC1 is capped at
                // KJCLimit and Delta1 = 0.
                calculations[i].Delta1 = specimen.Toughness <= calculations[i].KJCLimit ? 1 : 0;
                calculations[i].IncludeDelta1 = calculations[i].Delta1 != 1;
                double toughness = calculations[i].KJCLimit;
                calculations[i].KJC1 = calculations[i].Delta1 == 1 ? specimen.Toughness : toughness;
                // Allowed stable crack extension is 5% of Width − CrackDepth, at most 1.0.
                // Exceeding it sets Delta2 to 0.
                double stableLimit = Math.Min(1.0, 0.05 * (specimen.Width - specimen.CrackDepth));
                calculations[i].Delta2 = specimen.StableCrackExtension > stableLimit ? 0 : calculations[i].Delta1;
                calculations[i].IncludeDelta2 = calculations[i].Delta2 != 0;
                double maxToughness = calculations[i].Delta2 * calculations[i].KJC1;
                if (calculations[i].IncludeDelta2)
                {
                    // max_toughness is the largest KJC1 with Delta2 = 1, or 0.0 if there is none.
                    // The second loop depends on it.
                    max_toughness = Math.Max(max_toughness, maxToughness);
                }
            }

            int n = 0;
            int nf = 0; //Number of failures from cleavage fracture
            int delta3n0 = 0;
            double numerator21 = 0.0;
            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                var specimen = dataModel.Specimens[i];
                double stablelimit = Math.Min(1.0, 0.05 * (specimen.Width - specimen.CrackDepth));
                // Over-extended specimens take max_toughness in place of their own value.
                if (specimen.StableCrackExtension > stablelimit)
                {
                    calculations[i].KJC2 = max_toughness;
                }
                else
                {
                    calculations[i].KJC2 = calculations[i].KJC1;
                }
                calculations[i].IncludeDelta3 = true;
                calculations[i].KJC3 = calculations[i].KJC2;
                // Cleavage failures, and non-cleavage specimens above KJC2, stay in the fit with
                // Delta3 = Delta2. A non-cleavage specimen at or below KJC2 is left out.
                if (specimen.CleavageFracture == 1)
                {
                    nf++;
                    calculations[i].Delta3 = calculations[i].Delta2;
                }
                else if (specimen.Toughness <= calculations[i].KJC2)
                {
                    calculations[i].IncludeDelta3 = false;
                    calculations[i].KJC3 = 0.0;
                }
                else
                {
                    calculations[i].Delta3 = calculations[i].Delta2;
                }
                calculations[i].KJC25 = 0.0;
                if (calculations[i].IncludeDelta3)
                {
                    // Size adjustment: thickness 12.5 with Bx 25 gives 20 + (KJC3 − 20)·0.841. The
                    // fourth power above 20 is summed for Stage 1, delta3n0 counts valid failures,
                    // and n counts kept specimens.
                    calculations[i].KJC25 = 20.0 + (calculations[i].KJC3 - 20.0) * Math.Pow((specimen.Thickness / Bx), 0.25);
                    calculations[i].Numerator21 = Math.Pow(calculations[i].KJC25 - 20.0, 4.0);
                    numerator21 += calculations[i].Numerator21;
                    delta3n0 += calculations[i].Delta3;
                    K0Min = Math.Min(K0Min, calculations[i].KJC25);
                    n++;
                }
            }


            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                dataModel.Specimens[i].Calculation = calculations[i];
            }

            // K0 = (Σ(KJC25 − 20)^4 / failures)^0.25 + 20, so three failures each at 100 give 100.
            dataModel.Material.K0Stage1 = (Math.Pow(numerator21 / delta3n0, 0.25)) + 20.0;
            // Median = 20 + (K0 − 20)·(ln 2)^0.25, so K0 = 100 gives about 93.0.
            dataModel.Material.KJcMed = 20.0 + (dataModel.Material.K0Stage1 - 20.0) * Math.Pow(Math.Log(2.0), 0.25);
            // Smallest kept value scaled by (n/ln 2)^0.25: a minimum of 60 with n = 6 gives about
            // 88.6.
            dataModel.Material.K0Min = 20.0 + (K0Min - 20) * Math.Pow((double)n / Math.Log(2.0), 0.25);
            // 52.6315 is 1/0.019, so this inverts median = 30 + 70·exp(0.019·(T − T0)). A median
            // of 93.0 gives T0 ≈ T0Guess + 5.5.
            dataModel.Material.T0Stage1 = dataModel.Material.T0Guess - 52.6315 * Math.Log((dataModel.Material.KJcMed - 30.0) / 70.0);
            try
            {
                // Searches [−1000, 1000] for the K0 that K0Function reproduces. On failure the
                // error is logged and K0Stage2 keeps its previous value.
                dataModel.Material.K0Stage2 = FindRoots.OfFunction(this.K0Function, -1000.0, 1000.0, 0.000001, 1000);
            }
            catch (Exception e)
            {
                log.Error("K0Stage2 root finding failed", e);
            }
            // Inverts K0 = 31 + 77·exp(0.019·(T − T0)), so K0 = 100 gives T0 ≈ T0Guess + 5.8. The
            // result is never reported below Stage 1.
            dataModel.Material.T0Stage2 = dataModel.Material.T0Guess - 52.6315 * Math.Log((dataModel.Material.K0Stage2 - 31.0) / 77.0);
            dataModel.Material.T0Stage2 = Math.Max(dataModel.Material.T0Stage1, dataModel.Material.T0Stage2);



            // K0 is lowered only when the minimum is under 90% of Stage 2. With nf = 4 the divisor
            // is 1.125, so K0Min 80 gives 20 + 60/1.125 ≈ 73.3.
            if (dataModel.Material.K0Min < 0.9 * dataModel.Material.K0Stage2)
            {
                dataModel.Material.K0Stage3 = 20.0 + (dataModel.Material.K0Min - 20.0) / (1.0 + 0.25 / Math.Pow((double)nf, 0.5));
            }
            else
            {
                dataModel.Material.K0Stage3 = dataModel.Material.K0Stage2;
            }
            dataModel.Material.T0Stage3 = dataModel.Material.T0Guess - 52.6315 * Math.Log((dataModel.Material.K0Stage3 - 31.0) / 77.0);
            dataModel.Material.T0Stage3 = Math.Max(dataModel.Material.T0Stage2, dataModel.Material.T0Stage3);
            dataModel.Material.ASTMDelta = (double)delta3n0;
            if (dataModel.CalculationType == CalculationMethod.ASTME1921_10)
            {
                return ASTMCheck();
            }
            else
            {
                return FITNETCheck(dataModel.Material.K0Min);
            }
        }

        /// <summary>
        /// For a trial K0, the censoring level is its median 20 + (K0 − 20)·(ln 2)^0.25. Kept
        /// values are capped there, and only Delta3 = 1 specimens at or below it count. The result
        /// is zero when K0 equals (Σ(KJC4 − 20)^4 / count)^0.25 + 20.
        /// </summary>
        double K0Function( double k0Stage2)
        {
            double numerator = 0.0;
            double denominator = 0.0;
            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                if (calculations[i].IncludeDelta3)
                {
                    calculations[i].Kcens = 20.0 + (k0Stage2 - 20.0) * Math.Pow(Math.Log(2.0), 0.25);
                    if (calculations[i].KJC25 <= calculations[i].Kcens)
                    {
                        calculations[i].IncludeDelta4 = calculations[i].Delta3 == 1;
                    }
                    else
                    {
                        calculations[i].IncludeDelta4 = false;
                    }
                    calculations[i].KJC4 = Math.Min(calculations[i].Kcens, calculations[i].KJC25);
                    calculations[i].NumeratorL8 = Math.Pow(calculations[i].KJC4 - 20.0, 4.0);
                    numerator += calculations[i].NumeratorL8;
                    denominator += calculations[i].IncludeDelta4 ? 1.0 : 0.0;
                }
                else
                {
                    calculations[i].Kcens = 0.0;
                }
                
            }
            return 1.0 - k0Stage2 / (Math.Pow(numerator / denominator, 0.25) + 20.0);
        }

        private string ASTMCheck()
        {
            StringBuilder sb = new StringBuilder();
            // to_ToSat is taken before the uncertainty margin is added, so the range check uses
            // the unadjusted T0.
            double to_ToSat = dataModel.Material.T0Guess - dataModel.Material.T0Stage1;
            if (dataModel.Material.IncludeUncertainty)
            {
                // sp follows KJcMed: 18.0 at 83 or above, 20.1 at 66 or below, and 18.8 otherwise.
                // The margin is then added to T0Stage1 permanently.
                double k = dataModel.Material.KJcMed;
                double sp = 18.8;
                if (k >= 83.0)
                {
                    sp = 18.0;
                }
                if (k <= 66.0)
                {
                    sp = 20.1;
                }
                double uct = Math.Sqrt((Math.Pow(sp, 2.0)) / dataModel.Material.ASTMDelta + Math.Pow(dataModel.Material.Uncertainty, 2.0)) * dataModel.Material.ConfidenceLimit;
                sb.AppendFormat("T0 with uncertainty  = {0:F1}", dataModel.Material.T0Stage1 + uct).AppendLine();
                dataModel.Material.T0Stage1 += uct;
            }
            else
            {
                sb.AppendFormat("T0  = {0:F1}", dataModel.Material.T0Stage1).AppendLine();
            }
            
            if (Math.Abs(to_ToSat) > 50.0)
            {
                sb.AppendLine("The T-To range is outside the specified range of -50<=To<=50. It is recommended to re-assess the test temperature and carry out more tests at this temperature");
            }
            else
            {
                // Only the first entry whose WithinBounds returns non-null is checked.
                foreach (BS7910MMLTable2LimitCheck tableLimit in this.Table2Limits)
                {
                    BS7910MMLTable2LimitCheck use = tableLimit.WithinBounds(to_ToSat, dataModel.Material.KJcMed);
                    if (use != null)
                    {
                        if (use.Weighting > dataModel.Material.ASTMDelta)
                        {
                            sb.AppendFormat("You require {0} valid tests, but only have {1}", use.Weighting, dataModel.Material.ASTMDelta);
                            sb.AppendLine();
                        }
                        break;
                    }
                }
            }
            return sb.ToString();
        }

        private string FITNETCheck(double lK0Min)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("T0 Stage 1 = {0:F1}", dataModel.Material.T0Stage1).AppendLine();
            sb.AppendFormat("T0 Stage 2 = {0:F1}", dataModel.Material.T0Stage2).AppendLine();
            sb.AppendFormat("T0 Stage 3 = {0:F1}", dataModel.Material.T0Stage3).AppendLine();
            sb.AppendLine("Use Stage 3 value if number of specimens is < 10");
            return sb.ToString();
        }

        public static double CorrectedYoungsModulus(double T)
        { //MPa
            return (206.09 - 0.0543 * T - 0.0000002 * Math.Pow(T, 3) + 0.00002 * Math.Pow(T, 2)) * 1000.0;
        }

        public static double CorrectedYield(double T, double yield)
        { //MPa
            return yield + Math.Pow(10.0, 5.0) / (491.0 + 1.8 * T) - 189.0;
        }


        public double KJC(BS7910MMLSpecimen specimen)
        {
            BS7910MMLMaterialProperties matl = dataModel.Material;
            double softd4 = specimen.SigmaY;
            // Unlike the multi-temperature version, the modulus here is taken at T0Guess rather
            // than at the specimen's own temperature.
            return Math.Sqrt(BS7910MMLSingleTemperature.CorrectedYoungsModulus(matl.T0Guess) * (specimen.Width - specimen.CrackDepth) * softd4 / (30.0 * (1.0 - Math.Pow(matl.PoissonRatio, 2.0)))) / Math.Sqrt(1000.0);
        }
        

    }
}
