/*
 * Checks the misalignment inputs one property name at a time through GetValidationError, which
 * both the IDataErrorInfo indexer and CheckParameters call. Which of D, L and Poisson's ratio get
 * checked depends on DNV, which comes from the data's two DNV flags. Switching standard therefore
 * changes the errors shown without changing any value. B1 and B2 each check their own sign first
 * and then the order of the pair.
 */
using System;
using System.ComponentModel;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Misalignment
{
    /// <summary>
    /// View model that validates the inputs of the girth-weld misalignment of vessels field by
    /// field. The DNV formulas use the diameter D and length L, the BS 7910 one Poisson's ratio
    /// instead.
    /// </summary>
    public class VMMisalignmentVesselsGirth : IDataErrorInfo, IVMMisalignment
    {
        private static readonly string[] ValidatedProperties = { "e", "B1", "B2", "D", "L", "PoissonsRatio" };

        public MisalignmentData Data { get; set; }

        public VMMisalignmentVesselsGirth(MisalignmentData misalignment)
        {
            Data = misalignment;
        }

        string IDataErrorInfo.Error => null;

        string IDataErrorInfo.this[string propertyName] => GetValidationError(propertyName);

        /// <summary>
        /// This is true for either DNV flag. When it is false, Poisson's ratio is checked, and D
        /// and L are not.
        /// </summary>
        private bool DNV => Data.DNV || Data.DNV2012;

        public string GetValidationError(string propertyName)
        {
            switch (propertyName)
            {
                case "e":
                    // A misalignment of zero is accepted; only a negative e fails.
                    if (Data.e < 0)
                        return String.Format(CommonStrings.STR_Error_e, Data.e);
                    break;
                case "B1":
                    if (Data.B1 <= 0)
                        return String.Format(CommonStrings.STR_ErrorB1, Data.B1);
                    // A positive B1 can still fail here: with B1 = 12 and B2 = 10, both the B1 and
                    // B2 fields report the order error.
                    return ValidateB1B2();
                case "B2":
                    if (Data.B2 <= 0)
                        return String.Format(CommonStrings.STR_ErrorB2, Data.B2);
                    return ValidateB1B2();
                case "D":
                    if (DNV && Data.D <= 0)
                        return String.Format(CommonStrings.STR_ErrorD, Data.D);
                    break;
                case "L":
                    // Under DNV, L = 0 passes here, whereas D must be strictly positive.
                    if (DNV && Data.L < 0)
                        return String.Format(CommonStrings.STR_ErrorLt0, Data.L);
                    break;
                case "PoissonsRatio":
                    // Both bounds are inclusive: 0.2 and 0.4 pass, while 0.19 fails.
                    if (!DNV && (Data.PoissionsRatio < 0.2 || Data.PoissionsRatio > 0.4))
                        return String.Format(CommonStrings.STR_ErrorPoissonsRatio, Data.PoissionsRatio);
                    break;
            }
            return null;
        }

        /// <summary>
        /// B1 is the thinner of the two sections; equal thicknesses pass.
        /// </summary>
        private string ValidateB1B2()
        {
            if (Data.B1 > Data.B2)
                return String.Format(CommonStrings.STR_ErrorB1gtB2, Data.B1, Data.B2);
            return null;
        }

        public ErrorList CheckParameters()
        {
            // Walks the fixed static name list, so every name is checked on each call whatever the
            // standard.
            return ViewModelHelper.CheckAll(ValidatedProperties, GetValidationError);
        }

        public bool IsValid => CheckParameters().Count == 0;
    }
}
