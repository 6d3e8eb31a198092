/*
 * Panels that supply their content as report cells implement this.
 */
using VELVETRO.CYVAVIO.UI.DataClasses;

namespace VELVETRO.CYVAVIO.UI.ViewPanels
{
    public interface IPrintablePanel
    {
        PrintableCell[] PrintCells();
    }
}
