/*
 * Misalignment view-model contract around MisalignmentData: validation messages by property name
 * through GetValidationError, a whole-object ErrorList check, and a validity flag.
 */
using VELVETRO.CYVAVIO.DataModel;
using VELVETRO.CYVAVIO.DataModel.Geometry.Flaw;
using VELVETRO.CYVAVIO.DataModel.Stresses.Misalignment;
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Misalignment
{
    public interface IVMMisalignment
    {
        MisalignmentData Data
        {
            get;
            set;
        }
        string GetValidationError(string propertyName);
        ErrorList CheckParameters();
        bool IsValid
        {
            get;
        }
    }
}
