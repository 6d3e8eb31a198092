/*
 * Sets up the panel for axial misalignment of flat plates of different thickness. It registers the
 * offset e, the factor n, and the two thicknesses B1 and B2, each bound to its property on d by a
 * getter and setter lambda.
 */
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// Axial misalignment of flat plates of different thickness.
    /// </summary>
    public class ViewFlatPlateDifferentThickness : InputMisalignmentPanel
    {
        public ViewFlatPlateDifferentThickness()
            : base("Axial misalignment, flat plates, different thickness", Resources.Misalignment_FlatPlate_DifferentThickness)
        {
            AddInput("e", "e", UnitType.Length, d => d.e, (d, v) => d.e = v);
            // n is the one input here with UnitType.NotSet instead of a length unit.
            AddInput("n", "n", UnitType.NotSet, d => d.n, (d, v) => d.n = v);
            AddInput("B1", "B1", UnitType.Length, d => d.B1, (d, v) => d.B1 = v);
            AddInput("B2", "B2", UnitType.Length, d => d.B2, (d, v) => d.B2 = v);
        }
    }
}
