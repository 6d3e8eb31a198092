/*
 * Reuses the circumferential long surface solution unchanged for axial long surface flaws, adding
 * no members; each constructor only passes its arguments through to the base class.
 */
namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.CurvedShell
{
    public class SIFCurvedShellAxialLongSurface : SIFCurvedShellCircumferentialLongSurface
    { 
        #region Constructors
        public SIFCurvedShellAxialLongSurface(ViewModel.Geometry.IVMFlaw vflaw) : base(vflaw)
        { }

        public SIFCurvedShellAxialLongSurface(ViewModel.Geometry.IVMFlaw vflaw, Stresses.IPrimaryStress _ps, Stresses.ISecondaryStress _ss) : 
                        base(vflaw, _ps, _ss)
        { }

        public SIFCurvedShellAxialLongSurface() : base()
        { }
        #endregion
    }
}
