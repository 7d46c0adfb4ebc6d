/*
 * Shows the configuration folders on their own page and lets the user browse for new ones.
 * Page_Loaded fills the check boxes and text boxes from MyOverallGlobals, and each browse button
 * puts the chosen folder, ending in a backslash, into its text box. The handlers here change only
 * the page's own controls, and the organization check box shows or hides gridOrg.
 */
using System;
using System.Windows;
using System.Windows.Controls;



namespace CONNECT_Installer_Server.Pages
{
    public partial class ConfigSetup : Page
    {
        public ConfigSetup()
        {
            InitializeComponent();

        }



        private void Page_Initialized(object sender, EventArgs e)
        {

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {


            // IsChecked is set only when the flag is true, so otherwise the box keeps its initial
            // state from the XAML.
            if (MyOverallGlobals.defaultDefineCustom)
            {
                checkBox_Custom.IsChecked = true;
            }
            
            txtCustomDir.Text = MyOverallGlobals.defaultCustomDir;

            // Setting IsChecked to true raises Checked, which makes gridOrg visible.
            if (MyOverallGlobals.defaultDefineOrg)
            {
                checkBox_Org.IsChecked = true;

            }
            
            txtOrgDir.Text = MyOverallGlobals.defaultOrgDir;


            txtWorkSpace.Text = MyOverallGlobals.defaultWorkSpaceDir;
            txtWorkSet.Text = MyOverallGlobals.defaultWorkSetDir;

        }

        private void checkBox_Custom_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void checkBox_Custom_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btnCustomDir_Click(object sender, RoutedEventArgs e)
        {

            FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();
            fsd.Title = "Select Custom Configuration Directory";
            // IntPtr.Zero opens the dialog without an owner window. It returns true only when a
            // folder is picked, so a cancel leaves the text box unchanged.
            if (fsd.ShowDialog(IntPtr.Zero))
            {
                string fullPath = fsd.FileName;

                // Compares the last character. "D:\Work" becomes "D:\Work\", while a drive root
                // such as "D:\" already ends in a backslash and is left as it is.
                if (fullPath.Substring(fullPath.Length - 1) != "\\")
                {
                    fullPath = fullPath + "\\";
                }

                txtCustomDir.Text = fullPath;

            }
        }

        private void btnWorkSpace_Click(object sender, RoutedEventArgs e)
        {
            FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();
            fsd.Title = "Select SOLRIMEX Workspace Directory";
            if (fsd.ShowDialog(IntPtr.Zero))
            {
                string fullPath = fsd.FileName;

                if (fullPath.Substring(fullPath.Length - 1) != "\\")
                {
                    fullPath = fullPath + "\\";
                }

                txtWorkSpace.Text = fullPath;
            }

        }

        private void btnWorkSet_Click(object sender, RoutedEventArgs e)
        {
            FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();
            fsd.Title = "Select SOLRIMEX WorkSets Directory";
            if (fsd.ShowDialog(IntPtr.Zero))
            {
                string fullPath = fsd.FileName;

                if (fullPath.Substring(fullPath.Length - 1) != "\\")
                {
                    fullPath = fullPath + "\\";
                }

                txtWorkSet.Text = fullPath;
            }

        }

        private void btnOrgDir_Click(object sender, RoutedEventArgs e)
        {

            FolderSelect.FolderSelectDialog fsd = new FolderSelect.FolderSelectDialog();
            fsd.Title = "Select Organization Directory";
            if (fsd.ShowDialog(IntPtr.Zero))
            {
                string fullPath = fsd.FileName;

                if (fullPath.Substring(fullPath.Length - 1) != "\\")
                {
                    fullPath = fullPath + "\\";
                }

                txtOrgDir.Text = fullPath;
            }
        }

        private void checkBox_Org_Checked(object sender, RoutedEventArgs e)
        {
            gridOrg.Visibility = Visibility.Visible;
        }

        private void checkBox_Org_Unchecked(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the grid's layout space, unlike Collapsed.
            gridOrg.Visibility = Visibility.Hidden;
        }


    }
}
