/*
 * Builds one flat-plate case that touches the geometry, stresses, material, toughness, a cyclic
 * data point, a misalignment case and the toolkit data. The tests check that these inputs survive
 * saving to a .cw6 file and loading it back, and a protobuf round trip through
 * SerializeToByteArray. The last test checks that a new case reports exactly one toughness error
 * with a message.
 */
using System.IO;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.Types;
using Xunit;

namespace CYVAVIO.Tests
{
    public class DataModelTests
    {
        private static AssessmentCase FlatPlateCase()
        {
            var c = new AssessmentCase { CalculationSolver = CalculationType.Fracture };
            c.Geometry = new FlawMixin(GeometryType.FlatPlate, FlawType.Surface);
            c.GeometryData.B = 25; c.GeometryData.W = 1000; c.GeometryData.a = 5; c.GeometryData.c = 20;
            c.PrimaryStresses.Pm = 150; c.PrimaryStresses.Pb = 30;
            c.SecondaryStresses.Qm = 40;
            c.BaseMaterial.YieldStrength = 355; c.BaseMaterial.UTS = 470; c.BaseMaterial.YoungsModulus = 207000;
            c.Toughness.ToughMat = 120;
            c.CyclicStressSettings.CyclicStressData.Add(new CyclicStressDataPoint { DPm = 80, Cycles = 1e6 });
            // The misalignment case is turned on first; its eccentricity is then set through the
            // entry for the same type.
            c.Misalignment.TurnMisalignmentCaseOn(MisalignmentType.FlatPlate_SameThickness);
            c.Misalignment.Misalignment[MisalignmentType.FlatPlate_SameThickness].e = 1.5;
            c.ToolkitData.Add("tk", "<xml/>");
            return c;
        }

        private static void AssertSameInputs(AssessmentCase expected, AssessmentCase actual)
        {
            Assert.Equal(expected.Geometry.Section, actual.Geometry.Section);
            Assert.Equal(expected.Geometry.Flaw, actual.Geometry.Flaw);
            Assert.Equal(expected.CalculationSolver, actual.CalculationSolver);
            // With 25.0 as the first element, new[] is typed as double[], so the whole integers
            // that follow compare as doubles.
            Assert.Equal(new[] { 25.0, 1000, 5, 20 }, new[] { actual.GeometryData.B, actual.GeometryData.W, actual.GeometryData.a, actual.GeometryData.c });
            Assert.Equal(new[] { 150.0, 30, 40 }, new[] { actual.PrimaryStresses.Pm, actual.PrimaryStresses.Pb, actual.SecondaryStresses.Qm });
            Assert.Equal(new[] { 355.0, 470, 207000 }, new[] { actual.BaseMaterial.YieldStrength, actual.BaseMaterial.UTS, actual.BaseMaterial.YoungsModulus });
            Assert.Equal(120, actual.Toughness.ToughMat);
            // Lists the constructor creates are filled once, not appended to.
            Assert.Single(actual.CyclicStressSettings.CyclicStressData);
            Assert.Equal(80, actual.CyclicStressSettings.CyclicStressData[0].DPm);
            Assert.True(actual.Misalignment.IsMisalignmentCaseOn(MisalignmentType.FlatPlate_SameThickness));
            Assert.Equal(1.5, actual.Misalignment.Misalignment[MisalignmentType.FlatPlate_SameThickness].e);
            Assert.Equal("<xml/>", actual.ToolkitData["tk"]);
        }

        [Fact]
        public void CaseSavedAndLoadedKeepsItsInputs()
        {
            var model = new BasicDataModel { CurrentAssessment = FlatPlateCase() };
            // A random name in the temporary folder keeps runs apart. The finally block deletes
            // the file even when an assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cw6");
            try
            {
                model.Save(path);
                AssertSameInputs(model.CurrentAssessment, BasicDataModel.Load(path).CurrentAssessment);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CloneFromByteArrayKeepsInputsAndIsIndependent()
        {
            var original = FlatPlateCase();
            AssessmentCase clone;
            using (var ms = new MemoryStream(BasicDataModel.SerializeToByteArray(original)))
            {
                // The bytes are read back with protobuf-net's Serializer, so the clone comes only
                // from the serialized fields.
                clone = Serializer.Deserialize<AssessmentCase>(ms);
            }
            AssertSameInputs(original, clone);
            // Changing the clone must leave the original at 5, which shows the geometry data is
            // not shared between them.
            clone.GeometryData.a = 10;
            Assert.Equal(5, original.GeometryData.a);
        }

        [Fact]
        public void ToughnessCheckReportsMissingToughnessFromTheResources()
        {
            // A new case has no toughness value set, so its check should give exactly one error,
            // with message text that is not empty.
            var errors = new AssessmentCase().Toughness.CheckParameters();
            Assert.Single(errors);
            Assert.False(string.IsNullOrEmpty(errors[0].ErrorStr));
        }
    }
}
