using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVETRO.CYVAVIO.UI.CommandLineRunner;
using VELVETRO.CYVAVIO.UI.ViewPanels.General;

namespace VELVETRO.CYVAVIO.UI
{
    internal static class Program
    {
        /// <summary>
        /// With --run FILE the case is run without a window and the exit code tells how it went;
        /// otherwise the splash, then the main window, opening a case file given on its own.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            var options = new CommandLineOptions();
            options.Parse(args);
            if (!options.GoodToGo)
            {
                return 1;
            }
            if (options.Run)
            {
                return Runner.Run(options);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An action that fails shows its message and the program goes on.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (s, e) => ShowError(e.Exception);
            MainWindow window;
            using (var splash = new CWVSplash())
            {
                splash.Show();
                Application.DoEvents();
                window = new MainWindow(options.InFile);
            }
            // Under Mono an exception from a key (a menu reached by its keys) leaves
            // Application.Run without reaching ThreadException; the window then runs on.
            while (!window.IsDisposed)
            {
                try
                {
                    Application.Run(window);
                }
                catch (Exception ex)
                {
                    ShowError(ex);
                }
            }
            return 0;
        }

        private static void ShowError(Exception ex)
        {
            XtraMessageBox.Show(ex.Message, "Error");
        }
    }
}
