/*
 * Solves an axial surface flaw in a curved shell by inheriting the circumferential surface
 * solution and replacing only M() with a factor corrected for bulging, built from half-length c,
 * radius R and thickness B.
 */
using System;
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.Calculations.Stresses;
using VELVETRO.CYVAVIO.Calculations.SIFSolutions.FlatPlate;
using VELVETRO.CYVAVIO.ViewModel.Geometry;


namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.CurvedShell
{
  public class SIFCurvedShellAxialSurface : SIFCurvedShellCircumferentialSurface
  {
    public SIFCurvedShellAxialSurface(IVMFlaw vflaw)
      : this()
    {
      ViewModel = vflaw;
      Flaw = vflaw.Flaw;
    }

    public SIFCurvedShellAxialSurface(IVMFlaw vflaw,
      IPrimaryStress _ps, ISecondaryStress _ss)
      : this(vflaw)
    {
      PrimaryStress = _ps;
      SecondaryStress = _ss;
    }





    public SIFCurvedShellAxialSurface()
      : base()
    {
      
    }





    /// <summary>
    /// m1 = (1 − a/(B·mt)) / (1 − a/B); c = 10, R = 100, B = 10 give mt = √1.16 ≈ 1.077, and a = 5
    /// then gives m1 ≈ 1.072. mt is recorded as MT.
    /// </summary>
    protected override double M()
    {
      double mt;
      double m1;

      mt = Math.Sqrt((1 + 3.2 * (Math.Pow(Flaw.c, 2) / (2 * Flaw.R * Flaw.B))));
      m1 = (1 - ViewModel.a / (this.Flaw.B * mt)) / (1 - ViewModel.a / (this.Flaw.B));

      Results.AddResult("MT", mt);

      return m1;
    }
  }
}
