/*
 * Adds only constructors to SIFSurface, so circumferential surface flaw results come from the
 * flat-plate surface solution; the axial surface class derives from this one and overrides M().
 */
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.CurvedShell
{
  public class SIFCurvedShellCircumferentialSurface : SIFSurface
  {
    /// <summary>
    /// Runs the parameterless chain first, then binds the view model and its flaw data.
    /// </summary>
    public SIFCurvedShellCircumferentialSurface(IVMFlaw vflaw)
     : this()
    {
      ViewModel = vflaw;
      Flaw = vflaw.Flaw;
    }

    /// <summary>
    /// Also attaches the primary and secondary stresses after the view-model binding.
    /// </summary>
    public SIFCurvedShellCircumferentialSurface(
      IVMFlaw vflaw,
      IPrimaryStress _ps, ISecondaryStress _ss)
      : this(vflaw)
    {
      PrimaryStress = _ps;
      SecondaryStress = _ss;

    }



    public SIFCurvedShellCircumferentialSurface()
      : base()
    {
      
    }
  }
}
