using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// Axial misalignment of a cruciform joint, failure from the fillet root.
    /// </summary>
    public class ViewCruciformRoot : InputMisalignmentPanel
    {
        public ViewCruciformRoot()
            : base("Axial misalignment, fillet (root)", Resources.Misalignment_Cruciform_Root)
        {
            AddInput("e", "e", UnitType.Length, d => d.e, (d, v) => d.e = v);
            AddInput("B", "B", UnitType.Length, d => d.B, (d, v) => d.B = v);
            AddInput("h", "h", UnitType.Length, d => d.h, (d, v) => d.h = v);
        }
    }
}
