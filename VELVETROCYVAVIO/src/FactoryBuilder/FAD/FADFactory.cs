/*
 * Maps the FAD type chosen on an assessment case to a new BaseFAD subclass, passing the whole case
 * to its constructor so callers need not know the concrete class. Each listed type yields a fresh
 * instance. NoneSelected and any value the switch does not list return null, so callers must
 * check.
 */
using VELVETRO.CYVAVIO.DataModel.AssessmentCases;
using VELVETRO.CYVAVIO.FADs;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.FactoryBuilder.FAD
{
    public class FADFactory
    {
        /// <summary>
        /// create and return a new BaseFAD object
        /// </summary>
        /// <param name="acase"></param>
        /// <returns></returns>
        public static BaseFAD Create(AssessmentCase acase)
        {
            BaseFAD bf = null;
            // Only FADType picks the class; the rest of the case is handed on unchanged.
            switch (acase.FADType)
            {
                case FADType.BS7910_Option_2A:
                    bf = new FAD7910Option2A(acase);
                    break;
                case FADType.FITNet_Option_1:
                    bf = new FADFitnetOption1(acase);
                    break;
                // FITNet_Option_1M is served by FADFitnetOption2 rather than a class of its own.
                case FADType.FITNet_Option_1M:
                    bf = new FADFitnetOption2(acase);
                    break;
                case FADType.R6_Option_1:
                    bf = new FADR6Option1(acase);
                    break;
                // Material_Specific and FITNet_Option_2M fall through to the same
                // FADFromStressStrain construction.
                case FADType.Material_Specific:
                case FADType.FITNet_Option_2M:
                    bf = new Calculations.FADs.FADFromStressStrain(acase);
                    break;
                case FADType.Ramberg_Osgood:
                    bf = new Calculations.FADs.FADRambergOsgood(acase);
                    break;
                case FADType.User_Defined:
                    bf = new Calculations.FADs.FADUserDefined(acase);
                    break;
                case FADType.NoneSelected:
                    break;
            }
            return bf;
        }
    }
}
