/*
 * Lays out printed report pages: a style table keyed by renderer kind, page headers and footers,
 * and a flowing grid of cells. All shared state lives in the PrintLocation passed in. Its Styles
 * map must be filled by InitializeStyles before any render call reads it, and XPos, YPos and
 * MaxLineHeight act as its drawing cursor. InitDetailDocument resets that cursor. RenderCells then
 * draws cells left to right through DrawCell, which advances XPos and grows MaxLineHeight, and
 * NewLine moves YPos down by the tallest cell of the finished line. Header and footer draw through
 * the printing system's Graph into the marginal areas, while cells draw through location.Brick.
 */
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using VELVETRO.CYVAVIO.UI.DataClasses;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Font = System.Drawing.Font;
using BorderSide = DevExpress.XtraPrinting.BorderSide;

namespace VELVETRO.CYVAVIO.UI.ViewPanels.VPResults
{
    public class ReportHelpers
    {
        #region private properties
        /// <summary>
        /// Used only by DrawCell, to log when a drawn text brick's height differs from the computed
        /// cell height.
        /// </summary>
        private static readonly Common.Logging.ILog _logger = Common.Logging.LogManager.GetLogger(nameof(ReportHelpers));
        #endregion
        #region public properties
        /// <summary>
        /// Builds a fresh map with one style per Renderer value, so a lookup for any enum member
        /// succeeds. GetStyle throws for a value it has no case for, so a new Renderer member needs
        /// a matching case there or this method fails for every caller.
        /// </summary>
        public static Dictionary<Renderer, CellStyle> AllStyles()
        {
            Dictionary<Renderer, CellStyle> dict = new Dictionary<Renderer, CellStyle>();
            foreach (Renderer style in Enum.GetValues(typeof(Renderer)))
            {
                dict.Add(style, GetStyle(style));
            }
            return dict;
        }
        private static CellStyle GetStyle(Renderer style)
        {
            CellStyle cellStyle = null;
            // Every style uses Arial and a transparent background. The kinds differ only in size,
            // weight or slant, in Warning's red text and in Heading1's bottom border.
            switch (style)
            {
                case Renderer.Label: cellStyle = new CellStyle(new Font("Arial", 10.0F), Color.Black, Color.Transparent, BorderSide.None); break;
                case Renderer.Number: cellStyle = new CellStyle(new Font("Arial", 10.0F), Color.Black, Color.Transparent, BorderSide.None); break;
                case Renderer.String: cellStyle = new CellStyle(new Font("Arial", 10.0F), Color.Black, Color.Transparent, BorderSide.None); break;
                case Renderer.Heading1: cellStyle = new CellStyle(new Font("Arial", 12.0F, FontStyle.Bold), Color.Black, Color.Transparent, BorderSide.Bottom); break;
                case Renderer.Heading2: cellStyle = new CellStyle(new Font("Arial", 10.0F, FontStyle.Bold), Color.Black, Color.Transparent, BorderSide.None); break;
                case Renderer.Warning: cellStyle = new CellStyle(new Font("Arial", 10.0F, FontStyle.Bold), Color.Red, Color.Transparent, BorderSide.None); break;
                case Renderer.Graphic: cellStyle = new CellStyle(new Font("Arial", 10.0F), Color.Black, Color.Transparent, BorderSide.None); break;
                case Renderer.Header: cellStyle = new CellStyle(new Font("Arial", 7.0f, FontStyle.Italic), Color.Black, Color.Transparent, BorderSide.None); break;
                case Renderer.Footer: cellStyle = new CellStyle(new Font("Arial", 7.0f, FontStyle.Italic), Color.Black, Color.Transparent, BorderSide.None); break;
                case Renderer.RTF: cellStyle = new CellStyle(new Font("Arial", 10.0f, FontStyle.Italic), Color.Black, Color.Transparent, BorderSide.None); break;
                default: throw new NotImplementedException("Style not implemented");
            }
            return cellStyle;
        }
        /// <summary>
        /// Must run before RenderHeader, RenderFooter or RenderCells, which all index
        /// location.Styles by Renderer; it replaces any map already there.
        /// </summary>
        public static void InitializeStyles(PrintLocation location)
        {
            location.Styles = AllStyles();
        }
        public static void InitDetailDocument(PrintLocation location)
        {
            // Anchor a report to the upper left corner. 
            location.Brick.Modifier = BrickModifier.Detail;
            location.Brick.StringFormat = location.Brick.StringFormat.ChangeAlignment(StringAlignment.Near);
            // Print in the upper left corner of the page. 
            location.XPos = 0;
            location.YPos = 0;
            // Begin the printing of the active report. 
            location.MaxLineHeight = 0f;
        }
        public static void RenderHeader(PrintLocation location)
        {
            // Setting the shared Graph to the marginal header modifier routes the bricks below to
            // the page header area rather than the detail area.
            BrickGraphics gr = location.PrintingSystem.Graph;
            gr.Modifier = BrickModifier.MarginalHeader;
            gr.Font = location.Styles[Renderer.Header].TextFont;
            gr.BackColor = location.Styles[Renderer.Header].BackColour;
            // Obtain the page header's rectangle.
            RectangleF pageRect = new RectangleF(0, 0, 0, gr.Font.Height);
            // Output the printing date/time at the report header's left.
            using (PageInfoBrick brick = gr.DrawPageInfo(PageInfo.DateTime, "{0:MMMM dd yyyy}", Color.Black, pageRect, BorderSide.None))
            {
                // This brick must be aligned to the left side of the client page's area.
                brick.Alignment = BrickAlignment.Near;
                // The rectangle has zero width, so AutoWidth is what sizes each page-info brick to
                // its text.
                brick.AutoWidth = true;
            }
            // Output the page number at the report header's right.
            using (PageInfoBrick brick = gr.DrawPageInfo(PageInfo.NumberOfTotal, "Page {0} of {1}", Color.Black, pageRect, BorderSide.None))
            {
                // This brick must be aligned to the right side of the client page's area.
                brick.Alignment = BrickAlignment.Far;
                brick.AutoWidth = true;
            }
            // For the page header's title:
            SizeF titleSize = gr.MeasureString(location.Title);
            // Centres by offset: a page width of 600 and a title width of 200 give a left edge of
            // (600 - 200) / 2 = 200.
            RectangleF rect = new RectangleF((gr.ClientPageSize.Width - titleSize.Width) / 2, 0, titleSize.Width, titleSize.Height);
            // Draw the title and align it at the center within the client page's area.
            using (TextBrick brick = gr.DrawString(
                                                   location.Title,
                                                   Color.Black,
                                                   rect,
                                                   BorderSide.None))
            {
                brick.HorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            }
        }
        public static void RenderFooter(PrintLocation location, string _filename)
        {
            BrickGraphics gr = location.PrintingSystem.Graph;
            gr.Modifier = BrickModifier.MarginalFooter;
            gr.Font = location.Styles[Renderer.Footer].TextFont;
            gr.BackColor = location.Styles[Renderer.Footer].BackColour;
            // Without a filename the block ends with an empty line, so both variants have the same
            // number of lines.
            string title = $"Sample Engineering Ltd, 1 Example Road, Exampletown, EX1 2AB, UK{Environment.NewLine}Tel:+00(0000) 000000, Email: reports@mail.example{Environment.NewLine}{Environment.NewLine}{string.Empty}";
            if (!string.IsNullOrEmpty(_filename))
            {
                title = $"Sample Engineering Ltd, 1 Example Road, Exampletown, EX1 2AB, UK{Environment.NewLine}Tel:+00(0000) 000000, Email: reports@mail.example{Environment.NewLine}{Environment.NewLine}{_filename}";
            }
            float titleWidth, titleHeight;
            titleHeight = gr.MeasureString(title).Height;
            titleWidth = gr.MeasureString(title).Width;
            float width = gr.MeasureString(title).Width;
            // Text wider than the printable width is re-measured wrapped at that width, so the
            // rectangle gets the wrapped text's taller height.
            if (width > gr.ClientPageSize.Width)
            {
                titleHeight = gr.MeasureString(title, (int)Math.Ceiling(gr.ClientPageSize.Width)).Height;
                titleWidth = gr.MeasureString(title, (int)Math.Ceiling(gr.ClientPageSize.Width)).Width;
            }
            // For the page footer's title:
            RectangleF rect = new RectangleF(0, 0, titleWidth, titleHeight);
            // Draw the title and align it to the left within the client page's area.
            using (TextBrick brick = gr.DrawString(
                                                   title,
                                                   Color.Black,
                                                   rect,
                                                   BorderSide.None))
            {
                brick.HorzAlignment = DevExpress.Utils.HorzAlignment.Near;
            }
            // Output the copyright notice. This text must be aligned to the right side 
            // of the client page's area.
            string info = GetAssemblyAttribute<AssemblyCopyrightAttribute>(a => a.Copyright);
            // Right-aligns by putting the left edge at the page width minus the text width; for
            // example, 600 and 150 give 450. The top is 0, the same as the contact block.
            rect = new RectangleF(gr.ClientPageSize.Width - gr.MeasureString(info).Width, // left
                                  0,                                                      // top
                                  gr.MeasureString(info).Width,                           // width
                                  gr.MeasureString(info).Height);                         // height
            using (TextBrick brick = gr.DrawString(
                                                   info,
                                                   Color.Black,
                                                   rect,
                                                   BorderSide.None))
            {
                brick.HorzAlignment = HorzAlignment.Far;
            }
        }
        /// <summary>
        /// Cells must arrive ordered by Row. Each change of Row from the previous cell starts
        /// exactly one new line, however large the jump, and a null array draws nothing. For rows
        /// 0, 0 and 1, two cells go on the first line and one below.
        /// </summary>
        public static void RenderCells(PrintableCell[] cells, PrintLocation location)
        {
            if (cells == null)
            {
                return;
            }
            // Starts at 0, so a first cell on row 0 draws without a line break, while a first cell
            // on any other row triggers NewLine first.
            int row = 0;
            Array.ForEach(cells, cell =>
            {
                if (cell.Row != row)
                {
                    NewLine(location);
                    row = cell.Row;
                }
                // The drawn size is written back to the cell so callers can read it.
                cell.Size = DrawCell(cell.StringToPrint, cell, location);
            });
        }
        /// <summary>
        /// Draws one cell at the cursor after choosing its size, then advances XPos and raises
        /// MaxLineHeight for the next NewLine.
        /// </summary>
        private static SizeF DrawCell(string text, PrintableCell c, PrintLocation location)
        {
            BrickGraphics gr = location.Brick;
            // Percentages are fractions of the printable page: 0.5 of a 600-wide page gives 300. A
            // zero percentage means the cell is sized to its text plus one border width on each
            // side.
            float cellWidth = c.PercentageWidth * gr.ClientPageSize.Width;
            float cellHeight = c.PercentageHeight * gr.ClientPageSize.Height;
            
            gr.Font = location.Styles[c.Renderer].TextFont;
            gr.BackColor = location.Styles[c.Renderer].BackColour;
            if (cellWidth == 0) cellWidth = gr.MeasureString(text).Width + gr.BorderWidth * 2;
            if (cellHeight == 0) cellHeight = gr.MeasureString(text).Height + gr.BorderWidth*2;
            
            SizeF textSize = gr.MeasureString(text);
            // Text wider than the whole page takes the full page width, and its height is that of
            // the text wrapped to that width.
            if (gr.ClientPageSize.Width < textSize.Width)
            {
                cellWidth = gr.ClientPageSize.Width;
                cellHeight = gr.MeasureString(text, (int)Math.Ceiling(cellWidth)).Height;
            }
            // Clamps the width to the space left on the line: at XPos 450 on a 600-wide page, the
            // cell gets at most 150.
            cellWidth = Math.Min(cellWidth, gr.ClientPageSize.Width - location.XPos);

            // BeginKeepWithNext and EndKeepWithNext bracket a run of cells in one union rectangle
            // on the brick graphics, so those cells are grouped.
            if (c.BeginKeepWithNext)
            {
                gr.BeginUnionRect();
            }
            // Heading1 cells are made 5 units taller than their measured height.
            if (c.Renderer == Renderer.Heading1)
            {
                cellHeight += 5;
            }
            if (c.Renderer == Renderer.Graphic)
            {
                if (c.ImageToPrint != null)
                {
                    // Height follows the image's aspect ratio at the cell width: a 600 by 400
                    // image in a 300-wide cell is 200 high. A Graphic cell with no image draws
                    // nothing but still advances the cursor.
                    cellHeight = cellWidth / c.ImageToPrint.Width * c.ImageToPrint.Height;
                    gr.DrawImage(c.ImageToPrint, 
                                 new RectangleF(location.XPos, 
                                                location.YPos,
                                                cellWidth, 
                                                cellHeight), 
                                 location.Styles[c.Renderer].Borders, 
                                 location.Styles[c.Renderer].BackColour);
                }
            }
            else if (c.Renderer == Renderer.RTF)
            {
                using (RichEditControl richEditControl = new RichEditControl())
                {
                    // RTF font sizes are in half-points, so \fs32 (16 pt) and \fs44 (22 pt) both
                    // become \fs20 (10 pt); other sizes pass through unchanged.
                    text = text.Replace("\\fs32", "\\fs20");
                    text = text.Replace("\\fs44", "\\fs20");
                    richEditControl.RtfText = text;
                }

                // The adjusted RTF is drawn as a borderless, transparent rich-text brick at the
                // cursor, as wide as the cell.
                RichTextBrick richTextBrick = new RichTextBrick();
                richTextBrick.Rect = new RectangleF(location.XPos, location.YPos, cellWidth, 20);
                richTextBrick.BorderWidth = 0;
                richTextBrick.BackColor = Color.Transparent;
                richTextBrick.RtfText = text;
                gr.DrawBrick(richTextBrick);
            }
            else
            {
                // Text too wide for the cell but narrower than the page is wrapped to the cell
                // width and takes that height. Text wider than the page already got its wrapped
                // height above.
                if ((text != null) && gr.MeasureString(text).Width>cellWidth)
                {
                  if(textSize.Width<gr.ClientPageSize.Width)  
                    cellHeight = gr.MeasureString(text, (int)Math.Ceiling(cellWidth)).Height;
                }
                using (TextBrick brick = gr.DrawString(text, location.Styles[c.Renderer].ForeColour, new RectangleF(location.XPos, location.YPos, cellWidth, cellHeight), location.Styles[c.Renderer].Borders))
                {
                    // A brick height that differs from cellHeight is only logged; the cursor still
                    // advances by cellHeight.
                    if (brick.Size.Height != cellHeight)
                        _logger.Debug("Mismatching height");
                }
            }
            // Keeps the tallest cell on the line, so NewLine moves below every cell drawn on it.
            location.MaxLineHeight = Math.Max(location.MaxLineHeight, cellHeight);

            location.XPos += cellWidth;

            if (c.EndKeepWithNext)
            {
                gr.EndUnionRect();
            }
            return new SizeF(cellWidth, cellHeight);
        }
        /// <summary>
        /// Returns to the left edge, moves down by the tallest cell of the line just finished, then
        /// zeroes that height, so two calls in a row move down only once.
        /// </summary>
        public static void NewLine(PrintLocation _location)
        {
            _location.XPos = 0;
            _location.YPos += _location.MaxLineHeight;
            _location.MaxLineHeight = 0;
        }
        private static string GetAssemblyAttribute<T>(Func<T, string> value) where T : Attribute
        {
            T attribute = (T)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(T));
            return value.Invoke(attribute);
        }
        public static string GetApplicationTitle()
        {
            Version fv = Assembly.GetCallingAssembly().GetName().Version;
            return $"{GetAssemblyAttribute<AssemblyTitleAttribute>(a => a.Title)}.{fv.Minor} R{fv.Revision}";
        }
        #endregion
    }
}
