/*
 * Turns rich text into plain text. IsRichText looks for an RTF header. StripRTF loads any string
 * that has one into a temporary WinForms RichTextBox and reads back its Text. Every other string
 * comes back unchanged.
 */
using System;
using System.Windows.Forms;

namespace VELVETRO.CYVAVIO.BasicUtilities
{
    public class StringConversion
    {
        public static string StripRTF(string rtfString)
        {
            string result = rtfString;
            try
            {
                if (IsRichText(rtfString))
                {
                    using (RichTextBox rtfCon = new RichTextBox())
                    {
                        rtfCon.Rtf = rtfString;
                        result = rtfCon.Text;
                    }

                }
                else
                {
                    result = rtfString;
                }
            }
            catch
            {
                throw;
            }

            return result;
        }

        public static bool IsRichText(string testString)
        {
            // Leading whitespace is ignored, and null returns false, so StripRTF hands a null
            // input straight back.
            if (testString != null && testString.Trim().StartsWith("{\\rtf"))
            {
                return true;
            }

            return false;
        }
    }
}
