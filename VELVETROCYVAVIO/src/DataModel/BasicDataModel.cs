using System.IO;
using ProtoBuf;
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;

namespace VELVETRO.CYVAVIO.DataModel
{
    /// <summary>
    /// Holds the open case and reads and writes case files (.cw6 / .cyvavio), which are the
    /// case in protobuf-net's format.
    /// </summary>
    public class BasicDataModel
    {
        /// <summary>
        /// Set when the program is driven from the command line rather than the window.
        /// </summary>
        public static bool FromCommandLine { get; set; }

        public AssessmentCase CurrentAssessment { get; set; }

        public BasicDataModel()
        {
            CurrentAssessment = new AssessmentCase();
        }

        public static BasicDataModel Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return new BasicDataModel { CurrentAssessment = Serializer.Deserialize<AssessmentCase>(stream) };
            }
        }

        public void Save(string path)
        {
            File.WriteAllBytes(path, SerializeToByteArray(CurrentAssessment));
        }

        public static byte[] SerializeToByteArray(AssessmentCase assessment)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, assessment);
                return stream.ToArray();
            }
        }

        public static AssessmentCase DeepClone(AssessmentCase assessment)
        {
            using (var stream = new MemoryStream(SerializeToByteArray(assessment)))
            {
                return Serializer.Deserialize<AssessmentCase>(stream);
            }
        }
    }
}
