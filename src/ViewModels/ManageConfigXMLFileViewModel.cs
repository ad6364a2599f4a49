/*
 * Backs the editing of XML configuration files: it lists file names, loads the chosen file into
 * SelectedFileParams through XmlHelper, edits groups and their projects, and writes the file back
 * or deletes it. Setting SelectedFileName reloads the file at once. Group edits go through
 * SelectedGroup, a separate working copy filled by SelectGroupFromList, which must run before
 * RemoveProject or AddProject. Project changes reach both that copy and every group of the same
 * name. FilesList holds names without .xml, while the private field keeps it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UITFS.Helpers;
using UITFS.Models;

namespace UITFS.ViewModels
{
    public class ManageConfigXMLFileViewModel : BasicNotifyPropertyChanged
    {
        /// <summary>
        /// A working copy, not an entry of GroupsList; the constructor starts it as an empty group
        /// with an empty name.
        /// </summary>
        public ProjectsGroupModel SelectedGroup { get; set; }
        private string message;
        public string Message
        {
            get { return message;}
            set { message = value; OnPropertyChanged("Message"); }
        }

        private string newGroupName;
        public string NewGroupName
        {
            get { return newGroupName; }
            set { newGroupName = value; OnPropertyChanged("NewGroupName"); }
        }

        private string collectionName;
        public string CollectionName
        {
            get { return collectionName; }
            set { collectionName = value; OnPropertyChanged("CollectionName"); }
        }

        private string newProjectName;
        public string NewProjectName
        {
            get { return newProjectName; }
            set { newProjectName = value; OnPropertyChanged("NewProjectName"); }
        }

        private readonly XmlHelper xmlH;
        public ObservableCollection<string> FilesList { get; set; }
        public ParametersModelA SelectedFileParams { get; set; }
        private string Path { get; set; }
        private int selectedIndex;
        public int SelectedIndex
        {
            get => selectedIndex;
            set { selectedIndex = value; OnPropertyChanged("SelectedIndex"); }
        }
        private string newFileName;

        public string NewFileName
        {
            get { return newFileName; }
            // Also raises IsNewFile and IsFileSelected, since both depend on the new name.
            set { newFileName = value; OnPropertyChanged("NewFileName"); OnPropertyChanged("IsNewFile");OnPropertyChanged("IsFileSelected");}
        }

        private string selectedFileName;
        public string SelectedFileName
        {
            // Returns the stored name cut at its first dot, so "a.b.xml" reads back as "a".
            get  {
                if (selectedFileName == null)
                    return selectedFileName;
                else return selectedFileName.Split('.')[0] ; 
            }
            set {
                // Stores the name with ".xml" appended and reloads the file at once, so setting
                // this property reads from disk. A cleared selection (null) reads no file.
                selectedFileName = value == null ? null : value + ".xml";
                OnPropertyChanged("SelectedFileName");
                OnPropertyChanged("IsFileSelected");
                OnPropertyChanged("IsNewFile");
                if (value != null) GetFileData();
            }
        }
        public bool IsFileSelected
        {
            get {
                bool result = false;
                // Uses the non-short-circuit &, so every operand is evaluated each time; a name
                // typed for a new file makes this false.
                if (SelectedFileName != null & SelectedFileName != "" & !IsNewFile)
                    result = true;
                return result; }
        }

        public bool IsNewFile
        {
            get {
                bool result = false;
                // True for a non-empty name not yet in FilesList, e.g. "New" when FilesList holds
                // only "Old".
                if (NewFileName != null & NewFileName != "" & !FilesList.Contains(NewFileName))
                    result = true;
                return result; }
        }
        public bool IsGroupToSelected {
            get {
                bool result = false;
                // True only after a group with a non-empty name has been selected; RemoveGroup
                // clears the name again.
                if (SelectedGroup != null & SelectedGroup.GroupName != "")
                    result = true;
                return result;
            }
        }
        public ManageConfigXMLFileViewModel(ObservableCollection<string> filesList, string path)
        {
            SelectedGroup = new ProjectsGroupModel();
            SelectedGroup.GroupName = "";
            OnPropertyChanged("IsGroupToSelected");
            FilesList = filesList;
            xmlH = new XmlHelper();
            Path = path;
            SelectedFileParams = new ParametersModelA();
        }
        
        /// <summary>
        /// Copies the read values into the existing SelectedFileParams and refills its GroupsList
        /// in place, so bindings to these objects stay attached; the path uses the private field,
        /// which includes .xml.
        /// </summary>
        public void GetFileData()
        {
            string filePath = Path + "\\" + selectedFileName;
            ParametersModelA pma = xmlH.GetServerInfo(filePath);
            SelectedFileParams.LocalPath = pma.LocalPath;
            SelectedFileParams.FirstServerName = pma.FirstServerName;
            SelectedFileParams.FirstServerUrl = pma.FirstServerUrl;
            SelectedFileParams.SecondServerName = pma.SecondServerName;
            SelectedFileParams.SecondServerUrl = pma.SecondServerUrl;
            ObservableCollection<ProjectsGroupModel> pgm = xmlH.GetProjectsGroups(filePath);
            SelectedFileParams.GroupsList.Clear();
            // A null group list leaves GroupsList empty.
            if (pgm != null)
            {
                foreach (ProjectsGroupModel group in pgm)
                {
                    SelectedFileParams.GroupsList.Add(group);
                }
            }
            
        }
        public void CreateFile()
        {
            // The name is added to FilesList without .xml and then selected, which runs
            // GetFileData; an exception at any step ends the method, and the earlier steps stay
            // done.
            try {
                xmlH.GetXmlFile(NewFileName + ".xml");
                FilesList.Add(NewFileName);
                SelectedFileName = NewFileName;

                OnPropertyChanged("IsFileSelected");
                OnPropertyChanged("IsNewFile");
            }
            catch {
            }
           
        }
        public bool AddNewGroup()
        {
            bool result = true;
            // The group name and the collection name must both be non-empty; otherwise nothing is
            // added and false is returned.
            if (NewGroupName != null & NewGroupName != "" & CollectionName != null & CollectionName != "" )
            {
                SelectedFileParams.GroupsList.Add(new ProjectsGroupModel(new List<string>(), NewGroupName, CollectionName));
                // Cleared only on success, so a failed attempt keeps the typed name.
                NewGroupName = "";
            }
            else result = false;
            return result;
        }

        public void SelectGroupFromList(int idSelectedGroup)
        {
            // idSelectedGroup must be a valid index into GroupsList. The fields are copied, so
            // editing the copy alone leaves the list entry unchanged.
            ProjectsGroupModel selected = SelectedFileParams.GroupsList[idSelectedGroup];
            SelectedGroup.CollectionName = selected.CollectionName;
            SelectedGroup.GroupName = selected.GroupName;
            SelectedGroup.ProjectsNames.Clear();
            foreach (string project in selected.ProjectsNames)
            {
                SelectedGroup.ProjectsNames.Add(project);
            }
            OnPropertyChanged("IsGroupToSelected");
        }

        /// <summary>
        /// Groups are matched by name only; every group of that name is removed.
        /// </summary>
        public void RemoveGroup()
        {
            // Runs backwards so that removing an entry does not shift the entries still to be
            // checked.
            for (int i = SelectedFileParams.GroupsList.Count - 1; i >= 0; i--)
            {
                if (SelectedFileParams.GroupsList[i].GroupName == SelectedGroup.GroupName)
                    SelectedFileParams.GroupsList.Remove(SelectedFileParams.GroupsList[i]);
            }
            SelectedGroup.GroupName = "";
            OnPropertyChanged("IsGroupToSelected");
        }

        public void RemoveProject(int idSelectedProject)
        {
            //get the right project to remove from list
            string projectToremove = SelectedGroup.ProjectsNames[idSelectedProject];
            //find the selected Group in the main list and remove the project from there
            for(int i=0; i < SelectedFileParams.GroupsList.Count; i++)
            {
                // Remove takes out only the first occurrence of the name in each group with the
                // selected name.
                if (SelectedFileParams.GroupsList[i].GroupName == SelectedGroup.GroupName)
                    SelectedFileParams.GroupsList[i].ProjectsNames.Remove(projectToremove);
            }
            //Remove the project from temp Group
            SelectedGroup.ProjectsNames.Remove(projectToremove);
        }
        public void AddProject()
        {
            // Adds the name to the working copy and to every group with the selected name, keeping
            // them in step.
            SelectedGroup.ProjectsNames.Add(NewProjectName);
            for (int i = 0; i < SelectedFileParams.GroupsList.Count; i++)
            {
                if (SelectedFileParams.GroupsList[i].GroupName == SelectedGroup.GroupName)
                    SelectedFileParams.GroupsList[i].ProjectsNames.Add(NewProjectName);
            }
            NewProjectName = "";
        }

        public void DeleteFile()
        {
            // Deletes the file by its .xml name but removes the list entry by the bare name;
            // SelectedIndex -1 clears the selection.
            xmlH.DeleteFile(Path + "\\" + selectedFileName);
            FilesList.Remove(SelectedFileName);
            SelectedIndex = -1;
        }

        public void SaveFile()
        {
            // Writes the current SelectedFileParams, including group edits not yet saved, to the
            // selected file.
            xmlH.ReWriteFile(Path + "\\" + selectedFileName, SelectedFileParams);
        }
    }
}
