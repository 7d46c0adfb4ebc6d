using System.Security.Principal;
using Microsoft.Win32;
using IWshRuntimeLibrary;
using System.Windows.Controls;

namespace CONNECT_Installer_Server
{
    /// <summary>
    /// Modes the installer can be run in; each value selects which set of wizard pages applies.
    /// </summary>
    public enum runasTypes
    {
        Install,
        Uninstall,
        Update
    }

    /// <summary>
    /// Result of comparing two versions; the enum itself does not fix which side is compared with
    /// which.
    /// </summary>
    public enum updateStatusTypes
    {
        Same,
        Newer,
        Older
    }
}
