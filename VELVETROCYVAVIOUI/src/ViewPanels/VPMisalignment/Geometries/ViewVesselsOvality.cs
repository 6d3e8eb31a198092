/*
 * Sets up the panel for vessel ovality. It registers the largest and smallest diameters, the
 * thickness B, an angle, the pressure, E and Poisson's ratio, each bound to its property on d by a
 * getter and setter lambda.
 */
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.UI.Properties;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPMisalignment.Geometries
{
    /// <summary>
    /// Ovality of vessels.
    /// </summary>
    public class ViewVesselsOvality : InputMisalignmentPanel
    {
        public ViewVesselsOvality()
            : base("Ovality", Resources.Misalignment_Vessel_Ovality)
        {
            AddInput("DMax", "Dmax", UnitType.Length, d => d.DMax, (d, v) => d.DMax = v);
            AddInput("DMin", "Dmin", UnitType.Length, d => d.DMin, (d, v) => d.DMin = v);
            AddInput("B", "B", UnitType.Length, d => d.B, (d, v) => d.B = v);
            // Theta is the only input in these panels entered in UnitType.Degrees; its shown text
            // is θ.
            AddInput("Theta", "θ", UnitType.Degrees, d => d.Theta, (d, v) => d.Theta = v);
            // The pressure p is entered with UnitType.Stress, the same unit type as E.
            AddInput("Pressure", "p", UnitType.Stress, d => d.Pressure, (d, v) => d.Pressure = v);
            AddInput("E", "E", UnitType.Stress, d => d.E, (d, v) => d.E = v);
            AddInput("PoissionsRatio", "Poisson's ratio", UnitType.NotSet, d => d.PoissionsRatio, (d, v) => d.PoissionsRatio = v);
        }
    }
}
