/*
 * Backs a page that lists the TFS projects of one collection and moves wits and the global list
 * between a chosen server and a local folder. The constructor loads the projects from the first
 * server and adds a catch-all group for projects that no configured group names. It then marks
 * projects of selected groups as included, marks them as available and moves the available ones to
 * the front. Derived properties such as ViewAllGroups and IsSellectAll raise no change notice
 * themselves, so the page's checkbox handlers call the Refresh methods to make bindings re-read
 * them. Each transfer action clears Message, lets IWitsActions fill it, and logs its text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using UITFS.Enums;
using UITFS.Helpers;
using UITFS.Intefaces;
using UITFS.Models;

namespace UITFS.ViewModels
{
    public class CopyWitsViewModel : BasicNotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Obtained with an empty path in the constructor and shared by every transfer action for
        /// its log lines.
        /// </summary>
        private Logger logger;

        private string searchProject;
        
        /// <summary>
        /// Backs both EditLocalPath and its inverse NotEditLocalPath, which is why the setter
        /// notifies both names.
        /// </summary>
        private bool editLocalPath;

        private string backUpPath;

        private string localPath;

        private bool fromFirst;

        /// <summary>
        /// prodToTest and testToProd both start false; once either setter runs, the setters keep
        /// the two opposite.
        /// </summary>
        private bool prodToTest;

        private bool testToProd;


        #endregion

        #region Properties

        public string SearchProject
        {
            get { return searchProject; }
            set { searchProject = value; OnPropertyChanged(nameof(SearchProject)); }
        }

        public MessageViewModel Message { get; set; }

        /// <summary>
        /// Performs the actual transfers; the constructor assigns an ActionWitModel.
        /// </summary>
        public IWitsActions ActWit { get; set; }

        public ParametersModelA PMA { get; set; }

        /// <summary>
        /// Used only to fetch the collection's project list.
        /// </summary>
        TfsRestApi TfsApi { get; set; }

        public ObservableCollection<TfsProject> Projectslist { get; set; }

        /// <summary>
        /// Server URL passed to every transfer; the constructor and the radio setters change it
        /// without raising a change notice.
        /// </summary>
        public string SelectedServer { get; set; }

        public bool EditLocalPath
        {
            get { return editLocalPath; }
            set
            {
                editLocalPath = value;
                OnPropertyChanged(nameof(EditLocalPath));
                OnPropertyChanged(nameof(NotEditLocalPath));
            }
        }
                
        /// <summary>
        /// Called by the page after a project checkbox click, before RefreshAllProject, so each
        /// project refreshes its own Include state before IsSellectAll is re-read.
        /// </summary>
        internal void RefreshTheSelectAllWit()
        {

            foreach (TfsProject project in Projectslist)
            {
                project.RefreshInclude();
            }
        }

        public bool NotEditLocalPath => !editLocalPath;
        
        /// <summary>
        /// Plain field wrapper with no change notice.
        /// </summary>
        public string BackUpPath { get => backUpPath; set => backUpPath = value; }

        public string LocalPath
        {
            get { return localPath; }
            set { localPath = value; OnPropertyChanged(nameof(LocalPath)); }
        }

        /// <summary>
        /// The getter is derived from the projects. The setter writes Include on every project and
        /// refreshes each one, but raises no notice for this property; the page calls
        /// RefreshAllProject for that.
        /// </summary>
        public bool IsSellectAll
        {
            get
            {
                return IsAllProjectSelected();
            }
            set
            {               

                foreach (TfsProject project in Projectslist)
                {
                    project.Include = value;
                    project.RefreshInclude();
                }

            }
        }

        /// <summary>
        /// Stops at the first excluded project and returns true for an empty list.
        /// </summary>
        public bool IsAllProjectSelected()
        {
            bool ret = true;

            foreach (TfsProject project in Projectslist)
            {
                if (project.Include == false)
                {
                    ret = false;
                    break;
                }
            }
            return ret;

        }

        /// <summary>
        /// True only when exactly one direction is chosen. At start both are false, so it is false;
        /// after ProdToTest is set to true, TestToProd stays false and it becomes true.
        /// </summary>
        public bool CopyButtonVis => (ProdToTest != TestToProd);


        public bool FromFirst
        {
            get { return fromFirst; }
            set
            {
                // Only checking this radio selects the first server; unchecking it, as checking
                // the other one does, leaves the server to FromSecond.
                if (value) SelectedServer = PMA.FirstServerUrl;
                fromFirst = value;
                OnPropertyChanged(nameof(FromFirst));
                OnPropertyChanged(nameof(FromSecond));
            }
        }

        public bool FromSecond
        {
            get { return !fromFirst; }
            set
            {
                // As with FromFirst, only a checked radio switches the server. The two radio
                // properties share one bool, so they are always opposite.
                if (value) SelectedServer = PMA.SecondServerUrl;
                fromFirst = !value;
                OnPropertyChanged(nameof(FromFirst));
                OnPropertyChanged(nameof(FromSecond));
            }
        }

        public bool ProdToTest
        {
            get { return prodToTest; }
            set
            {
                // If the new value equals the other flag, the other one is flipped. For example,
                // with testToProd true, setting ProdToTest to true flips testToProd to false, so
                // the two always differ after the set.
                prodToTest = value;

                if (testToProd == prodToTest)
                {
                    testToProd = !testToProd;
                    OnPropertyChanged(nameof(TestToProd));
                }

                OnPropertyChanged(nameof(CopyButtonVis));
            }
        }

        public bool TestToProd
        {
            get { return testToProd; }
            set
            {
                testToProd = value;

                // Mirrors ProdToTest: a matching value flips prodToTest so the pair stays
                // opposite.
                if (prodToTest == testToProd)
                {
                    prodToTest = !prodToTest;
                    OnPropertyChanged(nameof(ProdToTest));
                }

                OnPropertyChanged(nameof(CopyButtonVis));
            }
        }

        #endregion Properties

        [Obsolete]
        public CopyWitsViewModel(ParametersModelA pMA)
        {
            // Order matters here. PMA must be set before SelectedServer and GetCollectionList read
            // it. Projects must be loaded before CreateRestProjectList computes the leftovers.
            // Inclusion is set before availability sorts the list.
            logger = Logger.GetLoger("");

            logger.WriteToLog($"Conected to {pMA.FirstServerUrl} and selected collection {pMA.CollectionNameSelected}",LogStates.InnerMassege);

            Message = new MessageViewModel();

            // Set on the field, so no notice is raised; SelectedServer is set to the matching
            // first server below.
            fromFirst = true;

            ActWit = new ActionWitModel();

            Projectslist = new ObservableCollection<TfsProject>();

            PMA = pMA;

            LocalPath = pMA.LocalPath;

            SelectedServer = PMA.FirstServerUrl;

            TfsApi = new TfsRestApi();

            // Selects only the groups already in PMA.GroupsList, because the catch-all group is
            // added afterwards by CreateRestProjectList.
            ViewAllGroups = true;

            GetCollectionList();

            CreateRestProjectList();

            ShowProjectBySelectedGroup();

            RefreshAvailableProjectList();
        }

        [Obsolete]
        public void GetCollectionList()
        {
            // Always queries FirstServerUrl, not SelectedServer, and replaces the whole list.
            Projectslist.Clear();

            foreach (TfsProject project in TfsApi.GetAllCollectionProjectList(PMA.FirstServerUrl, PMA.CollectionNameSelected))
            {
                Projectslist.Add(project);
            }

        }

        /// <summary>
        /// Starts from every project name and removes each name that any group lists. For example,
        /// projects A, B and C with one group naming A give a group of B and C. Each call appends
        /// one more group to PMA.GroupsList.
        /// </summary>
        public void CreateRestProjectList()
        {
            List<string> restList = new List<string>();
            ProjectsGroupModel restGroup;
            foreach (TfsProject project in Projectslist)
            {
                restList.Add(project.ProjectName);
            }
            foreach (ProjectsGroupModel group in PMA.GroupsList)
            {
                foreach (string item in group.ProjectsNames)
                {
                    restList.Remove(item);
                }
            }

            restGroup = new ProjectsGroupModel(restList, "All The Rest", PMA.CollectionNameSelected);
            PMA.GroupsList.Add(restGroup);

        }

        /// <summary>
        /// First clears Include on every project, then sets it for each project whose name exactly
        /// matches a name in a selected group; the comparison is case-sensitive.
        /// </summary>
        public void ShowProjectBySelectedGroup()
        {
            foreach (TfsProject project in Projectslist)
            {
                project.Include = false;
            }


            foreach (ProjectsGroupModel group in PMA.GroupsList)
            {
                if (group.Selected)
                {
                    foreach (string projectName in group.ProjectsNames)
                    {
                        foreach (TfsProject project in Projectslist)
                        {
                           if (project.ProjectName == projectName) project.Include = true;

                        }
                    }
                }
            }
        }

        public bool ViewAllGroups
        {
            // It is true for an empty group list.
            get { return isAllGroupsSelected(); }
            set
            {
                
                // Writes Selected on every group but raises no notice; ChecAllViews or
                // RefreshTheAllGroup re-raise ViewAllGroups.
                UpdateGroupSelection(value);
            }
        }

        /// <summary>
        /// Has an event-handler signature so it can be wired to a control; it only makes bindings
        /// re-read ViewAllGroups.
        /// </summary>
        public void ChecAllViews(Object sender, RoutedEventArgs e)
        {

            OnPropertyChanged(nameof(ViewAllGroups));

        }

        public void UpdateGroupSelection(bool Requestedstate)
        {


                foreach (ProjectsGroupModel group in PMA.GroupsList)
                {
                    group.Selected = Requestedstate;

                }
          
        }

        public bool isAllGroupsSelected()
        {
            bool ret = true;
            foreach (ProjectsGroupModel group in PMA.GroupsList)
            {
                if (group.Selected == false)
                {
                    ret = false;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Called after a group checkbox click: re-reads the all-groups state, then recomputes
        /// which projects are available and re-sorts them.
        /// </summary>
        public void RefreshTheAllGroup()
        {
            OnPropertyChanged(nameof(ViewAllGroups));
            RefreshAvailableProjectList();

        }

        public void RefreshAllProject()
        {
            OnPropertyChanged(nameof(IsSellectAll));
        }

        /// <summary>
        /// A project is available when any selected group lists its exact name. For example, with
        /// selected group X = [A] and unselected group Y = [B], A is available and B is not.
        /// </summary>
        public void RefreshAvailableProjectList()
        {
            List<string> AvaliableProjects = new List<string>();

            foreach (ProjectsGroupModel group in PMA.GroupsList)
            {
                if (group.Selected) AvaliableProjects.AddRange(group.ProjectsNames);
            }


            foreach (TfsProject project in Projectslist)
            {
                project.Avaliable = AvaliableProjects.Contains(project.ProjectName);
            }

            // Available projects are moved to the front; both parts keep their order.
            SortProjectsList();
        }


        #region Actions

        bool BackUpWits()
        {
            return true;
        }

        bool BackUpGlobalList()
        {
            return true;
        }

        bool CopyWits()
        {
            return true;
        }

        bool CopyGlobalList()
        {
            return true;
        }

        /// <summary>
        /// Every transfer action follows the same pattern. It clears Message and adds a separator.
        /// The action writes its output into the same Message. The accumulated text is logged. On
        /// an exception, the error text is appended, the whole text is logged again and the method
        /// returns false.
        /// </summary>
        public bool DownLoadGlobalList()
        {

            Message.Clear();
            Message.AddLine("---------------------");
            logger.WriteToLog("Try to Download Global List", LogStates.InnerMassege);
            try
            {
                ActWit.DownloadGlobalList(SelectedServer, PMA.CollectionNameSelected, LocalPath, Message);

                logger.WriteToLog(Message.Message, LogStates.CmdRespon);

                return true;
            }
            catch (Exception e)
            {
                Message.AddLine("Error Founded : " + e.Message);
                logger.WriteToLog(Message.Message, LogStates.CmdRespon);
                logger.WriteToLog("Error Founded", LogStates.CmdError);
                return false;
            }
        }

        public bool UpLoadGlobalList()
        {

            Message.Clear();
            Message.AddLine("---------------------");
            logger.WriteToLog("Try to Upload Global List", LogStates.InnerMassege);
            try
            {
                ActWit.UploadGlobalList(SelectedServer, PMA.CollectionNameSelected, LocalPath, Message);

                logger.WriteToLog(Message.Message, LogStates.CmdRespon);
                return true;
            }
            catch (Exception e)
            {
                Message.AddLine("Error Founded : " + e.Message);
                logger.WriteToLog(Message.Message, LogStates.CmdRespon);
                logger.WriteToLog("Error Founded", LogStates.CmdError);
                return false;
            }
        }

        public bool DownLoadWits()
        {
            Message.Clear();
            Message.AddLine("---------------------");
            logger.WriteToLog("Try to Download Wits", LogStates.InnerMassege);
            try
            {
                // The whole Projectslist is passed, carrying each project's Include and Avaliable
                // flags as set by this view model.
                ActWit.DownloadWit(Projectslist, SelectedServer, PMA.CollectionNameSelected, LocalPath, Message);

                logger.WriteToLog(Message.Message, LogStates.CmdRespon);

                return true;
            }
            catch (Exception e)
            {
                Message.AddLine("Error Founded : " + e.Message);
                logger.WriteToLog(Message.Message, LogStates.CmdRespon);
                logger.WriteToLog("Error Founded", LogStates.CmdError);
                return false;
            }
        }

        public bool UploadWits()
        {
            Message.Clear();
            Message.AddLine("---------------------");
            logger.WriteToLog("Try to Upload Wits", LogStates.InnerMassege);
            try
            {
                ActWit.UploadWit(Projectslist, SelectedServer, PMA.CollectionNameSelected, LocalPath, Message);

                logger.WriteToLog(Message.Message, LogStates.CmdRespon);

                return true;
            }
            catch (Exception e)
            {
                Message.AddLine("Error Founded : " + e.Message);
                logger.WriteToLog(Message.Message, LogStates.CmdRespon);
                logger.WriteToLog("Error Founded", LogStates.CmdError);
                return false;
            }
        }

        /// <summary>
        /// Stable partition: available projects first, then the rest, each part in its old order.
        /// For example, [A(no), B(yes), C(no), D(yes)] becomes [B, D, A, C]. The collection is
        /// cleared and refilled, so bound lists see a reset followed by one add per project.
        /// </summary>
        void SortProjectsList()
        {
            LinkedList<TfsProject> SortList = new LinkedList<TfsProject>(Projectslist.Where(project => project.Avaliable));
            foreach (TfsProject project in Projectslist)
            {
                if (project.Avaliable == false) SortList.AddLast(project);
            }

            Projectslist.Clear();
            foreach (TfsProject project in SortList)
            {
                Projectslist.Add(project);
            }


        }

        /// <summary>
        /// Deselects every group without notifying ViewAllGroups and marks only projects whose name
        /// exactly equals SearchProject as available. It neither re-sorts the list nor touches
        /// Include.
        /// </summary>
        public void SearchForProject()
        {
         
                foreach (ProjectsGroupModel group in PMA.GroupsList)
                {
                    group.Selected = false;
                }
                foreach (TfsProject project in Projectslist)
                {
                    if (project.ProjectName == SearchProject) project.Avaliable = true;
                    else project.Avaliable = false;
                }
            

        }

        public void ClearMessage()
        {
            Message.Clear();
        }

        public void CopyToClipBoard()
        {
            // Copies the text accumulated by the last action.
            Clipboard.SetText(Message.Message);
        }
        #endregion
    }
}
