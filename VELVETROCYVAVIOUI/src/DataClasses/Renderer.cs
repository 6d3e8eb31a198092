/*
 * Kinds of report cell; each can key a CellStyle.
 */
using System;

namespace VELVETRO.CYVAVIO.UI.DataClasses
{
    public enum Renderer { Label, Number, String, Heading1, Heading2, Graphic, Header, Footer, RTF, Warning }
}
