/*
 * Gives a crack growth rate per cycle from a stress intensity range by two laws. The first is a
 * piecewise power law read from the ParisLaw points, which the constructor copies and sorts by
 * DeltaK. The second multiplies a material-dependent coefficient, an R-ratio factor and
 * caller-supplied factors by a fixed power of the range. Both read the constants object passed at
 * construction.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.Solvers;
using VELVETRO.CYVAVIO.DataModel.Stresses.Fatigue;
using VELVETRO.CYVAVIO.Licensing;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.Calculations.Stresses
{
    public class ParisGrowth
    {
        private double _offset;
        public List<ParisConstantPoint> ParisLaw { get; set; }

        private ParisLawConstants CrackGrowth { get; }

        public ParisGrowth(ParisLawConstants _crackGrowth)
        {
            ParisLaw = new List<ParisConstantPoint>();
            _offset = 0;
            if (LicenseHelper.Instance.HasFeature(LicenseFeatures.VELVETRO_Specific))
            {
                // The offset is non-zero only with that licence feature. ParisCrackGrowth adds it
                // to dk inside the power, but not when choosing the segment.
                _offset = _crackGrowth.APIB * _crackGrowth.APIR * Math.Sqrt(1000);
            }
            ParisLaw.AddRange(_crackGrowth.ParisLawData);
            CrackGrowth = _crackGrowth;
            ParisLaw.Sort((a, b) => a.DeltaK.CompareTo(b.DeltaK));
        }

        /// <summary>
        /// Scans the sorted points from the top and uses the highest segment whose DeltaK is at or
        /// below dk. With points at 2 and 10, dk 12 and dk 10 use the 10 segment, dk 5 uses the 2
        /// segment, and dk 1 or an empty list returns 0.
        /// </summary>
        public double ParisCrackGrowth(double dk)
        {
            for (var i = ParisLaw.Count; i > 0; i--)
            {
                if (dk >= ParisLaw[i - 1].DeltaK)
                {
                    return ParisLaw[i - 1].A * Math.Pow(dk + _offset, ParisLaw[i - 1].m);
                }
            }
            return 0.0;
        }

        public double ASMEPV_32904CrackGrowth(double dk, double R, double SEnv, double ST)
        {
            var result = ASMEPV_32904C(dk) * SEnv * ASMEPV_32904SR(R) * ST * CrackGrowth.FMatl;
            var n = 2.25;
            return result * Math.Pow(dk / Math.Pow(1000, 0.5), n);
        }

        private double ASMEPV_32904C(double dk)
        {
            // Below Kthreshold the coefficient is 0, which makes the whole growth rate 0.
            if (dk < CrackGrowth.Kthreshold)
                return 0.0;

            switch (CrackGrowth.ASMEMaterial)
            {
                case ASMEFatigueMaterial.CarbonAndLowAlloySteels:
                case ASMEFatigueMaterial.Austenitic:
                    return 9.1e-6;

                case ASMEFatigueMaterial.Ferritic:
                case ASMEFatigueMaterial.Nickel:
                    return 1.39e-5;

                default:
                    throw new SolverValidationException("Invalid Material for crack growth");
            }
        }

        /// <summary>
        /// Outside the branches the factor stays 1. For example, R 0.8 for a ferritic material
        /// gives 1 + 1.5 × 0.1 = 1.15, and carbon steel with a negative R gives 1.
        /// </summary>
        private double ASMEPV_32904SR(double R)
        {
            if (R > 1)
                throw new SolverValidationException("R must be < 1");

            double result = 1;
            switch (CrackGrowth.ASMEMaterial)
            {
                case ASMEFatigueMaterial.CarbonAndLowAlloySteels:
                case ASMEFatigueMaterial.Austenitic:
                    if (R >= 0)
                        result = 1 + Math.Exp(8.02 * (R - 0.748));

                    break;

                case ASMEFatigueMaterial.Ferritic:
                case ASMEFatigueMaterial.Nickel:
                    if (R > 0.7)
                        result = 1 + 1.5 * (R - 0.7);

                    break;

                default:
                    throw new SolverValidationException("Invalid Material for crack growth");
            }
            return result;
        }
    }
}
