namespace VELVETRO.CYVAVIO.UI.Properties {
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// The program's icon and pictures, read from Resources.resx (blank placeholder art).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new global::System.Resources.ResourceManager("VELVETRO.CYVAVIO.UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        private static MemoryStream Stream(string name) {
            return new MemoryStream((byte[])ResourceManager.GetObject(name));
        }

        internal static Icon CW5ProgramIcon {
            get { return new Icon(Stream("CW5ProgramIcon")); }
        }

        internal static Bitmap Crackwise6Splash_450 {
            get { return new Bitmap(Stream("Crackwise6Splash_450")); }
        }

        internal static Bitmap Crackwise6Splash_1024 {
            get { return new Bitmap(Stream("Crackwise6Splash_1024")); }
        }

        internal static Bitmap Misalignment_FlatPlate_SameThickness {
            get { return new Bitmap(Stream("Misalignment_FlatPlate_SameThickness")); }
        }

        internal static Bitmap Misalignment_FlatPlate_DifferentThickness {
            get { return new Bitmap(Stream("Misalignment_FlatPlate_DifferentThickness")); }
        }

        internal static Bitmap Misalignment_FlatPlate_Angular {
            get { return new Bitmap(Stream("Misalignment_FlatPlate_Angular")); }
        }

        internal static Bitmap Misalignment_Vessel_SeamWelds {
            get { return new Bitmap(Stream("Misalignment_Vessel_SeamWelds")); }
        }

        internal static Bitmap Miaslignment_Vessel_GirthWelds {
            get { return new Bitmap(Stream("Miaslignment_Vessel_GirthWelds")); }
        }

        internal static Bitmap Misalignment_Vessel_Angular {
            get { return new Bitmap(Stream("Misalignment_Vessel_Angular")); }
        }

        internal static Bitmap Misalignment_Vessel_Ovality {
            get { return new Bitmap(Stream("Misalignment_Vessel_Ovality")); }
        }

        internal static Bitmap Misalignment_Cruciform_Toe {
            get { return new Bitmap(Stream("Misalignment_Cruciform_Toe")); }
        }

        internal static Bitmap Misalignment_Cruciform_Root {
            get { return new Bitmap(Stream("Misalignment_Cruciform_Root")); }
        }

        internal static Bitmap Misalignment_Cruciform_Angular {
            get { return new Bitmap(Stream("Misalignment_Cruciform_Angular")); }
        }
    }
}
