/*
 * Turns an Mk type into a new BaseMk calculator bound to a flaw view model. The explicit overload
 * switches on the given MkType, and the shorter overload takes that type from the view model's
 * flaw data. MkType.none and any unlisted value return null.
 */
using VELVETRO.CYVAVIO.Calculations.Mk;
using VELVETRO.CYVAVIO.Types;
using VELVETRO.CYVAVIO.ViewModel.Geometry;

namespace VELVETRO.CYVAVIO.FactoryBuilder.Mk
{
    public class MkFactory
    {
        /// <summary>
        /// Factory Builder for MK classes that conform with IMk interface
        /// </summary>
        /// <param name="mkt"></param>
        /// <param name="vm"></param>
        /// <returns></returns>
        public static BaseMk FactoryBuilder(MkType mkt, IVMFlaw vm)
        {
            BaseMk imk = null;
            switch (mkt)
            {
                // Each listed type gets a fresh calculator built around the same view model passed
                // in.
                case MkType.MK2DFullPenetrationNonLoadBearing:
                    imk = new Mk2DFullPenetration(vm);
                    break;
                case MkType.MK2DLoadBearingFilletWeld:
                    imk = new Mk2DFilletWeld(vm);
                    break;
                case MkType.MK3D:
                    imk = new Mk3D(vm);
                    break;
                case MkType.MKUserDefined:
                    imk = new MkUserDefined(vm);
                    break;
                case MkType.none:
                    break;
            }
            return imk;
        }

        /// <summary>
        /// Reads MkSolution from vm.Flaw, so the view model's flaw data must be set before calling.
        /// </summary>
        public static BaseMk FactoryBuilder(IVMFlaw vm)
        {
            return FactoryBuilder(vm.Flaw.MkSolution, vm);
        }
    }
}
