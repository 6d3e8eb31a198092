/*
 * Carries the state of a report being drawn: current position, a maximum line height, styles per
 * Renderer, the title, and the DevExpress printing system whose graphics Brick returns.
 */
using DevExpress.XtraPrinting;
using System.Collections.Generic;

namespace VELVETRO.CYVAVIO.UI.DataClasses
{
    public class PrintLocation
    {
        public float XPos { get; set; }
        public float YPos { get; set; }
        public float MaxLineHeight { get; set; }
        public Dictionary<Renderer, CellStyle> Styles { get; set; }

        public PrintingSystem PrintingSystem { get; set; }
        public BrickGraphics Brick { get => PrintingSystem.Graph; }
        public string Title { get; set; }
    }
}
