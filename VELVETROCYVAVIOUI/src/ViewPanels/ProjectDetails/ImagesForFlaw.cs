using System.Drawing;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.ProjectDetails
{
    /// <summary>
    /// Settings of the flaw diagrams.
    /// </summary>
    public static class ImagesForFlaw
    {
        /// <summary>
        /// The background behind the diagrams: the user's ImageBackgroundColour setting (a colour
        /// name or #RRGGBB), white when it is not set.
        /// </summary>
        public static Color ImageBackgroundColour()
        {
            string colour = Properties.Settings.Default.ImageBackgroundColour;
            return string.IsNullOrEmpty(colour) ? Color.White : ColorTranslator.FromHtml(colour);
        }
    }
}
