using VELVETRO.CYVAVIO.Types;

namespace VELVETRO.CYVAVIO.ViewModel.Results
{
    /// <summary>
    /// Text of results for grids and reports.
    /// </summary>
    public static class VMResults
    {
        /// <summary>
        /// A point below the FAD line is acceptable, one on it critical and one above it
        /// unacceptable; an unassessed point gives an empty string.
        /// </summary>
        public static string FADResultString(FADResult result)
        {
            switch (result)
            {
                case FADResult.BelowLine:
                    return CommonStrings.STR_Acceptable;
                case FADResult.OnLine:
                    return CommonStrings.STR_Critical;
                case FADResult.AboveLine:
                    return CommonStrings.STR_UnAcceptable;
            }
            return string.Empty;
        }
    }
}
