// Stand-in for DevExpress.XtraRichEdit (DevExpress WinForms can't be had here): the rich text
// editor is a WinForms RichTextBox.
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    public class RichEditControl : RichTextBox
    {
        public string RtfText
        {
            get { return Rtf; }
            set { Rtf = value; }
        }
    }
}
