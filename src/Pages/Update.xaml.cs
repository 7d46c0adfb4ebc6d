/*
 * Page_Loaded puts newestVersion into the page text by turning each "version." into, for example,
 * "version 1.2.0.0.".
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace CONNECT_Installer_Server.Pages
{
    public partial class Update : Page
    {
        public Update()
        {
            InitializeComponent();
        }


        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            textBlock1.Text = textBlock1.Text.Replace("version.", "version " + MyOverallGlobals.newestVersion + ".");
        }
    }
}
