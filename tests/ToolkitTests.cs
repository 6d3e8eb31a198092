using System;
using VELVETRO.CYVAVIO.Calculations.Toolkit;
using VELVETRO.CYVAVIO.DataModel.Toolkit;
using VELVETRO.CYVAVIO.Toolkit;
using VELVETRO.CYVAVIO.Types;
using Xunit;

namespace CYVAVIO.Tests
{
    public class ToolkitTests
    {
        [Fact]
        public void CtodToKmatUsesYieldRatioFactor()
        {
            var data = new CTODToolkitData { YieldStrength = 400, UltimateTensileStrength = 800, YoungsModulus = 200000, PoissonsRatio = 0.3, DeltaMat = 0.2, UseUserdefinedM = true, UserDefinedM = 2 };
            CTODToKMat.Calculate(data);

            double m = 1.517 * Math.Pow(0.5, -0.3188);
            Assert.Equal(m, data.m, 9);
            Assert.Equal(Math.Sqrt(m * 400 * 0.2 * 200000 / 0.91), data.KMat, 6);
            Assert.Equal(Math.Sqrt(2 * 400 * 0.2 * 200000 / 0.91), data.KMatUserDefinedm, 6);

            // Yield close to UTS falls back to m = 1.5; a user m above 2.2 is refused.
            data.YieldStrength = 790;
            CTODToKMat.Calculate(data);
            Assert.Equal(1.5, data.m);
            data.UserDefinedM = 2.5;
            Assert.NotNull(CTODToKMat.CheckParameter("UserDefinedm", data));
        }

        [Fact]
        public void Table3ModulusTakesTableValueOrFitAndRefusesExtrapolation()
        {
            var calc = new BS7910Table3YoungsModulus();
            var data = new BS7910Table3ToolkitData { Temperature = 100, UnitScheme = UnitSystem.SI };
            calc.Calculate(data);
            Assert.Equal(201000, data.YoungsModulus);

            data.isAustenitic = true;
            data.Temperature = 125;
            calc.Calculate(data);
            Assert.InRange(data.YoungsModulus, 187000, 190000);

            data.Temperature = 700;
            Assert.Throws<ArgumentOutOfRangeException>(() => calc.Calculate(data));
        }

        [Fact]
        public void IdealisedCurvePassesThroughYieldAndUtsPoints()
        {
            var data = new IdealisedStressStrainData { CalculationAlgorithm = IdealisedStressStrainMethod.BS7910_7135, YoungsModulus = 200000, YieldStress = 400, YieldStrain = 0.4, UTSStress = 600, UTSStrain = 10 };
            var calc = new IdealisedStressStrain(data);
            calc.Calculate(data);

            // Stress runs 0..800 in steps of 8: point 50 is the yield point.
            Assert.Equal(400, calc.Stress[50], 9);
            Assert.Equal(0.4, calc.Strain[50], 9);
            Assert.Equal(1.0, calc.Ar, 9);
            Assert.Equal(600, calc.Stress[75], 9);
            Assert.Equal(10, calc.Strain[75], 6);

            // CSA Z633 at room temperature: strain at SMYS is 0.5 %.
            data = new IdealisedStressStrainData { CalculationAlgorithm = IdealisedStressStrainMethod.CSA_Z633, YoungsModulus = 200000, SMYS = 400, StrainHardeningParameter = 10, Temperature = 20 };
            calc = new IdealisedStressStrain(data);
            calc.Calculate(data);
            Assert.Equal(0.5, calc.Strain[50], 9);
        }

        [Fact]
        public void CharpyCorrelationsFollowAnnexJ()
        {
            var data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.Lowershelf, Cv = 25, B = 25, UnitScheme = UnitSystem.SI, KToughnessType = UnitType.KToughness1 };
            new CharpyKIC(data).Calculate();
            Assert.Equal(60, data.Kmat, 9);
            Assert.True(data.WarnAboutUpperShelf);

            data.KToughnessType = UnitType.KToughness2;
            new CharpyKIC(data).Calculate();
            Assert.Equal(60 * Math.Sqrt(1000), data.Kmat, 6);

            // Upper shelf, not low sulphur: Kmat = 0.54 Cv + 55.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.Upperlimit, Cv = 100, UnitScheme = UnitSystem.SI, KToughnessType = UnitType.KToughness1 };
            new CharpyKIC(data).Calculate();
            Assert.Equal(109, data.Kmat, 9);

            // Master curve from T27 at the given temperature, B = 25, Pf = 0.05.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.LowershelfMasterCurve, TemperatureToUse = TemperatureToUseForCharpyKIC.T27, TToUseForGivenTemperature = -20, T = -30, B = 25, Pf = 0.05, UnitScheme = UnitSystem.SI, KToughnessType = UnitType.KToughness1 };
            new CharpyKIC(data).Calculate();
            Assert.Equal(-38, data.T0, 9);
            Assert.Equal(20 + (11 + 77 * Math.Exp(0.019 * 8)) * Math.Pow(Math.Log(1 / 0.95), 0.25), data.Kmat, 9);

            // Subsize: 10 mm gives no offset, T0 = T27J - 18.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.SubsizeCharpy, T27J = -10, B = 10, UnitScheme = UnitSystem.SI };
            new CharpyKIC(data).Calculate();
            Assert.Equal(-28, data.T0, 9);
        }

        [Fact]
        public void HardnessAndTemperatureCorrelations()
        {
            var data = new HardnessYieldUTSData { Hv10 = 200, ParentMaterial = true, CalculateYield = true, UnitScheme = UnitSystem.SI };
            new HardnessYieldUTS(data).Calculate();
            Assert.Equal(435, data.YieldFromHv, 9);

            data = new HardnessYieldUTSData { Hv10 = 200, ParentMaterial = false, CalculateYield = false, UnitScheme = UnitSystem.SI };
            new HardnessYieldUTS(data).Calculate();
            Assert.Equal(622.1, data.UTSFromHv, 9);

            data = new HardnessYieldUTSData { TemperatureInput = true, Temperature = -100, CalculateFromRoomTemperatureYield = true, YieldStrengthRT = 355, UTSRT = 500, UnitScheme = UnitSystem.SI };
            new HardnessYieldUTS(data).Calculate();
            Assert.Equal(355 + 100000.0 / 311 - 189, data.YieldStrength, 9);
            Assert.Equal(500 * (0.7857 + 0.2423 * Math.Exp(100 / 170.646)), data.UTS, 9);
        }

        [Fact]
        public void LudersPlateauDecisions()
        {
            var data = new LudersPlateauToolkitData { YieldStrength = 300, ProcessRoute = LudersProcessRoute.AsRolled, Composition = LudersComposition.ConventionalSteels };
            var luders = new LudersPlateau(data);
            luders.Calculate();
            Assert.Equal(LudersResult.Yes, data.AssumeYieldPlateau);

            data.ProcessRoute = LudersProcessRoute.AsQuenched;
            data.Composition = LudersComposition.AllCompositions;
            luders.Calculate();
            Assert.Equal(LudersResult.No, data.AssumeYieldPlateau);

            data.YieldStrength = 600;
            data.ProcessRoute = LudersProcessRoute.QuenchedAndTempered;
            data.Composition = LudersComposition.MoOrBPresent;
            data.HeatTreatment = LudersHeatTreatment.TemperingUptoReH_690;
            luders.Calculate();
            Assert.Equal(LudersResult.NoButNotCertain, data.AssumeYieldPlateau);
            Assert.False(luders.ProcessVisible(LudersProcessRoute.AsRolled));
        }

        [Fact]
        public void Api1104Option2PlacesFlawOnOption2ACurve()
        {
            var data = new API1104Option2Data { a = 3, B = 20, c = 25, OD = 600, Pm = 300, E = 207000, v = 0.3, Yield = 450, UTS = 550, dMat = 0.2, UnitScheme = UnitSystem.SI };
            var api = new API1104Option2();
            api.Calculate(data);

            double eta = 0.15, beta = 50 / (Math.PI * 600);
            double l = (Math.Cos(eta * beta * Math.PI / 2) - eta * Math.Sin(beta * Math.PI) / 2) * 450;
            double fy = Math.PI / 4 + 385 * Math.Pow(0.05 - eta * beta, 2.5);
            Assert.Equal(300 / (l * fy), data.Lr, 9);
            Assert.True(data.Kr > 0);
            Assert.Equal(data.Kr < api.Fad.YFromX(data.Lr) ? FADResult.BelowLine : FADResult.AboveLine, data.Result);
        }
    }
}
