/*
 * Data-object contract: a parameter check returning an ErrorList, plus getter-only valid, dirty
 * and needs-calculation flags.
 */
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel
{
    interface IDataObject
    {
        ErrorList CheckParameters();
        bool IsValid
        {
            get;
        }
        bool IsDirty
        {
            get;
        }
        bool RequiresCalculation
        {
            get;
        }
    }
}
