/*
 * Start page that binds MainPageViewModel and navigates onward. It goes to the wits or permission
 * page once a collection is chosen, or to config file management.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UITFS.ViewModels;

namespace UITFS.Views
{
    /// <summary>
    /// Interaction logic for TfsMainPage.xaml
    /// </summary>
    public partial class TfsMainPage : Page
    {
        public MainPageViewModel MPVM;

        public TfsMainPage()
        {

            InitializeComponent();
            MPVM = new MainPageViewModel();
            DataContext = MPVM;
        }

        [Obsolete]
        private void Wits_Click(object sender, RoutedEventArgs e)
        {
            // A non-empty collection name is required; otherwise the page stays and reports it.
            if (MPVM.ParamA != null && MPVM.ParamA.CollectionNameSelected != null && MPVM.ParamA.CollectionNameSelected != "")
            {

                // Must run before CopyWitPage is built, because its view model reads
                // ParamA.GroupsList in its constructor.
                MPVM.GetGruops();
         

                var CopyWit = new CopyWitPage(MPVM.ParamA);

                this.NavigationService.Navigate(CopyWit);
            }
            else
            {
                MPVM.Message = "No Collection";
            }
        }

       

        private void RefreshConfig_Click(object sender, RoutedEventArgs e)
        {
            // Re-reads the selected config file and queries the collections again.
            MPVM.GetConfigurations();
        }

        private void HandleConfig_Click(object sender, RoutedEventArgs e)
        {
            var MCXF = new ManageConfigXMLFilePage(MPVM.ConfigFiles,MPVM.path);

            this.NavigationService.Navigate(MCXF);
        }

        [Obsolete]
        private void Teams_Click(object sender, RoutedEventArgs e)
        {
            // As for Wits, the page needs a collection of a reachable server.
            if (MPVM.ParamA != null && MPVM.ParamA.CollectionNameSelected != null && MPVM.ParamA.CollectionNameSelected != "")
            {
                var PremissionHandler = new PremissionHandlerPage(MPVM.ParamA);

                this.NavigationService.Navigate(PremissionHandler);
            }
            else
            {
                MPVM.Message = "No Collection";
            }
        }
    }
}
