/*
 * Result contract with settable a, c and p numbers and an IntermediateValues Result.
 */
using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.DataModel.Results
{
    interface IResult
    {
        double a
        {
            get;
            set;
        }
        double c
        {
            get;
            set;
        }
        double p
        {
            get;
            set;
        }
        Result IntermediateValues
        {
            get;
            set;
        }
    }
}
