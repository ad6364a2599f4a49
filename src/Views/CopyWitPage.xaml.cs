/*
 * Hosts the wits page. It builds a CopyWitsViewModel from the given parameters as its DataContext
 * and forwards each button and checkbox click to it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using UITFS.Models;
using UITFS.ViewModels;

namespace UITFS.Views
{
    /// <summary>
    /// Interaction logic for CopyWitPage.xaml
    /// </summary>
    public partial class CopyWitPage : Page
    {
        public CopyWitsViewModel CWVM;

        [Obsolete]
        public CopyWitPage(ParametersModelA pma)
        {  
            InitializeComponent();
            CWVM = new CopyWitsViewModel(pma);
            DataContext = CWVM;
        }

     
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Group checkboxes: bindings only update ViewAllGroups and the project availability
            // after this refresh.
            CWVM.RefreshTheAllGroup();
        }

        private void CheckBox_Click_1(object sender, RoutedEventArgs e)
        {
            // Project checkboxes: each project's own state is refreshed before IsSellectAll is
            // re-read.
            CWVM.RefreshTheSelectAllWit();
            CWVM.RefreshAllProject();
        }

        private void CheckBox_Click_2(object sender, RoutedEventArgs e)
        {
            CWVM.RefreshAllProject();
        }

        private void DownLoadWit_Click(object sender, RoutedEventArgs e)
        {
            // The transfer handlers discard the bool result; success or failure shows through
            // Message.
            CWVM.DownLoadWits();
        }

        private void UpLoadWit_Click(object sender, RoutedEventArgs e)
        {
            CWVM.UploadWits();
        }

        private void UpLoadGlobalList_Click(object sender, RoutedEventArgs e)
        {
            CWVM.UpLoadGlobalList();
        }

        private void DownLoadGlobalList_Click(object sender, RoutedEventArgs e)
        {
            CWVM.DownLoadGlobalList();
        }

        private void Edit_Button_Click(object sender, RoutedEventArgs e)
        {
            // Edit and Except switch the view model's EditLocalPath on and off.
            CWVM.EditLocalPath = true;
        }

        private void Except_Button_Click(object sender, RoutedEventArgs e)
        {
            CWVM.EditLocalPath = false;
        }

        private void Search_Click(object sender, RoutedEventArgs e)
        {
            CWVM.SearchForProject();
        }

        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            CWVM.ClearMessage();
        }

        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            CWVM.CopyToClipBoard();
        }
    }
}
