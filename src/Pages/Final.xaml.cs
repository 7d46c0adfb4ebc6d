/*
 * Shows the finishing page and only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace CONNECT_Installer_Server.Pages
{
    public partial class Final : Page
    {
        public Final()
        {
            InitializeComponent();
        }

    }
}
