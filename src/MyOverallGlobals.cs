/*
 * Holds the installer's shared settings as static fields and runs the install, update and
 * uninstall work against them. startMode reads the uninstall registry entry and the command line
 * to choose runas and to restore the install and sync folders. The pages then change the default
 * fields, and install, update or uninstall reads them, writes a report to strResults and returns
 * it or a success flag. install writes the registry values that startMode and update later read,
 * so the key name, the value names and the version format tie the three modes together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using Microsoft.Win32;
using IWshRuntimeLibrary;
using System.Windows.Controls;

namespace CONNECT_Installer_Server
{
    /// <summary>
    /// Chosen by startMode.
    /// </summary>
    public enum runasTypes
    {
        Install,
        Uninstall,
        Update
    }

    /// <summary>
    /// Returned by compareVersions. Older means the installed version is lower than this
    /// installer's.
    /// </summary>
    public enum updateStatusTypes
    {
        Same,
        Newer,
        Older
    }

    /// <summary>
    /// A version the installer knows of; InstallDirs looks one up by DisplayVersion.
    /// </summary>
    public class VersionInfo
    {
        public string DisplayVersion { get; set; }
    }

    /// <summary>
    /// State shared by MainWindow, the pages and Methods. Folders keep a trailing backslash.
    /// </summary>
    public static class MyOverallGlobals
    {
        /// <summary>
        /// Stays Install until startMode sets it.
        /// </summary>
        public static runasTypes runas = runasTypes.Install;

        public static bool defaultAgreement = false;
        public static bool defaultGAOptIn = false;
        public static string defaultInstallDir = @"C:\Program Files\CONNECT_Installer_Server\";
        public static string defaultSyncDir = @"C:\ProgramData\CONNECT_Installer_Server\Sync\";
        public static bool defaultAdditionalInstall = false;
        public static string defaultWorkSpaceDir = @"C:\ProgramData\CONNECT_Installer_Server\WorkSpaces\";
        public static string defaultWorkSetDir = @"C:\ProgramData\CONNECT_Installer_Server\WorkSets\";
        public static bool defaultDefineCustom = false;
        public static string defaultCustomDir = @"C:\ProgramData\CONNECT_Installer_Server\Custom\";
        public static bool defaultDefineOrg = false;
        public static string defaultOrgDir = @"C:\ProgramData\CONNECT_Installer_Server\Organization\";
        public static bool defaultPurgeSync = false;
        public static bool defaultRemovecfg = false;

        /// <summary>
        /// Report of the last install, update or uninstall run. Each run replaces it rather than
        /// appending to it.
        /// </summary>
        public static string strResults = "";

        /// <summary>
        /// The version this installer carries.
        /// </summary>
        public static string newestVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// InstallDirs looks defaultORDVersion up in VersionList. The list starts empty, so that
        /// lookup finds nothing unless something fills the list first.
        /// </summary>
        public static string defaultORDVersion = "";
        public static List<VersionInfo> VersionList = new List<VersionInfo>();
    }

    /// <summary>
    /// The work of the three modes, and the choice of mode at the start. No WPF type is used here.
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// The key is under HKEY_LOCAL_MACHINE, so writing or deleting it needs administrator
        /// rights. Its DisplayName and UninstallString values make Windows list the program among
        /// installed programs.
        /// </summary>
        private const string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\CONNECT_Installer_Server";
        private const string programFile = "CONNECT_Installer_Server.exe";
        private const string configFile = "CONNECT_Installer_Server.cfg";
        private const string shortcutFile = "CONNECT_Installer_Server.lnk";

        /// <summary>
        /// Rebuilt on every read, so a folder set later by startMode or a page moves it. The
        /// default folder gives C:\Program
        /// Files\CONNECT_Installer_Server\CONNECT_Installer_Server.exe.
        /// </summary>
        internal static string installedProgram
        {
            get { return Path.Combine(MyOverallGlobals.defaultInstallDir, programFile); }
        }

        private static string configPath
        {
            get { return Path.Combine(MyOverallGlobals.defaultInstallDir, configFile); }
        }

        /// <summary>
        /// The desktop of the user running the installer, so an uninstall run by another user looks
        /// on that user's desktop.
        /// </summary>
        private static string shortcutPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), shortcutFile); }
        }

        /// <summary>
        /// Sets runas, and the install and sync folders of an existing installation, from the
        /// registry entry and the start's arguments.
        /// </summary>
        public static void startMode(string[] args)
        {
            // A null key means no installation is registered. In that case the default folders
            // stay as they are.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKey))
            {
                if (key != null)
                {
                    // When a value is missing, GetValue returns the second argument, so the
                    // current default is kept.
                    MyOverallGlobals.defaultInstallDir = (string)key.GetValue("InstallLocation", MyOverallGlobals.defaultInstallDir);
                    MyOverallGlobals.defaultSyncDir = (string)key.GetValue("SyncDir", MyOverallGlobals.defaultSyncDir);
                }

                // The switch wins over the version check and matches in any case, for example
                // "/UNINSTALL". It selects Uninstall even when no key exists.
                if (args.Any(a => a.Equals("/uninstall", StringComparison.OrdinalIgnoreCase)))
                {
                    MyOverallGlobals.runas = runasTypes.Uninstall;
                }
                else if (key != null && compareVersions((string)key.GetValue("DisplayVersion"), MyOverallGlobals.newestVersion) == updateStatusTypes.Older)
                {
                    MyOverallGlobals.runas = runasTypes.Update;
                }
                else
                {
                    MyOverallGlobals.runas = runasTypes.Install;
                }
            }
        }

        /// <summary>
        /// Tells whether installed is Older, Newer or the Same as newest.
        /// </summary>
        private static updateStatusTypes compareVersions(string installed, string newest)
        {
            int result = new Version(installed).CompareTo(new Version(newest));
            if (result < 0)
            {
                return updateStatusTypes.Older;
            }
            return result > 0 ? updateStatusTypes.Newer : updateStatusTypes.Same;
        }

        /// <summary>
        /// Runs its steps in order and adds a report line after each one succeeds. On an exception
        /// the steps already done are not undone, and the report ends with the error message.
        /// Returns the same text it stores in strResults.
        /// </summary>
        public static string install()
        {
            List<string> done = new List<string>();
            try
            {
                // CreateDirectory does nothing when the folder already exists, so a reinstall
                // passes this step.
                Directory.CreateDirectory(MyOverallGlobals.defaultInstallDir);
                done.Add("Created the install folder " + MyOverallGlobals.defaultInstallDir);
                Directory.CreateDirectory(MyOverallGlobals.defaultSyncDir);
                done.Add("Created the sync folder " + MyOverallGlobals.defaultSyncDir);

                // Copies the running executable. The overwrite flag lets a reinstall replace an
                // existing copy.
                File.Copy(Assembly.GetExecutingAssembly().Location, installedProgram, true);
                done.Add("Copied the program to " + installedProgram);

                // Overwrites any existing configuration file with the current choices.
                File.WriteAllLines(configPath, configLines());
                done.Add("Wrote the configuration file " + configPath);

                // CreateSubKey opens the key for writing, or creates it, so a reinstall overwrites
                // each value.
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstallKey))
                {
                    key.SetValue("DisplayName", "CONNECT Installer Server");
                    key.SetValue("DisplayVersion", MyOverallGlobals.newestVersion);
                    key.SetValue("Publisher", "NORVERIO");
                    key.SetValue("InstallLocation", MyOverallGlobals.defaultInstallDir);
                    // The quotes keep a path with spaces as one argument. The "/uninstall" switch
                    // is what startMode looks for.
                    key.SetValue("UninstallString", "\"" + installedProgram + "\" /uninstall");
                    // A custom value that startMode reads back into defaultSyncDir.
                    key.SetValue("SyncDir", MyOverallGlobals.defaultSyncDir);
                }
                done.Add("Registered version " + MyOverallGlobals.newestVersion);

                // The shortcut object only exists in memory until Save writes the .lnk file.
                WshShell shell = new WshShell();
                IWshShortcut shortcut = shell.CreateShortcut(shortcutPath);
                shortcut.Description = "CONNECT Installer Server";
                shortcut.TargetPath = installedProgram;
                shortcut.WorkingDirectory = MyOverallGlobals.defaultInstallDir;
                shortcut.Save();
                done.Add("Created the desktop shortcut " + shortcutPath);
            }
            catch (Exception ex)
            {
                done.Add("The install failed: " + ex.Message);
            }
            MyOverallGlobals.strResults = string.Join(Environment.NewLine, done);
            return MyOverallGlobals.strResults;
        }

        /// <summary>
        /// One NAME = value line each; an additional install leaves out what ConfigSetup hides.
        /// </summary>
        private static List<string> configLines()
        {
            // Bools are written as True or False. An additional install writes only the SYNC_DIR,
            // ANALYTICS_OPTIN and WORKSPACE_DIR lines. Otherwise WORKSETS_DIR follows, and the
            // custom and organization lines are added only when their flags are set.
            List<string> lines = new List<string>();
            lines.Add("SYNC_DIR = " + MyOverallGlobals.defaultSyncDir);
            lines.Add("ANALYTICS_OPTIN = " + MyOverallGlobals.defaultGAOptIn);
            lines.Add("WORKSPACE_DIR = " + MyOverallGlobals.defaultWorkSpaceDir);
            if (!MyOverallGlobals.defaultAdditionalInstall)
            {
                lines.Add("WORKSETS_DIR = " + MyOverallGlobals.defaultWorkSetDir);
                if (MyOverallGlobals.defaultDefineCustom)
                {
                    lines.Add("CUSTOM_CONFIG_DIR = " + MyOverallGlobals.defaultCustomDir);
                }
                if (MyOverallGlobals.defaultDefineOrg)
                {
                    lines.Add("ORGANIZATION_DIR = " + MyOverallGlobals.defaultOrgDir);
                }
            }
            return lines;
        }

        /// <summary>
        /// Replaces only the executable and DisplayVersion. The configuration file, the shortcut
        /// and the other registry values are left as they are. Returns false, with the reason in
        /// strResults, when nothing is registered or a step throws.
        /// </summary>
        public static bool update()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKey, true))
                {
                    if (key == null)
                    {
                        MyOverallGlobals.strResults = "The update failed: no installation was found.";
                        return false;
                    }
                    // The copy comes first, so a copy that throws leaves the old DisplayVersion
                    // registered.
                    File.Copy(Assembly.GetExecutingAssembly().Location, installedProgram, true);
                    key.SetValue("DisplayVersion", MyOverallGlobals.newestVersion);
                }
                MyOverallGlobals.strResults = "Updated " + installedProgram + " to version " + MyOverallGlobals.newestVersion + ".";
                return true;
            }
            catch (Exception ex)
            {
                MyOverallGlobals.strResults = "The update failed: " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes the program, the shortcut and the registry entry, then the configuration file
        /// and sync folder if chosen, and last the install folder if it is empty. On an exception
        /// it stops, keeps the lines for the steps already done, and returns false.
        /// </summary>
        public static bool uninstall()
        {
            List<string> done = new List<string>();
            bool success = true;
            try
            {
                // File.Delete does not throw when the file is already gone.
                File.Delete(installedProgram);
                done.Add("Removed the program " + installedProgram);
                File.Delete(shortcutPath);
                done.Add("Removed the desktop shortcut " + shortcutPath);
                // With false as the second argument, a missing key does not throw.
                Registry.LocalMachine.DeleteSubKey(uninstallKey, false);
                done.Add("Removed the registry entry");

                if (MyOverallGlobals.defaultRemovecfg)
                {
                    File.Delete(configPath);
                    done.Add("Removed the configuration file " + configPath);
                }
                else
                {
                    done.Add("Kept the configuration file " + configPath);
                }

                // Deletes recursively, so everything inside the sync folder goes with it.
                if (MyOverallGlobals.defaultPurgeSync && Directory.Exists(MyOverallGlobals.defaultSyncDir))
                {
                    Directory.Delete(MyOverallGlobals.defaultSyncDir, true);
                    done.Add("Removed the sync folder " + MyOverallGlobals.defaultSyncDir);
                }
                else
                {
                    done.Add("Kept the sync folder " + MyOverallGlobals.defaultSyncDir);
                }

                // The delete is not recursive, so the folder goes only when it is empty. A kept
                // configuration file keeps the folder.
                if (!Directory.EnumerateFileSystemEntries(MyOverallGlobals.defaultInstallDir).Any())
                {
                    Directory.Delete(MyOverallGlobals.defaultInstallDir);
                    done.Add("Removed the install folder " + MyOverallGlobals.defaultInstallDir);
                }
                else
                {
                    done.Add("Kept the install folder " + MyOverallGlobals.defaultInstallDir);
                }
            }
            catch (Exception ex)
            {
                done.Add("The uninstall failed: " + ex.Message);
                success = false;
            }
            MyOverallGlobals.strResults = string.Join(Environment.NewLine, done);
            return success;
        }
    }
}
