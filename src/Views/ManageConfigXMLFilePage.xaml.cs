/*
 * Code-behind for the config file management page. It wraps the file list and folder path in a
 * ManageConfigXMLFileViewModel and routes each click to it.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UITFS.ViewModels;

namespace UITFS.Views
{
    /// <summary>
    /// Interaction logic for ManageConfigXMLFilePage.xaml
    /// </summary>
    public partial class ManageConfigXMLFilePage : Page
    {
        ManageConfigXMLFileViewModel MCXF;
        public ManageConfigXMLFilePage(ObservableCollection<string> fileList,string path)
        {
            InitializeComponent();
            MCXF = new ManageConfigXMLFileViewModel(fileList,path);
            DataContext = MCXF;
        }

        private void CreatFile_Click(object sender, RoutedEventArgs e)
        {
            MCXF.CreateFile();
        }

        private void AddGroup_Click(object sender, RoutedEventArgs e)
        {
            // A false result means the collection name or group name is missing; success clears
            // any earlier message.
            if (!MCXF.AddNewGroup()) MCXF.Message = "Missing data... collection name/group name";
            else MCXF.Message = "";
        }

        private void RemoveGroup_Click(object sender, RoutedEventArgs e)
        {
            MCXF.RemoveGroup();
        }

        private void SelectGroup_Click(object sender, MouseButtonEventArgs e)
        {
            var lv =(ListView)sender;
            // SelectedIndex is -1 when the click lands on no item, so only a real row is passed
            // on.
            if(lv.SelectedIndex >= 0) MCXF.SelectGroupFromList(lv.SelectedIndex);
        }

        private void SelectProject_Click(object sender, MouseButtonEventArgs e)
        {
            var lv = (ListView)sender;
            // Clicking a project row removes that project by its index.
            if (lv.SelectedIndex >= 0) MCXF.RemoveProject(lv.SelectedIndex);
        }

        private void AddProject_Click(object sender, RoutedEventArgs e)
        {
            MCXF.AddProject();
        }

        private void SaveFile_Click(object sender, RoutedEventArgs e)
        {
            MCXF.SaveFile();
        }

        private void DeleteFile_Click(object sender, RoutedEventArgs e)
        {
            MCXF.DeleteFile();
        }
    }
}
