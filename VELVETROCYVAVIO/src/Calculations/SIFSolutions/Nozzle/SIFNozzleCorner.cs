/*
 * Supplies the nozzle-corner variant of the symmetric-corner stress-intensity solution by
 * overriding two inputs: a KIx correction factor built from flaw size and geometry, and a fixed N
 * of 1. The constructors set the view model, the flaw and, optionally, the stresses before any
 * calculation uses them.
 */
using System;
using VELVETRO.CYVAVIO.ViewModel.Geometry;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.Calculations.Stresses;

namespace VELVETRO.CYVAVIO.Calculations.SIFSolutions.Nozzle
{
    public class SIFNozzleCorner : SIFNozzleSymmetricCorner
    {
        public SIFNozzleCorner(IVMFlaw vflaw)
            : this()
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
        }

        /// <summary>
        /// Chaining through the single-argument constructor, and from there the parameterless one,
        /// means the fatigue location labels are set before the stresses are attached.
        /// </summary>
        public SIFNozzleCorner(IVMFlaw vflaw, IPrimaryStress _ps, ISecondaryStress _ss)
            : this(vflaw)
        {
            ViewModel = vflaw;
            Flaw = vflaw.Flaw;
            PrimaryStress = _ps;
            SecondaryStress = _ss;
        }

        public SIFNozzleCorner()
        {
            SIFLocationStringsForFatigue = new string[] { "YσP(90)", "YσP(0)" };
         }
        

        protected override double KIXFactor()
        {
            double kix = 0;
            double t = ViewModel.a * ViewModel.Flaw.c;
            double rt = ViewModel.Flaw.B * ViewModel.Flaw.R;
            double numerator = 4 / Math.PI;

            // With t = a·c and rt = B·R, kix = √((4/π + t/2rt)/(4/π + t/rt)). For example, t = 100
            // and rt = 200 give √(1.5232/1.7732) ≈ 0.927. The value is 1 when t is 0 and drops
            // below 1 as t grows against rt.
            kix = Math.Sqrt((numerator + t / (2 * rt)) / (numerator + t / rt));

            Results.AddResult("KIx (M.24)", kix);
            return kix;
        }

        protected override double N
        {
            get { return 1; }
        }

    }
}
