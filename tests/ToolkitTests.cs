/*
 * Checks each toolkit calculator against values worked by hand from the formulas quoted in the
 * test comments. Each test fills a data object and calls Calculate, either on a calculator given
 * that object or by passing it in. It then reads the outputs written back onto the data object or
 * onto calculator properties. Several tests change fields on one data object, or reuse one
 * calculator instance, and run again. Those tests expect every run to recompute from the current
 * fields.
 */
using System;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.Toolkit.BS7910MML;
using VELVETRO.CYVAVIO.ViewModel.Toolkit;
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
            // Yield over UTS is 0.5, so m = 1.517 × 0.5^-0.3188 ≈ 1.892.
            var data = new CTODToolkitData { YieldStrength = 400, UltimateTensileStrength = 800, YoungsModulus = 200000, PoissonsRatio = 0.3, DeltaMat = 0.2, UseUserdefinedM = true, UserDefinedM = 2 };
            CTODToKMat.Calculate(data);

            double m = 1.517 * Math.Pow(0.5, -0.3188);
            Assert.Equal(m, data.m, 9);
            // The formula is Kmat = sqrt(m σy δ E / (1 - 0.3²)) ≈ sqrt(1.892 × 400 × 0.2 × 200000
            // / 0.91) ≈ 5768.
            Assert.Equal(Math.Sqrt(m * 400 * 0.2 * 200000 / 0.91), data.KMat, 6);
            Assert.Equal(Math.Sqrt(2 * 400 * 0.2 * 200000 / 0.91), data.KMatUserDefinedm, 6);

            // Yield close to UTS falls back to m = 1.5; a user m above 2.2 is refused.
            data.YieldStrength = 790;
            CTODToKMat.Calculate(data);
            Assert.Equal(1.5, data.m);
            data.UserDefinedM = 2.5;
            // A non-null return from CheckParameter means the parameter was refused.
            Assert.NotNull(CTODToKMat.CheckParameter("UserDefinedm", data));
        }

        [Fact]
        public void Table3ModulusTakesTableValueOrFitAndRefusesExtrapolation()
        {
            var calc = new BS7910Table3YoungsModulus();
            var data = new BS7910Table3ToolkitData { Temperature = 100, UnitScheme = UnitSystem.SI };
            calc.Calculate(data);
            // At 100 °C for a non-austenitic steel, the table value is returned as it stands.
            Assert.Equal(201000, data.YoungsModulus);

            data.isAustenitic = true;
            data.Temperature = 125;
            calc.Calculate(data);
            // At 125 °C for austenitic steel the value comes from the fit, so only a range is
            // asserted.
            Assert.InRange(data.YoungsModulus, 187000, 190000);

            data.Temperature = 700;
            // A temperature of 700 lies outside the table. The exact exception type is required.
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
            // The calculator takes the data in its constructor, so a new one is built for the new
            // data.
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

            // KToughness2 reports the same toughness scaled by sqrt(1000).
            data.KToughnessType = UnitType.KToughness2;
            new CharpyKIC(data).Calculate();
            Assert.Equal(60 * Math.Sqrt(1000), data.Kmat, 6);

            // Upper shelf, not low sulphur: Kmat = 0.54 Cv + 55.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.Upperlimit, Cv = 100, UnitScheme = UnitSystem.SI, KToughnessType = UnitType.KToughness1 };
            new CharpyKIC(data).Calculate();
            // 0.54 × 100 + 55 = 109.
            Assert.Equal(109, data.Kmat, 9);

            // Upper shelf, low sulphur: the same input in US units gives the same toughness, as
            // E and Cv are converted and 1 ksi in^0.5 = 6.894757 MPa x sqrt(0.0254 m) = 1.0988 MPa m^0.5.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.Upperlimit, LowSulphur = true, Cvus = 100, E = 207000, v = 0.3, UnitScheme = UnitSystem.SI, KToughnessType = UnitType.KToughness1 };
            new CharpyKIC(data).Calculate();
            double si = data.Kmat;
            // Cv is converted by 1.355817949 J per ft·lbf and E by 6.894757 MPa per ksi, so both
            // runs see the same physical input.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.Upperlimit, LowSulphur = true, Cvus = 100 / 1.355817949, E = 207000 / 6.894757, v = 0.3, UnitScheme = UnitSystem.US };
            new CharpyKIC(data).Calculate();
            Assert.Equal(si / 1.0988, data.Kmat, 3);

            // Master curve from T27 at the given temperature, B = 25, Pf = 0.05.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.LowershelfMasterCurve, TemperatureToUse = TemperatureToUseForCharpyKIC.T27, TToUseForGivenTemperature = -20, T = -30, B = 25, Pf = 0.05, UnitScheme = UnitSystem.SI, KToughnessType = UnitType.KToughness1 };
            new CharpyKIC(data).Calculate();
            // T0 = T27 - 18 = -20 - 18 = -38.
            Assert.Equal(-38, data.T0, 9);
            // T - T0 = -30 + 38 = 8, giving 20 + (11 + 77e^0.152)(ln(1/0.95))^0.25 ≈ 20 + 100.64 ×
            // 0.476 ≈ 67.9. With B = 25 there is no thickness term.
            Assert.Equal(20 + (11 + 77 * Math.Exp(0.019 * 8)) * Math.Pow(Math.Log(1 / 0.95), 0.25), data.Kmat, 9);
            // The same in US units, with a zero margin Tk: T0 comes back in F and Kmat in ksi in^0.5.
            si = data.Kmat;
            // -4 °F and -22 °F are -20 °C and -30 °C, and B is 25 mm in inches.
            data = new CharpyKICToolkitData { Correlation = CharpyKICCorrelation.LowershelfMasterCurve, TemperatureToUse = TemperatureToUseForCharpyKIC.T27, TToUseForGivenTemperature = -4, T = -22, B = 25 / 25.4, Pf = 0.05, UnitScheme = UnitSystem.US };
            new CharpyKIC(data).Calculate();
            // -38 °C is -38 × 1.8 + 32 = -36.4 °F.
            Assert.Equal(-36.4, data.T0, 9);
            Assert.Equal(si / 1.0988, data.Kmat, 9);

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
            // The yield rises by 100000 / 311 - 189 ≈ 132.5, giving about 487.5 MPa.
            Assert.Equal(355 + 100000.0 / 311 - 189, data.YieldStrength, 9);
            // e^(100/170.646) ≈ 1.797, so the UTS is about 500 × 1.221 ≈ 610.6.
            Assert.Equal(500 * (0.7857 + 0.2423 * Math.Exp(100 / 170.646)), data.UTS, 9);
        }

        [Fact]
        public void LudersPlateauDecisions()
        {
            var data = new LudersPlateauToolkitData { YieldStrength = 300, ProcessRoute = LudersProcessRoute.AsRolled, Composition = LudersComposition.ConventionalSteels };
            // One calculator instance is reused while the data changes, so each Calculate reads
            // the current fields.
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
            // With yield 600 and quenched-and-tempered chosen, the as-rolled route is reported as
            // not visible.
            Assert.False(luders.ProcessVisible(LudersProcessRoute.AsRolled));

            // At or below 500, light tempering favours no plateau.
            data.YieldStrength = 450;
            data.HeatTreatment = LudersHeatTreatment.LightTemperingFavoursNoPlateau;
            luders.Calculate();
            Assert.Equal(LudersResult.NoButNotCertain, data.AssumeYieldPlateau);
        }

        [Fact]
        public void Api1104Option2PlacesFlawOnOption2ACurve()
        {
            var data = new API1104Option2Data { a = 3, B = 20, c = 25, OD = 600, Pm = 300, E = 207000, v = 0.3, Yield = 450, UTS = 550, dMat = 0.2, UnitScheme = UnitSystem.SI };
            var api = new API1104Option2();
            api.Calculate(data);

            // eta = a/B = 0.15 and beta = 2c / (π OD) = 50 / (π × 600) ≈ 0.0265.
            double eta = 0.15, beta = 50 / (Math.PI * 600);
            double l = (Math.Cos(eta * beta * Math.PI / 2) - eta * Math.Sin(beta * Math.PI) / 2) * 450;
            // (0.05 - 0.00398)^2.5 ≈ 0.000454, so fy ≈ 0.785 + 0.175 ≈ 0.960.
            double fy = Math.PI / 4 + 385 * Math.Pow(0.05 - eta * beta, 2.5);
            // l ≈ 0.9937 × 450 ≈ 447.2, so Lr ≈ 300 / 429.3 ≈ 0.699.
            Assert.Equal(300 / (l * fy), data.Lr, 9);
            Assert.True(data.Kr > 0);
            // Whichever way the point falls, the result must agree with the calculator's own FAD
            // curve at Lr.
            Assert.Equal(data.Kr < api.Fad.YFromX(data.Lr) ? FADResult.BelowLine : FADResult.AboveLine, data.Result);
        }

        [Fact]
        public void ElevatedTemperatureDeratesByDnvTableAndRefusesTemperaturesBelowIt()
        {
            var data = new ElevatedTemperatureToolkitData { AlgorithmToUse = ElevatedTemperatureToolkitMethod.DNVOSF101, UnitScheme = UnitSystem.SI, DNVMaterial = 1, DNVTemperature = 75, DNVYieldStrengthAtRoomTemperature = 450, DNVUTSAtRoomTemperature = 535 };
            var calc = new ElevatedTemperature(new VMElevatedTemperatureToolkit(data));
            calc.Calculate();
            // C-Mn derating 0 at 50 C and 30 at 100 C: 15 MPa at 75 C off both strengths.
            Assert.Equal(435, data.DNVDeRatedYieldStrength, 9);
            Assert.Equal(520, data.DNVDeRatedUTS, 9);

            // 40 °C lies below the first table temperature of 50 °C.
            data.DNVTemperature = 40;
            Assert.NotEmpty(calc.CheckParameters());
            // After CheckParameters reports the error, the derated yield reads 0 instead of the
            // earlier 435.
            Assert.Equal(0, data.DNVDeRatedYieldStrength);
        }

        [Fact]
        public void NeuberIntersectsTheCurveWithTheMagnifiedHyperbola()
        {
            var data = new NeuberData { NominalStress = 200 };
            foreach (var p in new[] { new[] { 100, 0.05 }, new[] { 200, 0.1 }, new[] { 300, 0.15 }, new[] { 350, 0.3 }, new[] { 400, 1.0 } })
                data.UserEnteredStressStrainData.Add(new StressStrainPoint(p[0], p[1]));
            // e = 0.5 and B1 = B2 = 10, so the thickness ratio term is 1 + 1 = 2.
            data.Misalignment.e = 0.5; data.Misalignment.B1 = 10; data.Misalignment.B2 = 10; data.Misalignment.PoissionsRatio = 0.3;
            new Neuber(data).Calculate();

            // Girth weld Km = 6e / (B1 (1 - nu^2)) / (1 + (B2/B1)^1.5); nominal strain read off the curve.
            double km = 3.0 / 9.1 / 2;
            Assert.Equal(km, data.Misalignment.Result, 12);
            // A nominal stress of 200 sits exactly on the second entered point, so the strain is
            // 0.1.
            Assert.Equal(0.1, data.NominalStrain, 12);
            // The Neuber constant is c = 1.1648² × 200 × 0.1 ≈ 27.14. The hyperbola gives 271 at
            // strain 0.1 and 181 at 0.15, so it crosses the curve between them.
            double c = (1 + km) * (1 + km) * 200 * 0.1;
            Assert.Equal(c / 0.15, data.CalculatedStressStrainData[2].Stress, 9);

            // The crossing lies on the curve's segment 0.1..0.15 and on the hyperbola's chord there.
            double x = data.Intersection.Strain, y = data.Intersection.Stress;
            Assert.InRange(x, 0.1, 0.15);
            // The curve segment from (0.1, 200) to (0.15, 300) has slope 2000.
            Assert.Equal(200 + (x - 0.1) * 2000, y, 6);
            Assert.Equal(c / 0.1 + (x - 0.1) * (c / 0.15 - c / 0.1) / 0.05, y, 6);
        }

        [Fact]
        public void AnnexQProfileIsTheClausePolynomialTimesYield()
        {
            var data = new BS7910AnnexQToolkitData { DocumentSection = AnnexQSection.Q3, Orientation = AnnexQOrientation.Longitudinal, B = 50, Yield = 300 };
            var q = new BS7910AnnexQ();
            q.Calculate(data);

            // Q.3 longitudinal, 15 < B < 85: ben = 1 - 0.0143 (B - 15), total = ben + (1 - ben) z/B.
            double ben = 1 - 0.0143 * 35;
            // z = 25 is half of B, giving 0.4995 + 0.5005 × 0.5 ≈ 0.7498.
            Assert.Equal(ben + (1 - ben) * 0.5, q.TotalStress(25), 12);
            // At any depth, membrane plus bending must equal the total.
            Assert.Equal(q.TotalStress(10), q.MembraneStress(10) + q.BendingStress(10), 12);
            // Stress scales the normalised total by the yield: 300 × 0.7498 ≈ 224.9.
            Assert.Equal(300 * (ben + (1 - ben) * 0.5), q.Stress(25), 6);
        }

        [Fact]
        public void ConstraintToolkitEvaluatesAnnexNTable()
        {
            var data = new BS7910ConstraintToolkitData { Table = AnnexNTable.N1, a = 25, c = 25, B = 50, W = 100 };
            new BS7910ConstraintToolkit().Calculate(data);

            // N1 at 2a/W = 0.5, and alpha = (2a/B)(c/W) since W < 2 (c + B).
            Assert.Equal(-1.1547 + 1.1511 * 0.5 - 0.7826 * 0.25 + 0.4751 * 0.125 - 0.1761 * 0.0625, data.BetaT[1], 12);
            // W = 100 is less than 2(c + B) = 150, so alpha = (50/50)(25/100) = 0.25.
            Assert.Equal(2.0 * 25 / 50 * 0.25, data.alpha, 12);
        }

        [Fact]
        public void MasterCurveAtOneTemperatureGivesT0FromTheSpecimens()
        {
            var data = new BS7910MMLToolkitData { CalculationType = CalculationMethod.BS7910_AnnexL };
            data.Material.SingleTemperature = true;
            data.Material.T0Guess = -20;
            data.Material.Yield20 = 450;
            data.Material.PoissonRatio = 0.3;
            double[] k = { 100, 110, 120, 130, 140, 150 };
            foreach (double t in k)
                data.Specimens.Add(new BS7910MMLSpecimen { Temperature = -20, Toughness = t, Thickness = 25, Width = 50, CrackDepth = 25, CleavageFracture = 1 });
            new BS7910MML().Calculate(data);

            // All valid, 25 mm thick: K0 = (mean (K - 20)^4)^0.25 + 20, KJc(med) = 20 + (K0 - 20) ln2^0.25,
            // T0 = T - ln((KJc(med) - 30) / 70) / 0.019.
            double k0 = Math.Pow(k.Average(t => Math.Pow(t - 20, 4)), 0.25) + 20;
            double med = 20 + (k0 - 20) * Math.Pow(Math.Log(2), 0.25);
            Assert.Equal(k0, data.Material.K0Stage1, 9);
            // 52.6315 is 1/0.019. With KJc(med) ≈ 119.4, T0 ≈ -20 - 52.63 ln(89.4/70) ≈ -32.9.
            Assert.Equal(-20 - 52.6315 * Math.Log((med - 30) / 70), data.Material.T0Stage1, 6);
            Assert.True(data.Material.T0Stage2 >= data.Material.T0Stage1);

            // ASTM with uncertainty: a KJc(med) between 66 and 83 takes beta = 18.8 in the margin
            // sqrt(beta^2 / r + u^2) x confidence.
            data.CalculationType = CalculationMethod.ASTME1921_10;
            for (int i = 0; i < k.Length; i++)
                data.Specimens[i].Toughness = k[i] - 50;
            new BS7910MML().Calculate(data);
            double t0 = data.Material.T0Stage1;
            Assert.InRange(data.Material.KJcMed, 66, 83);
            data.Material.IncludeUncertainty = true;
            data.Material.Uncertainty = 4;
            data.Material.ConfidenceLimit = 1.5;
            new BS7910MML().Calculate(data);
            // With r = 6 specimens, the margin is sqrt(353.44/6 + 16) × 1.5 ≈ 13.0 °C added to T0.
            Assert.Equal(t0 + Math.Sqrt(18.8 * 18.8 / 6 + 16) * 1.5, data.Material.T0Stage1, 6);
        }
    }
}
