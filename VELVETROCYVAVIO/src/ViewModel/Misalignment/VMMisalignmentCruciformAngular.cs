/*
 * Validates the parameters of a cruciform angular misalignment held in a MisalignmentData object
 * and reports errors per field through IDataErrorInfo. The indexer passes a property name to
 * GetValidationError, which ignores names outside the validated list and otherwise runs that
 * field's rule. CheckParameters and IsValid apply the same rules to every listed field. The rules
 * read Data each time they are called, so their results follow later edits to that object.
 */
using System;
using System.ComponentModel;
using System.Linq;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Misalignment
{
    public class VMMisalignmentCruciformAngular : IDataErrorInfo, IVMMisalignment
    {
        #region Misalignment cruciform angular properties

        /// <summary>
        /// Every rule reads this object when it runs, so assigning another instance moves all
        /// validation to it.
        /// </summary>
        public MisalignmentData Data { get; set; }

        /// <summary>
        /// Constructor initializes the Data property
        /// </summary>
        public VMMisalignmentCruciformAngular(MisalignmentData misalignment)
        {
            Data = misalignment;
        }

        /// <summary>
        /// Error property returns null as we only care about per-field validation
        /// </summary>
        string IDataErrorInfo.Error => null;

        /// <summary>
        /// Get the error message for a property from the IDataErrorInfo interface
        /// </summary>
        /// <param name="propertyName"> Name of the property to validate</param>
        /// <returns> Error message for invalid validation rule.  null, if success</returns>
        string IDataErrorInfo.this[string propertyName] => GetValidationError(propertyName);

        /// <summary>
        /// Each name here needs a matching case in GetValidationError, or that field always passes.
        /// The order of this list sets the order of errors from CheckParameters.
        /// </summary>
        private static readonly string[] ValidatedProperties = new[]
        {
            nameof(Data.alpha),
            nameof(Data.B),
            nameof(Data.l1),
            nameof(Data.l2),
            nameof(Data.Kappa)
        };

        public string GetValidationError(string propertyName)
        {
            // A name outside the list counts as valid and yields null.
            if (Array.IndexOf(ValidatedProperties, propertyName) < 0)
            {
                //  This property is not one of the validated properties.
                return null;
            }

            string error = null;
            switch (propertyName)
            {
                case nameof(Data.alpha):
                    error = ValidataAlpha();
                    break;
                case nameof(Data.B):
                    error = ValidateB();
                    break;
                case nameof(Data.l1):
                    error = Validatel1();
                    break;
                case nameof(Data.l2):
                    error = Validatel2();
                    break;
                case nameof(Data.Kappa):
                    error = ValidateKappa();
                    break;
            }

            return error;
        }

        private string ValidataAlpha()
        {
            // The range includes both ends, so 0 and 360 pass while 360.5 fails.
            if (Data.alpha < 0 || Data.alpha > 360)
            {
                return String.Format(CommonStrings.STR_ErrorAlpha, Data.alpha);
            }
            return null;
        }
        private string Validatel1()
        {
            // The length must be strictly positive, so zero fails here before the comparison with
            // l2.
            if (Data.l1 <= 0)
            {
                return String.Format(CommonStrings.STR_Errorl1, Data.l1);
            }
            // Equal lengths pass. For l1 = 5 and l2 = 3, both l1 and l2 report this same message,
            // so CheckParameters lists it twice.
            if (Data.l1 > Data.l2)
            {
                return String.Format(CommonStrings.STR_Errorl1gtl2, Data.l1, Data.l2);
            }
            return null;
        }
        private string Validatel2()
        {
            // The field's own positivity is checked first. For l2 = 0 and l1 = 5, l2 reports
            // STR_Errorl2 while l1 reports the l1-greater-than-l2 message.
            if (Data.l2 <= 0)
            {
                return String.Format(CommonStrings.STR_Errorl2, Data.l2);
            }
            if (Data.l1 > Data.l2)
            {
                return String.Format(CommonStrings.STR_Errorl1gtl2, Data.l1, Data.l2);
            }
            return null;
        }
        private string ValidateKappa()
        {
            // Zero is rejected along with negative values.
            if (Data.Kappa <= 0)
            {
                return String.Format(CommonStrings.STR_ErrorKappa, Data.Kappa);
            }
            return null;
        }
        private string ValidateB()
        {
            if (Data.B <= 0)
            {
                return String.Format(CommonStrings.STR_ErrorB, Data.B);
            }
            return null;
        }


        public ErrorList CheckParameters()
        {
            //  Validate all of the properties
            var rlist = new ErrorList();
            string msg = "";
            // Runs over every listed field and adds one entry for each failing field, keyed by
            // property name.
            Array.ForEach(ValidatedProperties, property =>
            {
                msg = GetValidationError(property);
                if (!string.IsNullOrEmpty(msg))
                {
                    rlist.Add(new ErrorMessage(property, msg, 1, ErrorLevel.Error));
                }
            });
            return rlist;
        }
        public bool IsValid
        {
            get
            {
                //  Validate all of the properties
                foreach (string property in ValidatedProperties)
                {
                    // Returns at the first failing field, so it skips checking the rest, unlike
                    // CheckParameters.
                    if (GetValidationError(property) != null)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        #endregion
    }
}
