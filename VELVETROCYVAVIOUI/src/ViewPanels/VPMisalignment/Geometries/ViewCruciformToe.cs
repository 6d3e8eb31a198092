/*
 * Sets up the panel for axial misalignment of a cruciform joint failing from the toe. The base
 * class gets a caption and a picture resource, and five inputs are registered, each with a name, a
 * shown text, a unit type, and a getter and setter lambda over the data object d.
 */
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// Axial misalignment of a cruciform joint, failure from the toe.
    /// </summary>
    public class ViewCruciformToe : InputMisalignmentPanel
    {
        public ViewCruciformToe()
            : base("Axial misalignment, butt or fillet (toe)", Resources.Misalignment_Cruciform_Toe)
        {
            AddInput("e", "e", UnitType.Length, d => d.e, (d, v) => d.e = v);
            AddInput("B", "B", UnitType.Length, d => d.B, (d, v) => d.B = v);
            AddInput("l1", "l1", UnitType.Length, d => d.l1, (d, v) => d.l1 = v);
            AddInput("l2", "l2", UnitType.Length, d => d.l2, (d, v) => d.l2 = v);
            // Kappa is the one input here given UnitType.NotSet rather than a length.
            AddInput("Kappa", "Kappa", UnitType.NotSet, d => d.Kappa, (d, v) => d.Kappa = v);
        }
    }
}
