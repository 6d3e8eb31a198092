/*
 * Estimates the reference temperature T0 from fracture-toughness specimens tested at several
 * temperatures, and writes every result back into the shared data model. DataAtRangeOfTemperatures
 * corrects each specimen's yield and modulus for its temperature. It flags each specimen as a
 * valid failure or a censored value, size-adjusts it, and finds T0 by root finding on T0Function.
 * Under ASTME1921_10, ASTMCheck adds an uncertainty margin and a validity message. For other
 * methods, an iterative Stage 2 search on T0Stage2Function and a Stage 3 bound follow, and
 * FITNETCheck formats them. The calculations array is shared state that the root functions read
 * and overwrite.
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
    public class BS7910MMLMultipleTemperatures
    {
        private static readonly ILog log = LogManager.GetLogger("BS7910MMLMultipleTemperatures");
        /// <summary>
        /// Reference thickness for the size adjustment of toughness values. It is 25.4 for
        /// ASTME1921_10, and DataAtRangeOfTemperatures replaces it with 25.0 for other methods.
        /// </summary>
        private double Bx = 25.4;
        /// <summary>
        /// Coefficient in the 11 + L2·exp(0.019·(T − T0)) term of both root functions: 76.7 for
        /// ASTME1921_10 and 77.0 otherwise.
        /// </summary>
        private double L2 = 76.7;
        private readonly List<BS7910MMLTable2LimitCheck> Table4Limits;

        private BS7910MMLToolkitData dataModel { get; set; }
        
        private SingleTemperatureSpecimenCalculation[] calculations;
        
        public SingleTemperatureSpecimenCalculation[] Calculations
        {
            get
            {
                return calculations;
            }
            set
            {
                calculations = value;

            }
        }

        public BS7910MMLMultipleTemperatures(BS7910MMLToolkitData m_DataModel)
        {
            dataModel = m_DataModel;
            if (dataModel.CalculationType == CalculationMethod.ASTME1921_10)
            {
                Table4Limits = new List<BS7910MMLTable2LimitCheck>{
                    new BS7910MMLTable2LimitCheck(50.0, -14.0, 84.0, 212.0, 1.0/6.0),
                    new BS7910MMLTable2LimitCheck(-15.0, -35.0, 66.0, 83.0, 1.0/7.0),
                    new BS7910MMLTable2LimitCheck(-36.0, -50.0, 58.0, 65.0, 1.0/8.0)
                };
            }            
        }

        public string DataAtRangeOfTemperatures(ref string _debug)
        {
            calculations = new SingleTemperatureSpecimenCalculation[dataModel.Specimens.Count];
            // Bx and L2 are instance fields, so this switch persists for later calls on the same
            // instance.
            if (dataModel.CalculationType != CalculationMethod.ASTME1921_10)
            {
                Bx = 25.0;
                L2 = 77.0;
            }
            double max_toughness = 0.0;
            double K0Min = double.MaxValue;
            int delta3 = 0;
            dataModel.Material.T0Stage1 = dataModel.Material.T0Stage2 = dataModel.Material.T0Stage3 = 0.0;
            for (int j = 0; j < dataModel.Specimens.Count; j++ )
            {
                double CorrectedYoungsModulus_j = CorrectedYoungsModulus(dataModel.Specimens[j].Temperature);
                double CorrectedYield_j = CorrectedYield(dataModel.Specimens[j].Temperature, dataModel.Material.Yield20);
                var specimen = dataModel.Specimens[j];
                // SigmaY must be written onto the specimen before KJC is called, because KJC reads
                // specimen.SigmaY rather than the local value.
                specimen.SigmaY = CorrectedYield_j;
                calculations[j] = new SingleTemperatureSpecimenCalculation()
                {
                    CorrectedYield = CorrectedYield_j,
                    CorrectedYoungsModulus = CorrectedYoungsModulus_j,
                    KJCLimit = KJC(specimen)
                };
                // Delta1 is 1 when the measured toughness does not exceed the limit, and KJC1 then
                // keeps the measured value. Otherwise KJC1 is capped: a toughness of 250 against a
                // limit of 217 gives KJC1 = 217 and Delta1 = 0.
                calculations[j].Delta1 = specimen.Toughness <= calculations[j].KJCLimit ? 1 : 0;
                calculations[j].IncludeDelta1 = calculations[j].Delta1 != 1;
                double toughness = calculations[j].KJCLimit;
                calculations[j].KJC1 = calculations[j].Delta1 == 1 ? specimen.Toughness : toughness;
                // Allowed stable crack extension is 5% of the ligament, capped at 1.0. A ligament
                // of 12.5 gives 0.625, and one of 25 gives 1.25, which is capped to 1.0. Exceeding
                // it forces Delta2 to 0.
                double stableLimit = Math.Min(1.0, 0.05 * (specimen.Width - specimen.CrackDepth));
                calculations[j].Delta2 = specimen.StableCrackExtension > stableLimit ? 0 : calculations[j].Delta1;
                calculations[j].IncludeDelta2 = calculations[j].Delta2 != 0;
                double maxToughness = calculations[j].Delta2 * calculations[j].KJC1;
                // max_toughness ends as the largest KJC1 among specimens with Delta2 = 1, or 0.0
                // if there are none. The second loop needs this value, so the two passes cannot be
                // merged.
                if (calculations[j].IncludeDelta2)
                {
                    max_toughness = Math.Max(max_toughness, maxToughness);
                }
            }

            int n = 0;
            int nf = 0; //Number of failures from cleavage fracture
            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                var specimen = dataModel.Specimens[i];
                double stablelimit = Math.Min(1.0, 0.05 * (specimen.Width - specimen.CrackDepth));
                // Specimens beyond the stable extension limit take the largest valid toughness
                // from the first pass in place of their own.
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
                // Delta3 = Delta2. A non-cleavage specimen at or below KJC2 is dropped, and its
                // Delta3 keeps the default 0.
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
                    // Size adjustment to thickness Bx. For thickness 12.5 and Bx 25, 0.5^0.25 ≈
                    // 0.841, so KJC3 = 120 becomes 20 + 100·0.841 ≈ 104.1. K0Min and n below track
                    // the smallest adjusted value and the count of kept specimens.
                    calculations[i].KJC25 = 20.0 + (calculations[i].KJC3 - 20.0) * Math.Pow((specimen.Thickness / Bx), 0.25);
                    calculations[i].KJCCen = 30.0 + 70.0 * Math.Exp(0.019 * (dataModel.Specimens[i].Temperature - dataModel.Material.T0Stage1));
                    delta3 += calculations[i].Delta3;
                    K0Min = Math.Min(K0Min, calculations[i].KJC25);
                    n++;
                }
            }
            // For each kept specimen, inverts the exp(0.019·ΔT) curve for its value scaled by
            // (n/ln 2)^0.25 to give a candidate temperature. The largest candidate drives the
            // Stage 3 bound.
            double max = double.MinValue;
            for (int l = 0; l < dataModel.Specimens.Count; l++)
            {
                if (calculations[l].IncludeDelta3)
                {
                    double newmax = dataModel.Specimens[l].Temperature - Math.Log((((calculations[l].KJC25 - 20.0) * Math.Pow((double)n / Math.Log(2.0), 0.25) - 11.0) / 77.0)) / 0.019;
                    max = Math.Max(max, newmax);
                }
            }

            // Attaching the calculation objects now means the values the root functions later
            // write into them are visible through each specimen.
            for (int m = 0; m < dataModel.Specimens.Count; m++)
            {
                dataModel.Specimens[m].Calculation = calculations[m];
            }

            try
            {
                // Solves for the T0 at which T0Function crosses zero, searching from -1000 to
                // 1000. If no root is found, the error is logged and T0Stage1 is set to NaN.
                dataModel.Material.T0Stage1 = FindRoots.OfFunction(this.T0Function, -1000.0, 1000.0, 0.0000001, 10000);
            }
            catch (Exception e)
            {
                log.Error("T0Stage1 root finding failed",e);
                dataModel.Material.T0Stage1 = double.NaN;
            }
            dataModel.Material.ASTMDelta = (double)delta3;
            if (dataModel.CalculationType == CalculationMethod.ASTME1921_10)
            {
                return ASTMCheck();
            }
            else
            {

                dataModel.Material.T0Stage2 = dataModel.Material.T0Stage1;
                double oldT0 = dataModel.Material.T0Stage2;
                // Stage 2 repeats the root search up to 20 times, each pass censoring against the
                // previous T0Stage2, and stops once a pass does not raise the value.
                for (int iter = 0; iter < 20; iter++)
                {
                    try
                    {
                        // The bracket is symmetric about zero with half-width |T0Stage2|.
                        // T0Stage2Function reads Material.T0Stage2, which is overwritten only
                        // after the search returns, so each search censors at the previous
                        // iterate.
                        dataModel.Material.T0Stage2 = FindRoots.OfFunction(this.T0Stage2Function, -1.0 * Math.Abs(dataModel.Material.T0Stage2), 1.0 * Math.Abs(dataModel.Material.T0Stage2), 0.0000001, 100);
                    }
                    catch (Exception e)
                    {
                        // After a failed search T0Stage2 is unchanged and equals oldT0, so the
                        // check below ends the loop.
                        log.Error("T0Stage2 root finding failed", e);
                    }
                    if (dataModel.Material.T0Stage2 <= oldT0)
                    {
                        dataModel.Material.T0Stage2 = oldT0;
                        break;
                    }
                    else
                    {
                        oldT0 = dataModel.Material.T0Stage2;
                    }
                }
                dataModel.Material.T0Stage2 = Math.Max(dataModel.Material.T0Stage2, dataModel.Material.T0Stage1);
                // Scales the smallest kept value by (n/ln 2)^0.25. With n = 6 the factor is about
                // 1.715, so a minimum of 60 gives about 88.6.
                dataModel.Material.K0Min = 20.0 + (K0Min - 20.0) * Math.Pow((double)n / Math.Log(2.0), 0.25);
                // Stage 3 rises above Stage 2 only when the largest candidate temperature exceeds
                // it by more than 8. It is then that candidate plus 14/√n, for example plus 4.67
                // when n = 9.
                if (max - 8.0 > dataModel.Material.T0Stage2)
                {
                    dataModel.Material.T0Stage3 = max + 14.0 / Math.Sqrt((double)n);
                }
                else
                {
                    dataModel.Material.T0Stage3 = dataModel.Material.T0Stage2;
                }
                dataModel.Material.T0Stage3 = Math.Max(dataModel.Material.T0Stage2, dataModel.Material.T0Stage3);
                return FITNETCheck();
            }
            
        }


        /// <summary>
        /// Stage 1 objective over kept specimens, with e = exp(0.019·(T − t0)). The numerator sums
        /// Delta3·e/(11 + L2·e), the denominator sums (KJC25 − 20)^4·e/(11 + L2·e)^5, and the
        /// result is zero where the two sums are equal.
        /// </summary>
        double T0Function(double t0Stage)
        {
            double numerator = 0.0;
            double denominator = 0.0;
            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                if (calculations[i].IncludeDelta3)
                {
                    double expT = Math.Exp(0.019 * (dataModel.Specimens[i].Temperature - t0Stage));
                    calculations[i].KJC4 = calculations[i].KJC25;
                    calculations[i].NumeratorL8 = Math.Pow(calculations[i].KJC4 - 20.0, 4.0);
                    numerator += (calculations[i].Delta3 * expT) / (11.0 + this.L2 * expT);
                    denominator += (calculations[i].NumeratorL8 * expT) / Math.Pow(11.0 + this.L2 * expT, 5.0);
                }
                else
                {
                    calculations[i].Kcens = 0.0;
                }

            }
            return 1.0 - numerator / denominator;
        }

        /// <summary>
        /// Same form as T0Function, but each kept value is capped at 30 + 70·exp(0.019·(T −
        /// T0Stage2)). A specimen above the cap contributes Delta4 = 0 to the numerator.
        /// </summary>
        double T0Stage2Function(double t0Stage)
        {
            double numerator = 0.0;
            double denominator = 0.0;
            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                if (calculations[i].IncludeDelta3)
                {
                    double expT = Math.Exp(0.019 * (dataModel.Specimens[i].Temperature - t0Stage));
                    double j0Cen = 30.0 + 70.0 * Math.Exp(0.019 * (dataModel.Specimens[i].Temperature - dataModel.Material.T0Stage2));
                    calculations[i].Delta4 = calculations[i].KJC25 <= j0Cen ? calculations[i].Delta3 : 0;
                    calculations[i].KJC4 = Math.Min(j0Cen, calculations[i].KJC25);
                    double L8 = calculations[i].KJC4;
                    numerator += (calculations[i].Delta4 * expT) / (11.0 + L2 * expT);
                    denominator += Math.Pow(L8 - 20.0, 4.0) * expT / Math.Pow(11.0 + L2 * expT, 5.0);
                }
                else
                {
                    calculations[i].Kcens = 0.0;
                }

            }
            return 1.0 - numerator / denominator;
        }

        /// <summary>
        /// When uncertainty is enabled, Material.T0Stage1 is first raised by the margin, and the
        /// validity bands below are measured from that raised value.
        /// </summary>
        private string ASTMCheck()
        {
            StringBuilder sb = new StringBuilder();
            if (dataModel.Material.IncludeUncertainty)
            {
                double k = 0.0;
                for (int i = 0; i < dataModel.Specimens.Count; i++)
                {
                    // k is the predicted median toughness at T0Stage1, summed over every specimen
                    // and divided by the valid-failure count ASTMDelta.
                    k += 30.0 + 70.0 * Math.Exp(0.019 * (dataModel.Specimens[i].Temperature - dataModel.Material.T0Stage1));
                }
                k /= dataModel.Material.ASTMDelta;
                double sp = 18.8;
                if (k >= 83.0)
                {
                    sp = 18.0;
                }
                if (k <= 66.0)
                {
                    sp = 20.1;
                }
                // sp is 18.0 for k ≥ 83, 20.1 for k ≤ 66 and 18.8 between. The margin is
                // √(sp²/ASTMDelta + Uncertainty²)·ConfidenceLimit: with sp 18.8, nine failures and
                // no extra uncertainty, √(353.44/9) ≈ 6.27 before the factor.
                double uct = Math.Sqrt((Math.Pow(sp, 2.0)) / dataModel.Material.ASTMDelta + Math.Pow(dataModel.Material.Uncertainty, 2.0)) * dataModel.Material.ConfidenceLimit;
                sb.AppendFormat("T0 with uncertainty  = {0:F1}", dataModel.Material.T0Stage1 + uct).AppendLine();
                dataModel.Material.T0Stage1 += uct;
            }
            else
            {
                sb.AppendFormat("T0  = {0:F1}", dataModel.Material.T0Stage1).AppendLine();
            }

            double[] b = new double[] { 1.0 / 6.0, 1.0 / 7.0, 1.0 / 8.0 };
            double[] a = new[] { 0.0, 0.0, 0.0 };
            for (int i = 0; i < dataModel.Specimens.Count; i++)
            {
                // Delta3 is weighted by the T − T0 band: 1/6 from −14 to 50, 1/7 from −35 to below
                // −14, and 1/8 from −50 to below −35. Outside these bands it counts nothing.
                double ftosat = dataModel.Specimens[i].Temperature - dataModel.Material.T0Stage1;
                if (ftosat <= 50 && ftosat >= -14)
                {
                    a[0] += calculations[i].Delta3;
                }
                else if (ftosat >= -35 && ftosat < -14)
                {
                    a[1] += calculations[i].Delta3;
                }
                else if (ftosat >= -50 && ftosat < -35)
                {
                    a[2] += calculations[i].Delta3;
                }
            }
            double bmat = 0.0;
            for (int j = 0; j < a.Length; j++)
            {
                bmat += b[j] * a[j];
            }
            // Valid once the weighted sum reaches 1, for example six failures in the top band, or
            // three there plus four in the middle band (0.5 + 0.571).
            if (bmat >= 1.0)
            {
                sb.AppendFormat("Results are valid to ASTM E1921-16");
            }
            else
            {
                sb.AppendFormat("Warning: The requirement for number of valid data does not fulfill to ASTM E1921-16 and additional tests are recommended, within 50>=To>=-50 range. See section 10.3.1 of ASTM E1921-16");
            }

            return sb.ToString();
        }

        private string FITNETCheck()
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
            // Modulus in MPa: T = 0 gives 206090, and T = 20 gives about 205010.
            return (206.09 - 0.0543 * T - 0.0000002 * Math.Pow(T, 3) + 0.00002 * Math.Pow(T, 2)) * 1000.0;
        }

        public static double CorrectedYield(double T, double yield)
        { //MPa
            // Adds 10^5/(491 + 1.8·T) − 189 to the given yield: about 0.75 at T = 20 and about
            // 60.4 at T = −50.
            return yield + Math.Pow(10.0, 5.0) / (491.0 + 1.8 * T) - 189.0;
        }

        public double KJC(BS7910MMLSpecimen specimen)
        {
            BS7910MMLMaterialProperties matl = dataModel.Material;
            // Dividing by √1000 rescales the mm-based product. A modulus of 206090, ligament 12.5,
            // SigmaY 500 and Poisson ratio 0.3 give about 217.
            return Math.Sqrt(CorrectedYoungsModulus(specimen.Temperature) * (specimen.Width - specimen.CrackDepth) * specimen.SigmaY / (30.0 * (1.0 - Math.Pow(matl.PoissonRatio, 2.0)))) / Math.Sqrt(1000.0);
        }
    }
}
