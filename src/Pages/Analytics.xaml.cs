/*
 * Analytics opt-in step: shows an embedded RTF description in rtfGA, sets the OptIn and OptOut
 * radios from MyOverallGlobals.defaultGAOptIn, and opens hyperlinks through Process.Start.
 * MainWindow reads only OptIn when installing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CONNECT_Installer_Server.Pages
{
    /// <summary>
    /// Interaction logic for Analytics.xaml
    /// </summary>
    public partial class Analytics : Page
    {
        public Analytics()
        {
            InitializeComponent();
        }

        private void Page_Initialized(object sender, EventArgs e)
        {
            TextRange textRange = new TextRange(rtfGA.Document.ContentStart, rtfGA.Document.ContentEnd);
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The resource name has to match the embedded file's namespace and folder path.
            string resourceName = "CONNECT_Installer_Server.EmbeddedFiles.GADesc.rtf";
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                textRange.Load(stream, DataFormats.Rtf);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Both radios are set explicitly, so exactly one of them starts checked.
            if (MyOverallGlobals.defaultGAOptIn == true)
            {
                OptIn.IsChecked = true;
                OptOut.IsChecked = false;
            }
            else
            {
                OptIn.IsChecked = false;
                OptOut.IsChecked = true;
            }
        }

        private void Hyperlink_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            Hyperlink link = (Hyperlink)sender;
            // Opens the clicked link's NavigateUri with the system's default handler.
            Process.Start(link.NavigateUri.ToString());
        }
    }
}
