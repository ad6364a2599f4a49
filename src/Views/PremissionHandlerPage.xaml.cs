/*
 * Shows the permission page, backed by a PremissionHandleViewModel built from the given
 * parameters.
 */
using System;
using System.Windows.Controls;

namespace UITFS.Views
{
    /// <summary>
    /// Interaction logic for PremissionHandlerPage.xaml
    /// </summary>
    public partial class PremissionHandlerPage : Page
    {
        ViewModels.PremissionHandleViewModel PHVM;

        [Obsolete]
        public PremissionHandlerPage(Models.ParametersModelA PMA)
        {
            InitializeComponent();
            PHVM = new ViewModels.PremissionHandleViewModel(PMA);
            DataContext = PHVM;
        }
    }
}
