/*
 * Sets up the panel for angular misalignment of flat plates. It registers five inputs, lengths and
 * then the stresses Pm and E, and calls AddPinnedEnds once the inputs are in place.
 */
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// Angular misalignment of flat plates.
    /// </summary>
    public class ViewFlatPlateAngular : InputMisalignmentPanel
    {
        public ViewFlatPlateAngular()
            : base("Angular misalignment, flat plates", Resources.Misalignment_FlatPlate_Angular)
        {
            AddInput("y", "y", UnitType.Length, d => d.y, (d, v) => d.y = v);
            AddInput("B", "B", UnitType.Length, d => d.B, (d, v) => d.B = v);
            // The first string matches the property the lambdas read and write (Two_l), while the
            // shown text is 2l.
            AddInput("Two_l", "2l", UnitType.Length, d => d.Two_l, (d, v) => d.Two_l = v);
            AddInput("Pm", "Pm", UnitType.Stress, d => d.Pm, (d, v) => d.Pm = v);
            AddInput("E", "E", UnitType.Stress, d => d.E, (d, v) => d.E = v);
            AddPinnedEnds();
        }
    }
}
