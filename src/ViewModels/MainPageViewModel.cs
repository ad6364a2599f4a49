/*
 * Loads a chosen XML config file from the working directory into ParamA and lists the TFS
 * collections of its first server for the start page. Setting SelectedConfigFile triggers
 * GetConfigurations, which copies the server fields into the existing ParamA object instead of
 * replacing it, so holders of ParamA keep the same instance. GetGruops then keeps only the groups
 * of the selected collection in ParamA.GroupsList, the list handed on to the wits page. Each step
 * reports its outcome through Message.
 */
using System.Collections.ObjectModel;
using System.IO;
using UITFS.Helpers;
using UITFS.Models;

namespace UITFS.ViewModels
{
    public class MainPageViewModel : BasicNotifyPropertyChanged
    {
        GetTfsInfos Tfs = new GetTfsInfos();
        private Logger logger;
        private string selectedConfigFile;
        public string path;
        private string message;
        private XmlHelper xml;
        public string SelectedConfigFile
        {
            // Drops everything from the first dot. For example, "dev.xml" gives "dev", and
            // "a.b.xml" gives "a". The setter appends ".xml", so names with no dot survive the
            // round trip.
            get { return selectedConfigFile?.Split('.')[0]; }
            set
            {
                selectedConfigFile = value+".xml";
                OnPropertyChanged(nameof(SelectedConfigFile));
                OnPropertyChanged(nameof(IsSelectedFile));
                GetConfigurations();
            }
        }

        /// <summary>
        /// True only when the name without its extension is present in ConfigFiles.
        /// </summary>
        public bool IsSelectedFile
        {
            get { return ConfigFiles.Contains(SelectedConfigFile); }            
        }
       
        public ObservableCollection<string> ConfigFiles { get; set; }

        public string Message
        {
            get { return message; }
            set {
                message = value;
                OnPropertyChanged(nameof(Message));
            }
        }
                
        public ObservableCollection<string> CollectionsList { get; set; }

        public ObservableCollection<ProjectsGroupModel> ProjectsGruopsList { get; set; }
        public ParametersModelA ParamA { get; set; }

        public MainPageViewModel()
        {
            CollectionsList = new ObservableCollection<string>();
            path = Directory.GetCurrentDirectory();
            logger = Logger.GetLoger(path);
            xml = new XmlHelper();
            ParamA = new ParametersModelA();
            // ConfigFiles must be filled before GetConfigurations, which checks its Count.
            ConfigFiles = xml.GetConfigFiles(path);
            GetConfigurations();
        }

        public void GetConfigurations()
        {
            if (ConfigFiles.Count > 0)
            {
                // Builds the file path from the working directory and the stored name with its
                // extension.
                string configFile = path+"\\"+ selectedConfigFile;          

                ParametersModelA paramA = xml.GetServerInfo(configFile);
                ParamA.LocalPath = paramA.LocalPath;
                ParamA.FirstServerName = paramA.FirstServerName;
                ParamA.FirstServerUrl = paramA.FirstServerUrl;
                ParamA.SecondServerName = paramA.SecondServerName;
                ParamA.SecondServerUrl = paramA.SecondServerUrl;
                ProjectsGruopsList = xml.GetProjectsGroups(configFile);

                // Collections are fetched only when both the name and the URL of the first server
                // were read from the file.
                if (ParamA.FirstServerName != null & ParamA.FirstServerUrl != null)
                {
                    CollectionsList.Clear();

                    try
                    {
                        foreach (string coll in Tfs.GetCollectionListOfTFS(ParamA.FirstServerUrl))
                        {
                            // Keeps the last path segment of each collection address. For example,
                            // "a/b/Coll" yields "Coll".
                            string[] addressParts = coll.Split('/');
                            CollectionsList.Add(addressParts[addressParts.Length - 1]);
                        }
                    }
                    catch
                    {
                        Message = $"Error Try To Conect To server ({paramA.FirstServerUrl}), Check Url in Config.Xml, or check the Network Connection ";
                    }

                    if (CollectionsList.Count > 0)
                    {
                        Message = "Select Collection";
                    }
                    else
                        Message = "No Collection ..... Check your conection to TFS ";
                }
                else
                    Message = "Server Data Missing . . . . select TFS";

            }
            else
                Message = "Configs xml Files are missing (try create new one)";
        }

        /// <summary>
        /// Clears the list first so repeated calls do not duplicate groups, then keeps groups whose
        /// collection name matches the selected one, ignoring case. The caller ensures
        /// CollectionNameSelected is non-empty before calling.
        /// </summary>
        public void GetGruops()
        {
            ParamA.GroupsList.Clear();
            foreach (ProjectsGroupModel group in ProjectsGruopsList)
            {
                if (group.CollectionName.ToLower() == ParamA.CollectionNameSelected.ToLower())
                {
                    ParamA.GroupsList.Add(group);
                }
            }

        }
    }
}
