/*
 * Agreement step: loads an embedded RTF licence into the rtfAgreement box and wires every
 * hyperlink in it to open through Process.Start. The agreement checkbox enables or disables
 * MainWindow's Next button through the static AppWindow. Page_Loaded sets the checkbox from
 * MyOverallGlobals.defaultAgreement.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace CONNECT_Installer_Server.Pages
{
    /// <summary>
    /// Interaction logic for Agreement.xaml
    /// </summary>
    public partial class Agreement : Page
    {
        public Agreement()
        {
            InitializeComponent();
        }

        private void Page_Initialized(object sender, EventArgs e)
        {
            // The range spans the whole document, so Load replaces all existing content with the
            // RTF.
            TextRange textRange = new TextRange(rtfAgreement.Document.ContentStart, rtfAgreement.Document.ContentEnd);
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The manifest name is the default namespace plus the folder path and file name. It
            // must match exactly for the stream to be found.
            string resourceName = "CONNECT_Installer_Server.EmbeddedFiles.Agreement.rtf";
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                textRange.Load(stream, DataFormats.Rtf);
            }

            // wire up RequestNavigate event on Hyperlink elements in document
            FlowDocument myFlowDoc = rtfAgreement.Document;
            // Steps through every content position. At a position just before an element end,
            // Parent is the element being closed, so each Hyperlink is found once and gets one
            // handler.
            TextPointer position = myFlowDoc.ContentStart;

            // loop through document
            while (position != null && position.CompareTo(myFlowDoc.ContentEnd) <= 0)
            {
                // if element is the end of a tag
                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementEnd)
                {
                    object element = position.Parent;
                    // wire navigation events for Hyperlink elements
                    if (element is System.Windows.Documents.Hyperlink)
                        (element as Hyperlink).RequestNavigate += new RequestNavigateEventHandler(HandleRequestNavigate);
                }

                // Returns null past the last position, which ends the loop.
                position = position.GetNextContextPosition(LogicalDirection.Forward);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked raises Checked or Unchecked only when the value changes, and that
            // in turn toggles btnNext.
            checkBoxAgreement.IsChecked = MyOverallGlobals.defaultAgreement;
        }

        private void HandleRequestNavigate(object sender, RequestNavigateEventArgs args)
        {
            // Hands the link's URI to the system's default handler.
            Process.Start(args.Uri.ToString());
        }

        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.AppWindow.btnNext.IsEnabled = true;
        }

        private void checkBox_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.AppWindow.btnNext.IsEnabled = false;
        }
    }
}
