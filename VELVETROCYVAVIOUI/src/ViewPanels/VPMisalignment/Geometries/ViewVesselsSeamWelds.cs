/*
 * Sets up the panel for axial misalignment of longitudinal seam welds in vessels. It registers the
 * offset e, Poisson's ratio, and the two thicknesses B1 and B2, with no AddPinnedEnds call.
 */
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// Axial misalignment of longitudinal seam welds in vessels.
    /// </summary>
    public class ViewVesselsSeamWelds : InputMisalignmentPanel
    {
        public ViewVesselsSeamWelds()
            : base("Axial misalignment, longitudinal seam welds", Resources.Misalignment_Vessel_SeamWelds)
        {
            AddInput("e", "e", UnitType.Length, d => d.e, (d, v) => d.e = v);
            AddInput("PoissionsRatio", "Poisson's ratio", UnitType.NotSet, d => d.PoissionsRatio, (d, v) => d.PoissionsRatio = v);
            AddInput("B1", "B1", UnitType.Length, d => d.B1, (d, v) => d.B1 = v);
            AddInput("B2", "B2", UnitType.Length, d => d.B2, (d, v) => d.B2 = v);
        }
    }
}
