/*
 * Holds the font, text and background colours and DevExpress border sides used to draw cells of
 * one kind; PrintLocation keeps these keyed by Renderer.
 */
using System.Drawing;
using DevExpress.XtraPrinting;

namespace VELVETRO.CYVAVIO.UI.DataClasses
{
    public class CellStyle
    {
        public Font TextFont { get; set; }
        public Color ForeColour { get; set; }
        public Color BackColour { get; set; }
        public BorderSide Borders { get; set; }

        public CellStyle(Font textFont, Color foreColour, Color backColour, BorderSide borders)
        {
            TextFont = textFont;
            ForeColour = foreColour;
            BackColour = backColour;
            Borders = borders;
        }
    }
}
