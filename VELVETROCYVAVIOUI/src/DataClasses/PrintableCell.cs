/*
 * Describes one cell of a report grid. It holds the cell's row and column, section, width and
 * height as percentages, and either text or an image, with the Renderer that draws it.
 * Constructors fill the common combinations, and numeric values are stored already formatted as
 * text.
 */
using System.Diagnostics;
using System.Drawing;
using System.Xml.Serialization;

namespace VELVETRO.CYVAVIO.UI.DataClasses
{
    /// <summary>
    /// In the debugger each cell shows as its section name and text.
    /// </summary>
    [DebuggerDisplay("{SectionName} {StringToPrint}")]
    public class PrintableCell
    {
        public int Row { get; set; }
        public int Column { get; set; }
        public string SectionName { get; set; }
        public float PercentageWidth { get; set; }
        public float PercentageHeight { get; set; }
        public string StringToPrint { get; set; }
        public Image ImageToPrint { get; set; }

        public Renderer Renderer { get; set; }
        public SizeF Size { get; set; }

        /// <summary>
        /// Both flags start false; no constructor sets them.
        /// </summary>
        public bool BeginKeepWithNext { get; set; } = false;
        public bool EndKeepWithNext { get; set; } = false;

        public PrintableCell()
        {
        }

        /// <summary>
        /// Width stays 0 for cells built this way.
        /// </summary>
        public PrintableCell(int row, int column, string sectionName, string stringToPrint, Renderer renderer)
        {
            Row = row;
            Column = column;
            SectionName = sectionName;
            StringToPrint = stringToPrint;
            Renderer = renderer;
        }

        public PrintableCell(int row, int column, string sectionName, string stringToPrint, float pctwidth, Renderer renderer)
        {
            Row = row;
            Column = column;
            SectionName = sectionName;
            StringToPrint = stringToPrint;
            Renderer = renderer;
            PercentageWidth = pctwidth;
        }

        /// <summary>
        /// Chains to the numeric constructor with a width of 0.
        /// </summary>
        public PrintableCell(int row, int column, string sectionName, double cellValue, Renderer renderer) 
            : this (row, column, sectionName, cellValue, 0.0f, renderer)
        {
        }

        public PrintableCell(int row, int column, string sectionName, double cellValue, float percentageWidth, Renderer renderer)
        {
            Row = row;
            Column = column;
            SectionName = sectionName;
            // Stored with five significant digits: 3.14159265 becomes "3.1416" and 123456 becomes
            // "1.2346E+05".
            StringToPrint = cellValue.ToString("G5");
            Renderer = renderer;
            PercentageWidth = percentageWidth;
        }

        /// <summary>
        /// Image cells always use the Graphic renderer; the image name goes in StringToPrint.
        /// </summary>
        public PrintableCell(int row, int column, string sectionName, string imageName, Image imageToPrint, float percentageWidth)
        {
            Row = row;
            Column = column;
            SectionName = sectionName;
            PercentageWidth = percentageWidth;
            ImageToPrint = imageToPrint;
            StringToPrint = imageName;
            Renderer = Renderer.Graphic;
        }

        /// <summary>
        /// An image without a name gets an empty StringToPrint.
        /// </summary>
        public PrintableCell(int row, int column, string sectionName, Image imageToPrint, float percentageWidth) : this(row, column, sectionName, string.Empty, imageToPrint, percentageWidth)
        {
        }
    }
}
