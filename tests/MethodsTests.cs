/*
 * Exercises the installer's Methods in a sandbox. A class fixture points Mono's registry and
 * desktop at one temporary folder, and each test gets its own subfolder through the default values
 * in MyOverallGlobals, which Methods reads as the pages' choices. Tests call install, update,
 * startMode and uninstall, then check the copied program, the configuration lines, the uninstall
 * registry key and the desktop shortcut. The update and uninstall tests call startMode first,
 * before the operation itself. The registry key and shortcut sit at fixed paths shared by every
 * test, so each test's Dispose removes them.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace CONNECT_Installer_Server.Tests
{
    /// <summary>
    /// Keeps the tests away from the machine's own registry and desktop: Mono reads
    /// MONO_REGISTRY_PATH and XDG_DESKTOP_DIR when first asked, and HOME only at its start.
    /// </summary>
    public class SandboxFixture : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits with no dashes, so each fixture gets a folder of
        /// its own under the temp path.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "installer-tests-" + Guid.NewGuid().ToString("N"));

        public SandboxFixture()
        {
            // The shortcut is saved into this folder, and writing a file fails when its folder
            // does not exist.
            Directory.CreateDirectory(Path.Combine(Root, "Desktop"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(Root, "Desktop"));
        }

        public void Dispose()
        {
            // The recursive delete takes the registry store, the desktop and every test's folder
            // with it.
            Directory.Delete(Root, true);
        }
    }

    public class MethodsTests : IClassFixture<SandboxFixture>, IDisposable
    {
        /// <summary>
        /// Install writes this key and uninstall deletes it.
        /// </summary>
        private const string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\CONNECT_Installer_Server";
        private readonly string dir;
        private readonly string shortcut;

        public MethodsTests(SandboxFixture sandbox)
        {
            // xUnit builds a new instance for each test, so each test gets a fresh folder. The
            // trailing "/" lets paths be joined by plain concatenation, as in dir + "install/".
            dir = Path.Combine(sandbox.Root, Guid.NewGuid().ToString("N")) + "/";
            shortcut = Path.Combine(sandbox.Root, "Desktop", "CONNECT_Installer_Server.lnk");
            // What the pages hold when the user keeps or types these values.
            MyOverallGlobals.defaultGAOptIn = true;
            MyOverallGlobals.defaultInstallDir = dir + "install/";
            MyOverallGlobals.defaultSyncDir = dir + "sync/";
            MyOverallGlobals.defaultAdditionalInstall = false;
            MyOverallGlobals.defaultWorkSpaceDir = dir + "workspace/";
            MyOverallGlobals.defaultWorkSetDir = dir + "worksets/";
            MyOverallGlobals.defaultDefineCustom = true;
            MyOverallGlobals.defaultCustomDir = dir + "custom/";
            MyOverallGlobals.defaultDefineOrg = false;
            MyOverallGlobals.defaultOrgDir = dir + "org/";
        }

        public void Dispose()
        {
            // Passing false means no exception when a test never created the key, as in the failed
            // install.
            Registry.LocalMachine.DeleteSubKeyTree(uninstallKey, false);
            File.Delete(shortcut);
        }

        /// <summary>
        /// The assembly holding Methods is the file install copies, so its bytes must match the
        /// installed program.
        /// </summary>
        private static string program
        {
            get { return Assembly.GetAssembly(typeof(Methods)).Location; }
        }

        private string[] config()
        {
            return File.ReadAllLines(dir + "install/CONNECT_Installer_Server.cfg");
        }

        [Fact]
        public void Install_LeavesProgramConfigurationRegistryEntryAndShortcut()
        {
            string result = Methods.install();

            Assert.Equal(MyOverallGlobals.strResults, result);
            string installed = dir + "install/CONNECT_Installer_Server.exe";
            Assert.Equal(File.ReadAllBytes(program), File.ReadAllBytes(installed));
            Assert.True(Directory.Exists(dir + "sync/"));
            // AdditionalInstall false with DefineCustom true gives WORKSETS_DIR and
            // CUSTOM_CONFIG_DIR. DefineOrg false adds no ORG line.
            Assert.Equal(new[] {
                "SYNC_DIR = " + dir + "sync/",
                "ANALYTICS_OPTIN = True",
                "WORKSPACE_DIR = " + dir + "workspace/",
                "WORKSETS_DIR = " + dir + "worksets/",
                "CUSTOM_CONFIG_DIR = " + dir + "custom/" }, config());
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKey))
            {
                Assert.Equal(MyOverallGlobals.newestVersion, key.GetValue("DisplayVersion"));
                Assert.Equal("NORVERIO", key.GetValue("Publisher"));
                Assert.Equal(dir + "install/", key.GetValue("InstallLocation"));
                Assert.Equal("\"" + installed + "\" /uninstall", key.GetValue("UninstallString"));
                Assert.Equal(dir + "sync/", key.GetValue("SyncDir"));
                Assert.NotNull(key.GetValue("DisplayName"));
            }
            Assert.Contains("TargetPath=" + installed, File.ReadAllLines(shortcut));
        }

        [Fact]
        public void Install_Additional_LeavesTheHiddenFoldersOutOfTheConfiguration()
        {
            // With AdditionalInstall true, WORKSETS_DIR and CUSTOM_CONFIG_DIR drop out even though
            // DefineCustom is still true. DefineOrg true still adds no ORG line.
            MyOverallGlobals.defaultAdditionalInstall = true;
            MyOverallGlobals.defaultDefineOrg = true;

            Methods.install();

            Assert.Equal(new[] { "SYNC_DIR = " + dir + "sync/", "ANALYTICS_OPTIN = True", "WORKSPACE_DIR = " + dir + "workspace/" }, config());
        }

        [Fact]
        public void Install_ThatCannotCreateItsFolder_ReportsTheFailureAndRegistersNothing()
        {
            Directory.CreateDirectory(dir);
            // A plain file named "file" sits where install needs a folder, so creating dir +
            // "file/install/" fails.
            File.WriteAllText(dir + "file", "");
            MyOverallGlobals.defaultInstallDir = dir + "file/install/";

            string result = Methods.install();

            Assert.Contains("The install failed", result);
            Assert.Null(Registry.LocalMachine.OpenSubKey(uninstallKey));
            Assert.False(File.Exists(shortcut));
        }

        [Fact]
        public void Update_FromAnOlderEntry_ReplacesTheProgramAndTheVersion()
        {
            Directory.CreateDirectory(dir + "install/");
            File.WriteAllText(dir + "install/CONNECT_Installer_Server.exe", "old");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstallKey))
            {
                key.SetValue("DisplayVersion", "0.9");
                key.SetValue("InstallLocation", dir + "install/");
                key.SetValue("SyncDir", dir + "sync/");
            }
            // The default now points elsewhere, yet the program is replaced in the registered
            // folder, so update takes the location from the entry's InstallLocation.
            MyOverallGlobals.defaultInstallDir = "elsewhere/";

            Methods.startMode(new string[0]);
            Assert.Equal(runasTypes.Update, MyOverallGlobals.runas);
            Assert.True(Methods.update());

            Assert.Equal(File.ReadAllBytes(program), File.ReadAllBytes(dir + "install/CONNECT_Installer_Server.exe"));
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(uninstallKey))
            {
                Assert.Equal(MyOverallGlobals.newestVersion, key.GetValue("DisplayVersion"));
            }
            Assert.Contains(MyOverallGlobals.newestVersion, MyOverallGlobals.strResults);
        }

        [Fact]
        public void StartMode_GivesInstallWithoutAnOlderEntryAndUninstallWhenAsked()
        {
            Methods.startMode(new string[0]);
            Assert.Equal(runasTypes.Install, MyOverallGlobals.runas);

            Methods.install();
            // After a full install, the entry holds the newest version. startMode still gives
            // Install and restores defaultInstallDir from the entry.
            MyOverallGlobals.defaultInstallDir = "elsewhere/";
            Methods.startMode(new string[0]);
            Assert.Equal(runasTypes.Install, MyOverallGlobals.runas);
            Assert.Equal(dir + "install/", MyOverallGlobals.defaultInstallDir);

            Methods.startMode(new[] { "/uninstall" });
            Assert.Equal(runasTypes.Uninstall, MyOverallGlobals.runas);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Uninstall_RemovesTheInstallAndKeepsOrRemovesTheConfigurationAndSyncFolder(bool remove)
        {
            Methods.install();
            File.WriteAllText(dir + "sync/metadata", "");
            // The default no longer names the sync folder, so uninstall can only find it through
            // the entry's SyncDir value.
            MyOverallGlobals.defaultSyncDir = "elsewhere/";
            Methods.startMode(new[] { "/uninstall" });
            MyOverallGlobals.defaultPurgeSync = remove;
            MyOverallGlobals.defaultRemovecfg = remove;

            // The same flags drive both outcomes: both false keeps the configuration and sync
            // data, both true removes them.
            Assert.True(Methods.uninstall());

            Assert.False(File.Exists(dir + "install/CONNECT_Installer_Server.exe"));
            Assert.False(File.Exists(shortcut));
            Assert.Null(Registry.LocalMachine.OpenSubKey(uninstallKey));
            Assert.Equal(!remove, File.Exists(dir + "install/CONNECT_Installer_Server.cfg"));
            Assert.Equal(!remove, File.Exists(dir + "sync/metadata"));
            // The install folder survives only while the kept configuration file is still in it.
            Assert.Equal(!remove, Directory.Exists(dir + "install/"));
        }
    }
}
