/*
 * Tests the import of older Crackwise 4 XML files into an AssessmentCase. Each test writes a fixed
 * flat-plate case to a temporary file, reads it with a CW4FileReader, deletes the file and checks
 * the result. The tests cover how inputs map onto the case, a fracture run with KnownFlawSolver on
 * the imported case, converting a CTOD toughness to Kmat, and logging a value that cannot be
 * mapped. A missing file should give an empty model and no log entry.
 */
using System.IO;
using VELVETRO.CYVAVIO.Calculations.Solvers;
using VELVETRO.CYVAVIO.cw4;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.DataModel.Results;
using VELVETRO.CYVAVIO.Types;
using Xunit;

namespace CYVAVIO.Tests
{
    /// <summary>
    /// The tests share no state; each one builds its own file through WriteFile and its own reader.
    /// </summary>
    public class CW4ImportTests
    {
        /// <summary>
        /// An older-format file of a flat plate with a surface flaw, fracture and fatigue; fad
        /// names the FAD option of the Classes table, toughness its toughness type and value.
        /// </summary>
        private static string WriteFile(string fad, string toughness = "K", string value = "150")
        {
            // The root element has a default namespace, and only the Fad option and the Toughness
            // type and value are spliced in. The two ParisConstants elements give the two rows of
            // a two-stage crack growth law.
            string xml = @"<?xml version=""1.0"" standalone=""yes""?>
<Crackwise4DataSet xmlns=""http://tempuri.org/Crackwise4DataSet.xsd"">
  <Solution><ProjectTitle>Plate</ProjectTitle><ProjectNumber>P1</ProjectNumber><ProjectLeader>AB</ProjectLeader>
    <Comments> Butt weld </Comments><Date>2001-05-17</Date><SIUnits>true</SIUnits><AssesmentLevel>2</AssesmentLevel></Solution>
  <Classes><Solver>Fracture and fatigue</Solver><Flaw>A2</Flaw><Section>B1</Section><KSolution>C2</KSolution>
    <ReferenceStress>D2</ReferenceStress><SecondaryStress>As welded, general</SecondaryStress><Fad>" + fad + @"</Fad>
    <Toughness>" + toughness + @"</Toughness><BendingRestraint>true</BendingRestraint><UseDistinctMkValues>false</UseDistinctMkValues></Classes>
  <Flaw><length>40</length><height>6</height><ligament>0</ligament><maxParametricAngleSetting>true</maxParametricAngleSetting></Flaw>
  <Section><thickness>25</thickness><width>500</width><attachmentLength>0</attachmentLength><radiusOfHole>0</radiusOfHole><weldThroatThickness>0</weldThroatThickness></Section>
  <PrimaryStresses><pmP>200</pmP><pbP>50</pbP><pmB>0</pmB><pbB>0</pbB><ktm>1</ktm><ktb>1</ktb><weightFunction>false</weightFunction></PrimaryStresses>
  <SecondaryStresses><qm>355</qm><qb>0</qb><qtm>0</qtm><qtb>0</qtb><orientation>0</orientation><PWHTHeatTreatedRange>false</PWHTHeatTreatedRange>
    <relaxation>true</relaxation><appropriateYieldAT>355</appropriateYieldAT><appropriateYieldRT>355</appropriateYieldRT><appropriateUTSAT>0</appropriateUTSAT>
    <atgtrt>false</atgtrt><atltrt>false</atltrt><prooftest>false</prooftest></SecondaryStresses>
  <TensileProperties><assessmentLevel>2</assessmentLevel><yieldAssessmentTemperature>355</yieldAssessmentTemperature>
    <upperYieldAssessmentTemperature>0</upperYieldAssessmentTemperature><tensile>470</tensile><youngsModulus>207000</youngsModulus>
    <poissonsRatio>0.3</poissonsRatio><YieldDiscontinuity>false</YieldDiscontinuity><engStressStrain>true</engStressStrain>
    <cutoff>0</cutoff><refMultiplier>1</refMultiplier></TensileProperties>
  <Fad><points>20</points><UserDefinedCutoff>1.15</UserDefinedCutoff></Fad>
  <Toughness><toughness>" + value + @"</toughness><units>MPa</units></Toughness>
  <Factors><pSFa>1</pSFa><pSFd>1</pSFd><pSFs>1</pSFs><pSFt>1</pSFt><pSFy>1</pSFy></Factors>
  <CyclicStresses><blocks>1</blocks><Increments>100</Increments><ktm>1</ktm><ktb>1</ktb></CyclicStresses>
  <StressSpectra><cycles>1000000</cycles><dPmP>80</dPmP><dPbP>10</dPbP></StressSpectra>
  <ParisScreenConstants><DataSource>BS 7910 recommended</DataSource><StressRatioVal>0.5</StressRatioVal>
    <Reliability>Mean plus 2 Std Deviations</Reliability><Environment>Air</Environment><MaterialType>Steel excluding austenitic</MaterialType>
    <E20C>207000</E20C><EElevT>207000</EElevT><EMaterial>207000</EMaterial></ParisScreenConstants>
  <ParisConstants><dk>144</dk><m>8.16</m><A>1.21E-26</A></ParisConstants>
  <ParisConstants><dk>1000</dk><m>2.88</m><A>3.98E-13</A></ParisConstants>
</Crackwise4DataSet>";
            // GetTempFileName creates an empty file and returns its path. The caller must delete
            // the file once it has been read.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, xml);
            return file;
        }

        [Fact]
        public void ImportFillsTheCaseOfAFlatPlateSurfaceFlaw()
        {
            string file = WriteFile("No yield discontinuity");
            // The Userlog checks stay inside the using block, so they run before the reader is
            // disposed.
            using (CW4FileReader reader = new CW4FileReader())
            {
                AssessmentCase c = reader.ReadCW4File(file).CurrentAssessment;
                File.Delete(file);

                Assert.Equal("Plate", c.CaseDetails.ProjectTitle);
                Assert.Equal("Butt weld", c.CaseDetails.Comments);
                Assert.Equal(UnitSystem.SI, c.UnitSystem);
                // The single Solver text "Fracture and fatigue" is expected to set both flags of
                // CalculationType.
                Assert.Equal(CalculationType.Fracture | CalculationType.Fatigue, c.CalculationSolver);
                Assert.Equal(GeometryType.FlatPlate, c.Geometry.Section);
                Assert.Equal(FlawType.Surface, c.Geometry.Flaw);
                // A2 keeps the height as a and halves the length for c.
                Assert.Equal(6, c.GeometryData.a);
                Assert.Equal(20, c.GeometryData.c);
                Assert.Equal(25, c.GeometryData.B);
                Assert.Equal(500, c.GeometryData.W);
                // BendingRestraint true in the Classes table is expected to give normal restraint.
                Assert.Equal(BendingRestraint.normal, c.GeometryData.BendingRestraint);
                // maxParametricAngleSetting true in the Flaw element is expected to choose the
                // maximum flaw location.
                Assert.Equal(FlawLocation.max, c.GeometryData.FlawLocation);
                Assert.Equal(200, c.PrimaryStresses.Pm);
                Assert.Equal(50, c.PrimaryStresses.Pb);
                Assert.False(c.PrimaryStresses.UseReferenceStressFactor);
                Assert.Equal(SecondaryStressType.As_Welded, c.SecondaryStresses.SecondaryStressType);
                Assert.Equal(355, c.SecondaryStresses.Qm);
                // A stored UTS of 0 at the assessment temperature takes the tensile strength.
                Assert.Equal(470, c.SecondaryStresses.AppropriateUTSAT);
                Assert.Equal(355, c.BaseMaterial.YieldStrength);
                Assert.Equal(470, c.BaseMaterial.UTS);
                Assert.Equal(207000, c.BaseMaterial.YoungsModulus);
                // YieldDiscontinuity false in TensileProperties is expected to mean continuous
                // yielding.
                Assert.True(c.BaseMaterial.ContinuousYielding);
                // The FAD option "No yield discontinuity" is expected to map to FITNet option 1.
                Assert.Equal(FADType.FITNet_Option_1, c.FADType);
                Assert.Equal(StressStrainType.EngineeringStressStrain, c.FADSettingsBase.TypeOfStressStrainData);
                // LrMax is expected to come from UserDefinedCutoff, 1.15, and not from the cutoff
                // of 0 in TensileProperties.
                Assert.Equal(1.15, c.FADSettingsBase.LrMax);
                Assert.Equal(ToughnessType.K, c.Toughness.ToughnessType);
                Assert.Equal(150, c.Toughness.ToughMat);
                // A K toughness given in MPa is expected to map to the first K unit.
                Assert.Equal(UnitType.KToughness1, c.Toughness.ToughnessUnits);
                // Every factor in the file is 1, and the test expects partial safety factors to be
                // off.
                Assert.False(c.PSFs.UsePartialSafetyFactors);
                Assert.Equal(100, c.CyclicStressSettings.Increments);
                // The first cyclic data point takes dPmP, 80, from the single StressSpectra
                // element.
                Assert.Equal(80, c.CyclicStressSettings.CyclicStressData[0].DPm);
                Assert.Equal(ParisDataSource.BS7910Recommended, c.FatigueCrackGrowthSettings.DataSource);
                Assert.Equal(ParisReliability.MeanPlus2, c.FatigueCrackGrowthSettings.Reliability);
                Assert.Equal(0.5, c.FatigueCrackGrowthSettings.StressRatio);
                // The text "Steel excluding austenitic" is expected to map to plain Steel.
                Assert.Equal(ParisMaterialType.Steel, c.FatigueCrackGrowthSettings.MaterialType);
                // One Paris law row is expected for each ParisConstants element, so two here.
                Assert.Equal(2, c.FatigueCrackGrowthSettings.ParisLawData.Count);
                // A file whose values can all be mapped leaves the log empty.
                Assert.Equal(0, reader.Userlog.Length);
            }
        }

        [Fact]
        public void TheImportedCaseRunsWithTheKnownFlawSolver()
        {
            string file = WriteFile("No yield discontinuity");
            AssessmentCase c;
            using (CW4FileReader reader = new CW4FileReader())
                c = reader.ReadCW4File(file).CurrentAssessment;
            // The reader is disposed before the solver runs, so the case must stand on its own
            // without the reader.
            File.Delete(file);

            // The file's maximum-angle setting takes the larger K of the two angles, here the
            // deepest point's.
            new KnownFlawSolver(c).Calculate();

            // BS 7910 P.3 with normal bending restraint: a/B = 0.24 and B/c = 1.25 give
            // alpha'' = 0.1067 and a reference stress of 245.7 MPa, so Lr = 245.7 / 355.
            FractureResult result = c.FractureResults[0];
            // The precision of 3 compares to three decimal places: 245.7 / 355 = 0.6921.
            Assert.Equal(0.692, result.Lr, 3);
            // Kr = (KIP + KIS) / Kmat + rho = (34.6 + 42.0) / 150 + 0.083, with Qm relaxed to
            // (1.4 - 245.7 / 412.5) x 355 = 285.5 MPa.
            Assert.Equal(0.594, result.Kr, 3);
        }

        [Fact]
        public void ACtodToughnessIsImportedAsKmatInMPaRootMetres()
        {
            // The toughness value 0.1 is given as a CTOD, and the reader is expected to turn it
            // into a K value.
            string file = WriteFile("No yield discontinuity", "CTOD", "0.1");
            using (CW4FileReader reader = new CW4FileReader())
            {
                AssessmentCase c = reader.ReadCW4File(file).CurrentAssessment;
                File.Delete(file);

                // m = 1.517 (355 / 470)^-0.3188 = 1.659, Kmat = (m 355 0.1 207000 / (1 - 0.3^2))^0.5
                // = 3660.1 N/mm^1.5 = 115.744 MPa m^0.5.
                Assert.Equal(ToughnessType.K, c.Toughness.ToughnessType);
                Assert.Equal(UnitType.KToughness1, c.Toughness.ToughnessUnits);
                // One MPa m^0.5 is the square root of 1000, about 31.62 N/mm^1.5, so 3660.1 /
                // 31.62 = 115.744.
                Assert.Equal(115.744, c.Toughness.ToughMat, 3);
            }
        }

        [Fact]
        public void AValueThatCannotBeMappedIsWrittenToTheUserlog()
        {
            // "Level 9 FAD" is not one of the FAD options the reader maps.
            string file = WriteFile("Level 9 FAD");
            using (CW4FileReader reader = new CW4FileReader())
            {
                // Reading does not throw on the unknown option; the case is still returned, and
                // the test only checks the log.
                reader.ReadCW4File(file);
                File.Delete(file);

                // The log line names the value from the file, so the user can see which input was
                // dropped.
                Assert.Contains("FAD type not supported Level 9 FAD", reader.Userlog.ToString());
            }
        }

        [Fact]
        public void AMissingFileGivesAnEmptyModel()
        {
            using (CW4FileReader reader = new CW4FileReader())
            {
                // The path lies in the temporary folder but is never created. The reader is
                // expected to return a model rather than throw.
                BasicDataModel model = reader.ReadCW4File(Path.Combine(Path.GetTempPath(), "no such file.cw4"));

                // An empty model has no solver chosen and no project title.
                Assert.Equal(CalculationType.NotSet, model.CurrentAssessment.CalculationSolver);
                Assert.Null(model.CurrentAssessment.CaseDetails.ProjectTitle);
                Assert.Equal(0, reader.Userlog.Length);
            }
        }
    }
}
