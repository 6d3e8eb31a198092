/*
 * Sets up the panel for angular misalignment in vessels. It registers lengths, the stresses Pm and
 * E, and Poisson's ratio, then calls AddPinnedEnds, as the flat-plate angular panel does, with d
 * and PoissionsRatio added.
 */
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// Angular misalignment in vessels.
    /// </summary>
    public class ViewVesselsAngular : InputMisalignmentPanel
    {
        public ViewVesselsAngular()
            : base("Angular misalignment, vessels", Resources.Misalignment_Vessel_Angular)
        {
            // The lambda parameter d and the property d.d share a name here; the lambda reads and
            // writes the property named d on the data object.
            AddInput("d", "d", UnitType.Length, d => d.d, (d, v) => d.d = v);
            AddInput("B", "B", UnitType.Length, d => d.B, (d, v) => d.B = v);
            AddInput("Two_l", "2l", UnitType.Length, d => d.Two_l, (d, v) => d.Two_l = v);
            AddInput("Pm", "Pm", UnitType.Stress, d => d.Pm, (d, v) => d.Pm = v);
            AddInput("E", "E", UnitType.Stress, d => d.E, (d, v) => d.E = v);
            // The name PoissionsRatio is spelled as the property is; the shown text is "Poisson's
            // ratio".
            AddInput("PoissionsRatio", "Poisson's ratio", UnitType.NotSet, d => d.PoissionsRatio, (d, v) => d.PoissionsRatio = v);
            AddPinnedEnds();
        }
    }
}
