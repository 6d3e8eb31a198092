// Stand-in for DevExpress.XtraSplashScreen (DevExpress WinForms can't be had here): a borderless
// form shown while the program starts.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreen : Form
    {
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>Commands sent to the splash screen while it is shown; it takes none.</summary>
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }
}
