/*
 * Shows the install and sync folders and the additional-install choice from MyOverallGlobals, and
 * lets the user browse for other folders. The check box writes defaultAdditionalInstall at once.
 * configLines reads that flag to leave out the workset, custom and organization lines. The browse
 * buttons change only this page's text boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;



namespace CONNECT_Installer_Server.Pages
{
    public partial class InstallDirs : Page
    {
        public InstallDirs()
        {
            InitializeComponent();
        }


        private void Page_Initialized(object sender, EventArgs e)
        {

            // FindIndex gives -1 when no entry's DisplayVersion equals defaultORDVersion.
            int index = MyOverallGlobals.VersionList.FindIndex(x => x.DisplayVersion == MyOverallGlobals.defaultORDVersion);

        }


        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

            //set install dir return variables
            txtInstallDir.Text = MyOverallGlobals.defaultInstallDir;

            txtSyncDir.Text = MyOverallGlobals.defaultSyncDir;
            // Setting IsChecked raises Checked or Unchecked only when the value changes, and those
            // handlers write the same value back.
            chkboxAddInstall.IsChecked = MyOverallGlobals.defaultAdditionalInstall;

        }


        private void btnInstallDir_Click(object sender, RoutedEventArgs e)
        {

            FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();
            fsd.Title = "Select install Directory";
            if (fsd.ShowDialog(IntPtr.Zero))
            {
                string fullPath = fsd.FileName;

                // Ensures the path ends in a backslash, so "E:\Apps" becomes "E:\Apps\".
                if (fullPath.Substring(fullPath.Length - 1) != "\\")
                {
                    fullPath = fullPath + "\\";
                }

                txtInstallDir.Text = fullPath;
            }


        }

        private void btnSyncDir_Click(object sender, RoutedEventArgs e)
        {
            FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();
            fsd.Title = "Select location to store Sync MetaData";
            if (fsd.ShowDialog(IntPtr.Zero))
            {
                string fullPath = fsd.FileName;

                if (fullPath.Substring(fullPath.Length - 1) != "\\")
                {
                    fullPath = fullPath + "\\";
                }

                txtSyncDir.Text = fullPath;
            }
        }

        private void ChkboxAddInstall_Checked(object sender, RoutedEventArgs e)
        {

            MyOverallGlobals.defaultAdditionalInstall = true;

        }

        private void ChkboxAddInstall_Unchecked(object sender, RoutedEventArgs e)
        {
            MyOverallGlobals.defaultAdditionalInstall = false;
        }
    }
}
