/*
 * Shows the welcome page and only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CONNECT_Installer_Server.Pages
{
    public partial class Welcome : Page
    {

        public Welcome()
        {
            InitializeComponent();
        }

    }
}
