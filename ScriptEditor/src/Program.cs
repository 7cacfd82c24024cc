using System;
using System.Windows.Forms;

namespace Script_Editor
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            fMain main = new fMain();
            fErrorHandler errorHandler = new fErrorHandler(main);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(errorHandler.UnhandledThreadExceptionHandler);

            // A .lua file association passes the file as the first argument.
            if (args.Length > 0)
                main.OpenFile(System.IO.Path.GetFileName(args[0]), args[0]);

            Application.Run(main);

            // The update has been extracted when the window closed; start the new version.
            if (main.InstallUpdatesAfterClose)
                Application.Restart();
        }
    }
}
