/*
 * Runs a setup wizard whose steps are WPF pages held in the static PageOrder list, with curPage as
 * the index of the page shown in PageFrame. Window_Initialized fills the list according to
 * MyOverallGlobals.runas (install, update or uninstall), and every list ends with Final. Next and
 * Prev move curPage and set button visibility and enablement by comparing each page's Title with
 * string literals. Install, Update and UnInstall copy control values into MyOverallGlobals, call
 * the matching Methods routine, then step onto Final and show MyOverallGlobals.strResults. Pages
 * reach this window through the static AppWindow to toggle btnNext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CONNECT_Installer_Server
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Static wizard state. Pages and handlers in both files read and change it, and it is not
        /// reset when a window is created, so pages are added to any list already there.
        /// </summary>
        public static class MyWindowGlobals
        {
            /// <summary>
            /// Pages are created once here and reused, so going back and forward shows the same
            /// instances with their entered values.
            /// </summary>
            public static List<Page> PageOrder = new List<Page>();
            /// <summary>
            /// Index into PageOrder. The handlers keep it between 0 and Count - 1 before using it.
            /// </summary>
            public static int curPage = 0;
        }

        /// <summary>
        /// Lets pages such as Agreement reach btnNext without a reference being passed to them.
        /// </summary>
        public static MainWindow AppWindow;

        public MainWindow()
        {
            InitializeComponent();
            AppWindow = this;
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            // Each mode puts its working page or pages first and Final last. The action handlers
            // cast the page after the action page to Pages.Final.
            if (MyOverallGlobals.runas == runasTypes.Install)
            {
                MyWindowGlobals.PageOrder.Add(new Pages.Welcome());

                MyWindowGlobals.PageOrder.Add(new Pages.Agreement());

                MyWindowGlobals.PageOrder.Add(new Pages.Analytics());

                MyWindowGlobals.PageOrder.Add(new Pages.InstallDirs());

                MyWindowGlobals.PageOrder.Add(new Pages.ConfigSetup());

                MyWindowGlobals.PageOrder.Add(new Pages.Final());
            }
            else if (MyOverallGlobals.runas == runasTypes.Update)
            {
                MyWindowGlobals.PageOrder.Add(new Pages.Update());

                MyWindowGlobals.PageOrder.Add(new Pages.Final());
            }
            else if (MyOverallGlobals.runas == runasTypes.Uninstall)
            {
                MyWindowGlobals.PageOrder.Add(new Pages.UnInstall());

                MyWindowGlobals.PageOrder.Add(new Pages.Final());
            }



            // Needs runas to match one of the three modes above. With no match the list is empty,
            // and indexing position 0 fails.
            PageFrame.Content = MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];

            // The first page decides the starting buttons. Update and UnInstall are single-step
            // modes, so their action button takes the place of Prev and Next.
            if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title == "Welcome")
            {
                btnPrev.Visibility = Visibility.Hidden;
            }
            else if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title == "Update")
            {
                btnPrev.Visibility = Visibility.Hidden;
                btnNext.Visibility = Visibility.Hidden;
                btnUpdate.Visibility = Visibility.Visible;
            }
            else if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title == "UnInstall")
            {
                btnPrev.Visibility = Visibility.Hidden;
                btnNext.Visibility = Visibility.Hidden;
                btnUnInstall.Visibility = Visibility.Visible;
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward only while a next page exists. With the six install pages and curPage
            // at 5, 5 + 1 <= 5 is false, so nothing happens.
            if (MyWindowGlobals.curPage + 1 <= (MyWindowGlobals.PageOrder.Count() - 1))
            {
                MyWindowGlobals.curPage += 1;
                PageFrame.Content = MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];

                // The agreement checkbox handlers fire only when its state changes, so Next is
                // synced to the checkbox here each time the page is entered. Every other page
                // leaves Next enabled.
                if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title == "Agreement")
                {
                    Pages.Agreement page = (Pages.Agreement)MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];
                    if (page.checkBoxAgreement.IsChecked == true)
                    {
                        btnNext.IsEnabled = true;
                    }
                    else
                    {
                        btnNext.IsEnabled = false;
                    }
                }
                else
                {
                    btnNext.IsEnabled = true;
                }

                if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title != "Welcome")
                {
                    btnPrev.Visibility = Visibility.Visible;
                }

                // ConfigSetup is the last install step before Final, so Next is swapped for
                // Install.
                if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title == "ConfigSetup")
                {
                    btnNext.Visibility = Visibility.Hidden;
                    btnInstall.Visibility = Visibility.Visible;

                    Pages.ConfigSetup page = (Pages.ConfigSetup)MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];
                    // When defaultAdditionalInstall is set, the custom, workset and org sections
                    // are collapsed. Otherwise they are shown, and the org grid follows
                    // checkBox_Org.
                    if (MyOverallGlobals.defaultAdditionalInstall)
                    {
                        page.gridCustom.Visibility = Visibility.Collapsed;
                        page.gridWorkSet.Visibility = Visibility.Collapsed;
                        page.checkBox_Org.Visibility = Visibility.Collapsed;
                        page.gridOrg.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        page.gridCustom.Visibility = Visibility.Visible;
                        page.gridWorkSet.Visibility = Visibility.Visible;
                        page.checkBox_Org.Visibility = Visibility.Visible;
                        if (page.checkBox_Org.IsChecked == true)
                        {
                            page.gridOrg.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            page.gridOrg.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            // Steps back only when curPage is above 0, so the index never goes negative.
            if (MyWindowGlobals.curPage - 1 >= 0)
            {
                MyWindowGlobals.curPage -= 1;
                PageFrame.Content = MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];

                // The same Next re-sync as in btnNext_Click, needed when returning to the
                // Agreement page.
                if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title == "Agreement")
                {
                    Pages.Agreement page = (Pages.Agreement)MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];
                    if (page.checkBoxAgreement.IsChecked == true)
                    {
                        btnNext.IsEnabled = true;
                    }
                    else
                    {
                        btnNext.IsEnabled = false;
                    }
                }
                else
                {
                    btnNext.IsEnabled = true;
                }

                if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title == "Welcome")
                {
                    btnPrev.Visibility = Visibility.Hidden;
                }

                if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title != "Welcome")
                {
                    btnPrev.Visibility = Visibility.Visible;
                }

                if (MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title != "ConfigSetup" || MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title != "Update" || MyWindowGlobals.PageOrder[MyWindowGlobals.curPage].Title != "UnInstall")
                {
                    btnNext.Visibility = Visibility.Visible;
                    btnInstall.Visibility = Visibility.Hidden;
                    btnUpdate.Visibility = Visibility.Hidden;
                    btnUnInstall.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Reads settings only from pages whose Title matches, writes them into MyOverallGlobals,
        /// and then runs the install with those values.
        /// </summary>
        private void btnInstall_Click(object sender, RoutedEventArgs e)
        {
            // Wait cursor for the length of the blocking install call. It is cleared at the end of
            // the method.
            Mouse.OverrideCursor = Cursors.Wait;
            foreach (Page item in MyWindowGlobals.PageOrder)
            {
                if (item.Title == "Analytics")
                {
                    Pages.Analytics page = (Pages.Analytics)item;

                    // Only OptIn is read. The OptOut radio is not consulted.
                    MyOverallGlobals.defaultGAOptIn = page.OptIn.IsChecked.Value;
                }
                else if (item.Title == "InstallDirs")
                {
                    Pages.InstallDirs page = (Pages.InstallDirs)item;

                    MyOverallGlobals.defaultInstallDir = page.txtInstallDir.Text;
                    MyOverallGlobals.defaultSyncDir = page.txtSyncDir.Text;
                    MyOverallGlobals.defaultAdditionalInstall = page.chkboxAddInstall.IsChecked.Value;
                }
                else if (item.Title == "ConfigSetup")
                {
                    Pages.ConfigSetup page = (Pages.ConfigSetup)item;

                    MyOverallGlobals.defaultWorkSpaceDir = page.txtWorkSpace.Text;
                    MyOverallGlobals.defaultWorkSetDir = page.txtWorkSet.Text;
                    MyOverallGlobals.defaultDefineCustom = page.checkBox_Custom.IsChecked.Value;
                    MyOverallGlobals.defaultCustomDir = page.txtCustomDir.Text;
                    MyOverallGlobals.defaultDefineOrg = page.checkBox_Org.IsChecked.Value;
                    MyOverallGlobals.defaultOrgDir = page.txtOrgDir.Text;
                }
            }
            // The Final page shows MyOverallGlobals.strResults, not install's returned value.
            Methods.install();

            // Moves onto Final, which is the page after ConfigSetup. In install mode that is index
            // 4 to index 5.
            if (MyWindowGlobals.curPage + 1 <= (MyWindowGlobals.PageOrder.Count() - 1))
            {
                MyWindowGlobals.curPage += 1;
                PageFrame.Content = MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];

                // Navigation buttons are hidden so the completed action can't be repeated from the
                // results page.
                btnPrev.Visibility = Visibility.Hidden;
                btnNext.Visibility = Visibility.Hidden;
                btnInstall.Visibility = Visibility.Hidden;

                Pages.Final page = (Pages.Final)MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];
                page.textResult.Text = MyOverallGlobals.strResults;

            }

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Update mode has no settings pages to read, so the update runs directly.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            Methods.update();

            if (MyWindowGlobals.curPage + 1 <= (MyWindowGlobals.PageOrder.Count() - 1))
            {
                MyWindowGlobals.curPage += 1;
                PageFrame.Content = MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];

                btnPrev.Visibility = Visibility.Hidden;
                btnNext.Visibility = Visibility.Hidden;
                btnInstall.Visibility = Visibility.Hidden;
                btnUnInstall.Visibility = Visibility.Hidden;
                btnUpdate.Visibility = Visibility.Hidden;

                // Final follows Update at index 1, so this cast matches the list built for update
                // mode.
                Pages.Final page = (Pages.Final)MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];
                page.textResult.Text = MyOverallGlobals.strResults;

            }

            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Copies the two uninstall options from the UnInstall page into MyOverallGlobals before
        /// uninstall runs.
        /// </summary>
        private void btnUnInstall_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            foreach (Page item in MyWindowGlobals.PageOrder)
            {
                if (item.Title == "UnInstall")
                {
                    Pages.UnInstall page = (Pages.UnInstall)item;

                    MyOverallGlobals.defaultPurgeSync = page.checkBoxPurge.IsChecked.Value;
                    MyOverallGlobals.defaultRemovecfg = page.checkBoxRemovecfg.IsChecked.Value;
                }
            }
            Methods.uninstall();

            if (MyWindowGlobals.curPage + 1 <= (MyWindowGlobals.PageOrder.Count() - 1))
            {
                MyWindowGlobals.curPage += 1;
                PageFrame.Content = MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];

                btnPrev.Visibility = Visibility.Hidden;
                btnNext.Visibility = Visibility.Hidden;
                btnInstall.Visibility = Visibility.Hidden;
                btnUnInstall.Visibility = Visibility.Hidden;

                Pages.Final page = (Pages.Final)MyWindowGlobals.PageOrder[MyWindowGlobals.curPage];
                page.textResult.Text = MyOverallGlobals.strResults;

            }

            Mouse.OverrideCursor = null;
        }
    }
}
