using System.Drawing;

namespace VELVETRO.CYVAVIO.UI.Helpers
{
    /// <summary>
    /// The three diagrams shown beside a flaw's set-up panel; any may be null.
    /// </summary>
    public class FlawImages
    {
        public Image Image1 { get; set; }
        public Image Image2 { get; set; }
        public Image Image3 { get; set; }
    }
}
