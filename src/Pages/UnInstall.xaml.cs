/*
 * Ties the two uninstall choices to MyOverallGlobals. Page_Loaded copies defaultPurgeSync and
 * defaultRemovecfg into the check boxes, and each handler writes its box back at once, so
 * Methods.uninstall sees the last state.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace CONNECT_Installer_Server.Pages
{
    public partial class UnInstall : Page
    {
        public UnInstall()
        {
            InitializeComponent();
        }

        private void Page_Initialized(object sender, EventArgs e)
        {

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

            checkBoxPurge.IsChecked = MyOverallGlobals.defaultPurgeSync;

            checkBoxRemovecfg.IsChecked = MyOverallGlobals.defaultRemovecfg; 

        }

        private void checkBoxPurge_Checked(object sender, RoutedEventArgs e)
        {
            MyOverallGlobals.defaultPurgeSync = true;
        }

        private void checkBoxPurge_Unchecked(object sender, RoutedEventArgs e)
        {
            MyOverallGlobals.defaultPurgeSync = false;
        }

        private void checkBoxRemovecfg_Checked(object sender, RoutedEventArgs e)
        {
            MyOverallGlobals.defaultRemovecfg = true;
        }

        private void checkBoxRemovecfg_Unchecked(object sender, RoutedEventArgs e)
        {
            MyOverallGlobals.defaultRemovecfg = false;
        }
    }
}
