/*
 * Solves an axial through-thickness flaw in a curved shell by reusing the circumferential
 * through-thickness solution and overriding only M() with a bulging factor built from flaw size a,
 * radius R and thickness B.
 */
using System;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.ViewModel.Geometry;


namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.CurvedShell
{
  public class SIFCurvedShellAxialThroughThickness : SIFCurvedShellCircumferentialThroughThickness
  {
    public SIFCurvedShellAxialThroughThickness(IVMFlaw vflaw)
      : this()
    {
      ViewModel = vflaw;
      Flaw = vflaw.Flaw;
    }

    public SIFCurvedShellAxialThroughThickness(IVMFlaw vflaw,
        IPrimaryStress _ps, ISecondaryStress _ss)
      : this(vflaw)
    {
      PrimaryStress = _ps;
      SecondaryStress = _ss;
    }


    public SIFCurvedShellAxialThroughThickness()
      : base()
    {
    }

    /// <summary>
    /// √(1 + 3.2·a²/(2RB)); a = 10, R = 100, B = 10 give √1.16 ≈ 1.077.
    /// </summary>
    protected override double M()
    {
      return Math.Sqrt((1 + 3.2 *(Math.Pow(ViewModel.a, 2) / (2 * Flaw.R * Flaw.B))));
    } 
  }
}
