/*
 * Builds an idealised 101-point stress–strain curve into the Stress and Strain arrays, with strain
 * in percent and stress running from zero to twice the yield value. Calculate picks one of two
 * curve methods through a private delegate according to CalculationAlgorithm and runs it on the
 * data passed to Calculate. The data given to the constructor is read only by CSA_Z633, for its
 * unit scheme.
 */
using System;
using System.Text;
using VELVETRO.CYVAVIO.DataModel;

namespace VELVETRO.CYVAVIO.Calculations.Toolkit
{
    public class IdealisedStressStrain
    {
        private UnitConverter uc;
        private DataModel.Toolkit.IdealisedStressStrainData _tkdata;
        private DataModel.Toolkit.IdealisedStressStrainData _tk;

		public double[] Stress { get; set; }
        public double[] Strain { get; set; }

        public double Ar { get; set; }
        public double n { get; set; }

        public IdealisedStressStrain(DataModel.Toolkit.IdealisedStressStrainData tkData)
        {
            uc = new UnitConverter();
            _tkdata = tkData;
        }

        /// <summary>
        /// If CalculationAlgorithm matches neither case, q stays null and the Invoke call throws a
        /// NullReferenceException.
        /// </summary>
        public void Calculate(DataModel.Toolkit.IdealisedStressStrainData _tkdata)
        {
            QCalculation q = null;
            _tk = _tkdata;
            switch (_tk.CalculationAlgorithm)
            {
                case Types.IdealisedStressStrainMethod.BS7910_7135: q = new QCalculation(BSI7910_7135); break;
                
                case Types.IdealisedStressStrainMethod.CSA_Z633: q = new QCalculation(CSA_Z633); break;
                
            }

            q.Invoke(_tk);
        }

        /// <summary>
        /// Ramberg–Osgood form: Ar makes the curve pass through the yield point, since at stress σY
        /// the strain is (1 + Ar) σY / E = εY, and n makes it pass through the UTS point as well.
        /// Input strains are percent and are divided by 100; output strains are multiplied back by
        /// 100.
        /// </summary>
        private void BSI7910_7135(DataModel.Toolkit.IdealisedStressStrainData _tk)
        {
            double sigmaY = _tk.YieldStress;
            double epsilonY = _tk.YieldStrain / 100;
            double sigmaS = _tk.UTSStress;
            double epsilonS = _tk.UTSStrain / 100;
            double E = _tk.YoungsModulus;

            Ar = (E * epsilonY / sigmaY) - 1;

            n = Math.Log10((E * epsilonS / sigmaS) - 1) - Math.Log10((E * epsilonY / sigmaY) - 1);
            n = n / Math.Log10(sigmaS / sigmaY);
            n = n + 1;

            Stress = new double[101];
            Strain = new double[101];
            double stressIncrement = sigmaY * 2 / 100;
            for(int i = 0; i < 101; i++)
            {
                Stress[i] = i * stressIncrement;
                Strain[i] = 100 * ((Stress[i] / _tk.YoungsModulus) + (Ar * (_tk.YieldStress / _tk.YoungsModulus) * Math.Pow(Stress[i] / _tk.YieldStress, n)));
            }
        }

        /// <summary>
        /// K scales SMYS with temperature: 1 up to 120 °C, 1.14 - T/850 up to 230 °C (about 0.905
        /// at 200 °C), and 0 above. Alpha is chosen so that total strain is 0.5 % at stress K ×
        /// SMYS; when K is 0, every Strain entry stays 0.
        /// </summary>
        private void CSA_Z633(DataModel.Toolkit.IdealisedStressStrainData _tk)
        {
            double smys = _tk.SMYS;
            double E = _tk.YoungsModulus;
            double n = _tk.StrainHardeningParameter;
            double temperature = _tk.Temperature;
            
            if (_tkdata.UnitScheme == Types.UnitSystem.US) //only temperature is in F
            {
                temperature = uc.Convert(_tk.Temperature, "F -> C");
            }

            double K = 1;
            if(temperature <= 120)
            {
                K = 1;
            }
            else if(temperature <=230)
            {
                K = 1.14 - (temperature / 850);
            }
            else
            {
                K = 0;
            }
            double alpha = .005 - (smys * K / E);

            Stress = new double[101];
            Strain = new double[101];
            double stressIncrement = smys * 2 / 100;
            for (int i = 0; i < 101; i++)
            {
                Stress[i] = i * stressIncrement;
                if(K > 0)
                {
                    Strain[i] = 100 * ((Stress[i] / _tk.YoungsModulus) + (alpha * Math.Pow(Stress[i] / (smys * K), n)));
                }
            }
        }

        private delegate void QCalculation(DataModel.Toolkit.IdealisedStressStrainData _tk);
    }
}
