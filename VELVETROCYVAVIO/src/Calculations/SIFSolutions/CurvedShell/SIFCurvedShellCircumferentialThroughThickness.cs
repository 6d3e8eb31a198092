/*
 * Adds only constructors to SIFThroughThickness, so circumferential through-thickness results come
 * from the flat-plate solution; the axial through-thickness class derives from this one and
 * overrides M().
 */
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.CurvedShell
{
  public class SIFCurvedShellCircumferentialThroughThickness : SIFThroughThickness
  {

    /// <summary>
    /// Runs the parameterless chain first, then binds the view model and its flaw data.
    /// </summary>
    public SIFCurvedShellCircumferentialThroughThickness(IVMFlaw vflaw)
      : this()
    {
      ViewModel = vflaw;
      Flaw = vflaw.Flaw;
    }

    /// <summary>
    /// Also attaches the primary and secondary stresses after the view-model binding.
    /// </summary>
    public SIFCurvedShellCircumferentialThroughThickness(
      IVMFlaw vflaw,
      IPrimaryStress _ps, ISecondaryStress _ss)
      : this(vflaw)
    {
      PrimaryStress = _ps;
      SecondaryStress = _ss;

    }

    public SIFCurvedShellCircumferentialThroughThickness() : base() { } 
  }
}
