/*
 * Checks the diagram curves built from an assessment case against closed-form values, how points
 * are placed against a curve, and stress intensity table lookup. Most tests share the material
 * from Case and go through Calculated, so each curve is calculated without errors before YFromX,
 * CheckPoint or FADData is read.
 */
using System;
using System.Collections.Generic;
using VELVETRO.CYVAVIO.Calculations.FADs;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.FAD;
using VELVETRO.CYVAVIO.DataModel.Material;
using VELVETRO.CYVAVIO.FactoryBuilder.FAD;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.TabularData;
using VELVETRO.CYVAVIO.Types;
using Xunit;

namespace CYVAVIO.Tests
{
    public class FadTests
    {
        /// <summary>
        /// Yield 300 and UTS 500 give a ratio of 0.6, and modulus over yield is 666.7; the Option 1
        /// traces below use both.
        /// </summary>
        private static AssessmentCase Case(FADType type, bool continuous)
        {
            var acase = new AssessmentCase { FADType = type };
            acase.BaseMaterial = new MaterialProperties { YieldStrength = 300, UTS = 500, YoungsModulus = 200000, ContinuousYielding = continuous };
            acase.FADSettingsBase.LrPoints = 100;
            return acase;
        }

        /// <summary>
        /// Fails at the calculation when it reports errors, before any curve value is compared.
        /// </summary>
        private static BaseFAD Calculated(AssessmentCase acase)
        {
            BaseFAD fad = FADFactory.Create(acase);
            fad.Calculate();
            Assert.False(fad.Results.HasErrors);
            return fad;
        }

        [Fact]
        public void Option1CurveFollowsItsEquationAndCutOff()
        {
            BaseFAD fad = Calculated(Case(FADType.FITNet_Option_1, true));

            // Lrmax = (300 + 500) / 600; mu = min(0.001 * 200000 / 300, 0.6) = 0.6.
            Assert.Equal(4.0 / 3, fad.FADData.LrMax, 9);
            // Below Lr 1 the curve is (1 + 0.5 Lr²)^-0.5 × (0.3 + 0.7 e^(-mu Lr^6)); at Lr 0.5 the
            // base is 1 + 0.5 × 0.25 = 1.125.
            Assert.Equal(Math.Pow(1.125, -0.5) * (0.3 + 0.7 * Math.Exp(-0.6 * Math.Pow(0.5, 6))), fad.YFromX(0.5), 3);
            double f1 = Math.Pow(1.5, -0.5) * (0.3 + 0.7 * Math.Exp(-0.6));
            // Between Lr 1 and the cut-off, the value at Lr 1 is scaled by Lr^((N-1)/(2N)); N =
            // 0.3 × 0.4 = 0.12, so the exponent is -0.88 / 0.24 ≈ -3.67.
            double n = 0.3 * (1 - 300.0 / 500);
            Assert.Equal(f1 * Math.Pow(1.2, (n - 1) / (2 * n)), fad.YFromX(1.2), 3);
            Assert.Equal(0, fad.YFromX(1.4));
        }

        [Fact]
        public void Option1WithYieldDiscontinuityDropsAtLrOne()
        {
            BaseFAD fad = Calculated(Case(FADType.FITNet_Option_1, false));

            // lambda = 1 + 200000 × 0.02625 / 300 = 18.5, so Kr at Lr 1 is (18.5 + 1/37)^-0.5 ≈
            // 0.232. At Lr 0.99 it is ≈ 0.819, with no exponential factor, so the curve drops
            // sharply at Lr 1.
            double lambda = 1 + 200000 * 0.0375 * (1 - 0.3) / 300;
            Assert.Equal(Math.Pow(lambda + 1 / (2 * lambda), -0.5), fad.YFromX(1), 4);
            Assert.Equal(Math.Pow(1 + 0.5 * 0.99 * 0.99, -0.5), fad.YFromX(0.99), 3);
        }

        [Fact]
        public void CheckPointPlacesPointsAgainstCurveAndCutOff()
        {
            BaseFAD fad = Calculated(Case(FADType.R6_Option_1, true));

            // (0.5, 0.5) lies under the curve and (0.5, 0.95) over it. (0, 1) is the curve's own
            // start point. At Lr 1.4, past the cut-off, even Kr 0.01 counts as above.
            Assert.Equal(FADResult.BelowLine, fad.CheckPoint(0.5, 0.5));
            Assert.Equal(FADResult.AboveLine, fad.CheckPoint(0.5, 0.95));
            Assert.Equal(FADResult.OnLine, fad.CheckPoint(0, 1));
            Assert.Equal(FADResult.AboveLine, fad.CheckPoint(1.4, 0.01));
        }

        [Fact]
        public void Option2AGivesTheBs7910Level2ACurve()
        {
            var fad = new FAD7910Option2A(new FADProperties { LrPoints = 200 }, new MaterialProperties { YieldStrength = 400, UTS = 500, YoungsModulus = 207000 });
            fad.Calculate();

            // About 0.86 × 0.6654 ≈ 0.572.
            Assert.Equal(0.86 * (0.3 + 0.7 * Math.Exp(-0.65)), fad.YFromX(1), 4);
            // One point more than the 200 that LrPoints sets.
            Assert.Equal(201, fad.FADData.FADPoints.Count);
        }

        [Fact]
        public void StressStrainCurveGivesOption2AtLrOne()
        {
            // Ramberg-Osgood strain at yield is eps_y (1 + 0.5), so Kr(1) = (1.5 + 1 / 3)^-1/2.
            var acase = Case(FADType.Ramberg_Osgood, true);
            acase.FADSettingsBase.RambergOsgoodSettings = new RambergOsgoodProperties { Constant = 0.5, HardeningExponent = 10, NumberOfPoints = 400 };
            BaseFAD fad = Calculated(acase);

            Assert.IsType<FADRambergOsgood>(fad);
            // (1.8333)^-0.5 ≈ 0.739; at Lr 0 the curve starts at exactly 1.
            Assert.Equal(Math.Pow(1.5 + 1.0 / 3, -0.5), fad.YFromX(1), 3);
            Assert.Equal(1, fad.YFromX(0));
        }

        [Fact]
        public void UserDefinedCurveInterpolatesItsPointsUpToTheLast()
        {
            var acase = Case(FADType.User_Defined, true);
            acase.FADSettingsBase.UserDefinedFADPoints = new List<FADPoint> { new FADPoint(1, 0.5), new FADPoint(0, 1), new FADPoint(1.1, 0) };
            BaseFAD fad = Calculated(acase);

            // The cut-off is the Lr of (1.1, 0), even though the points are listed out of order.
            // Lr 0.5 is halfway between (0, 1) and (1, 0.5), which gives 0.75.
            Assert.Equal(1.1, fad.FADData.LrMax);
            Assert.Equal(0.75, fad.YFromX(0.5), 9);
        }

        [Fact]
        public void TableLookupInterpolatesEveryKeyAndGivesNullOutside()
        {
            var table = new SIFTableBS7910_M10();
            // a/c 0.75 lies halfway between 0.5 and 1; at a/B 0 the table comment gives 0.7795.
            var values = table.InterpolateData(new Dictionary<string, double> { { "a/c", 0.75 }, { "B/Ri", 0.15 }, { "a/B", 0 } });
            Assert.Equal(0.7795, values["Mm(Deepest)"], 9);
            Assert.Equal(0.75, values["a/c"]);

            // a/B 0.9 lies outside the table, so the lookup gives null instead of a value. The M5
            // table also gives null for its set of keys.
            Assert.Null(table.InterpolateData(new Dictionary<string, double> { { "a/c", 0.75 }, { "B/Ri", 0.15 }, { "a/B", 0.9 } }));
            Assert.Null(new SIFTableBS7910_M5().InterpolateData(new Dictionary<string, double> { { "B/Ri", 0.1 }, { "a/c", 0.2 }, { "a/B", 0.2 } }));
        }
    }
}
