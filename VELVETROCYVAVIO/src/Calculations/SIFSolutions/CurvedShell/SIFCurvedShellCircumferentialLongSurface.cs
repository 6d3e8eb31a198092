/*
 * Adds only constructors to SIFLongSurface, so every circumferential long surface flaw result in a
 * curved shell comes from that flat-plate long surface solution.
 */
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.CurvedShell
{
  public class SIFCurvedShellCircumferentialLongSurface : SIFLongSurface
  {
    /// <summary>
    /// Runs the parameterless chain first, then binds the view model and its flaw data.
    /// </summary>
    public SIFCurvedShellCircumferentialLongSurface(IVMFlaw vflaw)
     : this()
    {
      ViewModel = vflaw;
      Flaw = vflaw.Flaw;
    }

    /// <summary>
    /// Also attaches the primary and secondary stresses after the view-model binding.
    /// </summary>
    public SIFCurvedShellCircumferentialLongSurface(
      IVMFlaw vflaw,
      IPrimaryStress _ps, ISecondaryStress _ss)
      : this(vflaw)
    {
      PrimaryStress = _ps;
      SecondaryStress = _ss;

    }

    public SIFCurvedShellCircumferentialLongSurface()
      : base()
    {
      
    }
  }
}
