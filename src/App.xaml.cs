using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;

namespace CONNECT_Installer_Server
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Picks the mode before MainWindow is created. Windows cannot delete a running program,
        /// so an uninstall started from the installed copy runs again from a copy in the temp
        /// folder.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            Methods.startMode(e.Args);

            string program = Assembly.GetExecutingAssembly().Location;
            if (MyOverallGlobals.runas == runasTypes.Uninstall && string.Equals(Path.GetFullPath(Methods.installedProgram), program, StringComparison.OrdinalIgnoreCase))
            {
                string copy = Path.Combine(Path.GetTempPath(), Path.GetFileName(program));
                File.Copy(program, copy, true);
                Process.Start(copy, string.Join(" ", e.Args));
                Shutdown();
                return;
            }

            base.OnStartup(e);
        }
    }
}
