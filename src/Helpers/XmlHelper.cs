/*
 * Reads and writes an XML settings file whose Tfs root holds Servers, Groups and a LocalFolder
 * element with a Path attribute. The adding and reading methods load through GetXmlFile, which
 * falls back to creating and saving an empty skeleton when loading fails, so a fresh file always
 * has that layout. Each add appends one element and saves at once, while ReWriteFile rebuilds the
 * whole document from a settings model. Where a method catches, it logs through the shared logger
 * and reports false, null or a placeholder instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml.Linq;
using UITFS.Enums;
using UITFS.Models;

namespace UITFS.Helpers
{
    public class XmlHelper
    {
        /// <summary>
        /// Used for all logging in this class; each message is tagged with a LogStates value.
        /// </summary>
        private Logger logger;

        public XmlHelper()
        {
            logger = Logger.GetLoger("");
        }
        /// <summary>
        /// Returns the parsed file, or a new skeleton that is also written to that path when
        /// loading fails for any reason, since the catch takes every exception. Returns null only
        /// for a null or empty name.
        /// </summary>
        public XDocument GetXmlFile(string fileName)
        {
            if (fileName != "" && fileName != null)
            {
                XDocument doc;
                try
                {
                    doc = XDocument.Load(fileName);
                }
                catch
                {
                    // The fallback overwrites whatever sits at fileName, so a file that exists but
                    // fails to parse is replaced by the empty layout.
                    doc = new XDocument();
                    XElement xElementTfs = new XElement("Tfs");
                    XElement xElementServers = new XElement("Servers");
                    XElement xElementGroups = new XElement("Groups");
                    XElement xElementDownloadPath = new XElement("LocalFolder");
                    // Path starts empty; GetServerInfo later reads this attribute into LocalPath.
                    xElementDownloadPath.Add(new XAttribute("Path"  , String.Empty));
                    xElementTfs.Add(xElementServers);
                    xElementTfs.Add(xElementGroups);
                    xElementTfs.Add(xElementDownloadPath);
                    doc.Add(xElementTfs);

                    // Saving here means the next call loads this skeleton rather than rebuilding
                    // it; if the save fails, the skeleton is still returned in memory.
                    SaveFile(doc, fileName);
                    logger.WriteToLog("New File Created " + fileName, LogStates.InnerMassege);
                }
                return doc;
            }
            else
            {
                logger.WriteToLog("NO File Path " + fileName, LogStates.ConfigFileError);
                return null;
            }
        }
        /// <summary>
        /// Returns true only when Save finished without throwing; null or empty names are refused
        /// before any write is tried.
        /// </summary>
        public bool SaveFile(XDocument doc, string fileName)
        {
            if (fileName != "" && fileName != null)
            {
                try {
                    doc.Save(fileName);
                }
                catch
                {
                    logger.WriteToLog("Error Creating File " + fileName, LogStates.ConfigFileError);
                    return false;
                }
                return true;
            }
            else
            {
                logger.WriteToLog("No File Path " + fileName, LogStates.ConfigFileError);
                return false;
            }
        }
        /// <summary>
        /// Lists the .xml files in path by bare name, taking the part after the last backslash and
        /// cutting it at its first dot, e.g. C:\cfg\main.xml gives main and a.b.xml gives a. An
        /// empty folder gives an empty collection plus a log entry; errors from Directory.GetFiles,
        /// such as a missing folder, are not caught.
        /// </summary>
        internal ObservableCollection<string> GetConfigFiles(string path)
        {
            ObservableCollection<string> filesObservable = new ObservableCollection<string>();
            string[] files = Directory.GetFiles(path, "*.xml");

            if (files.Length != 0)
            {
                foreach (string file in files)
                {
                    string[] fullFileName = file.Split('\\');
                    string justFileName = fullFileName[fullFileName.Length - 1].Split('.')[0];
                    filesObservable.Add(justFileName);
                }
            }
            else {
                logger.WriteToLog("Cant fins Xml File in " + path, LogStates.ConfigFileError);
            }
            return filesObservable;
        }
        /// <summary>
        /// Appends a Server element to Servers and saves. A missing file is first created as a
        /// skeleton by GetXmlFile; a file without a Servers element, or a null name or path refused
        /// by XAttribute, throws inside the try, and the catch logs and returns false.
        /// </summary>
        public bool AddServerToTfsList(string serverName, string serverPath, string fileName)
        {
            if (fileName != "" && fileName != null)
            {
                
                try
                {
                    XDocument doc = GetXmlFile(fileName);
                    XElement NewServer = new XElement("Server");
                    NewServer.Add(new XAttribute("ServerName", serverName));
                    NewServer.Add(new XAttribute("ServerPath", serverPath));
                    doc.Root.Element("Servers").Add(NewServer);
                    // SaveFile logs its own failure and returns false.
                    if (!SaveFile(doc, fileName)) return false;
                }
                catch
                {
                    logger.WriteToLog("Error try to Add " + serverName + " " + serverPath + " to " + fileName, LogStates.ConfigFileError);
                    return false;
                }
                return true;

            }
            else
            {
               logger.WriteToLog("Cant fins Xml File in " + fileName, LogStates.ConfigFileError);
                return false;
            }
        }
        /// <summary>
        /// Builds a Group with one Project child per name and appends it to Groups before saving.
        /// Unlike AddServerToTfsList, loading and building happen outside the try, so a null list,
        /// a null name or a file without Groups throws to the caller instead of returning false.
        /// </summary>
        public bool AddGruop(string groupName, List<string> projectListName, string collectionName, string fileName)
        {
            if (fileName != "" && fileName != null)
            {
                XDocument doc = GetXmlFile(fileName);
                XElement NewGroup = new XElement("Group");
                NewGroup.Add(new XAttribute("GroupName", groupName));
                NewGroup.Add(new XAttribute("CollectionName", collectionName));
                foreach (string projectName in projectListName)
                {
                    XElement project = new XElement("Project");
                    project.Add(new XAttribute("ProjectName", projectName));
                    NewGroup.Add(project);
                }
                doc.Root.Element("Groups").Add(NewGroup);

                try
                {
                    // SaveFile catches its own errors and returns false.
                    if (!SaveFile(doc, fileName)) return false;
                }
                catch
                {
                    logger.WriteToLog("Error try to Add " + groupName + " " + projectListName + " to " + fileName, LogStates.ConfigFileError);
                    return false;
                }

                return true;
            }
            else
            {
                logger.WriteToLog("Cant fins Xml File in " + fileName, LogStates.ConfigFileError);
                return false;
            }

        }
        /// <summary>
        /// Turns each Group element into a ProjectsGroupModel in file order. A null or empty name
        /// gives an empty result; on any read error it keeps the groups already built and adds one
        /// placeholder group with no projects and an empty collection name.
        /// </summary>
        public ObservableCollection<ProjectsGroupModel> GetProjectsGroups(string fileName)
        {
            ObservableCollection<ProjectsGroupModel> groups = new ObservableCollection<ProjectsGroupModel>();
            
            if (fileName != "" && fileName != null)
            {

                try
                {
                    XDocument doc = GetXmlFile(fileName);
                    XElement xGroups = doc.Root.Element("Groups");
                    foreach (XElement xGroup in xGroups.Elements("Group"))
                    {
                        
                        List<string> projectList = new List<string>();
                        ProjectsGroupModel group;
                        foreach (XElement Project in xGroup.Elements("Project"))
                        {
                            // A Project without ProjectName throws here, which also ends the whole
                            // read in the catch.
                            string projectName = Project.Attribute("ProjectName").Value;
                            projectList.Add(projectName);
                        }
                        // Each Group needs a CollectionName attribute; without it Value throws and
                        // the catch takes over.
                        group = new ProjectsGroupModel(projectList, xGroup.Attribute("GroupName").Value, xGroup.Attribute("CollectionName").Value);
                        groups.Add(group); 
                    }
                }
                catch
                {
                    logger.WriteToLog("Can't Get Groups Data " + fileName, LogStates.ConfigFileError);
                    // Group elements after the failing one are never read, so the result holds the
                    // earlier groups followed by this placeholder.
                    groups.Add(new ProjectsGroupModel(new List<string>() , "missing collection name in config file",String.Empty));
                    return groups;
                }

            }
            else
            {
                 logger.WriteToLog("Wrong Path Configuration File " + fileName, LogStates.ConfigFileError);
            }
            return groups;
        }
        /// <summary>
        /// Maps the file onto a ParametersModelA holding the LocalFolder path and at most the first
        /// two servers. Returns null for an empty name or when any expected element or attribute is
        /// missing.
        /// </summary>
        public ParametersModelA GetServerInfo(string fullFileNameAndPath)
        {
            if (fullFileNameAndPath != "" && fullFileNameAndPath != null)
            {

                try
                {
                    ParametersModelA parameters = new ParametersModelA();
                    List<Tuple<string, string>> serverInfoList = new List<Tuple<string, string>>();
                    XDocument doc = GetXmlFile(fullFileNameAndPath);
                    XElement xServers = doc.Root.Element("Servers");
                    XElement xDownloadPath = doc.Root.Element("LocalFolder");
                    parameters.LocalPath = xDownloadPath.Attribute("Path").Value;

                    foreach (XElement xServer in xServers.Elements("Server"))
                    {
                        Tuple<string, string> server = new Tuple<string, string>(xServer.Attribute("ServerName").Value, xServer.Attribute("ServerPath").Value);
                        serverInfoList.Add(server);
                    }
                   

                    // With no servers, the four server fields keep whatever the new model starts
                    // with. Example: servers A then B give First=A and Second=B; a lone A gives
                    // First=A and Second=A; a third server is ignored.
                    if (serverInfoList.Count > 0)
                    {
                        parameters.FirstServerName = serverInfoList[0].Item1;
                        parameters.FirstServerUrl = serverInfoList[0].Item2;
                        if (serverInfoList.Count > 1)
                        {
                            parameters.SecondServerName = serverInfoList[1].Item1;
                            parameters.SecondServerUrl = serverInfoList[1].Item2;
                        }
                        else {
                            parameters.SecondServerName = serverInfoList[0].Item1;
                            parameters.SecondServerUrl = serverInfoList[0].Item2;
                        }
                    }
                    return parameters;
                }
                catch
                {
                    logger.WriteToLog("Can't Get Configuration Data " + fullFileNameAndPath, LogStates.ConfigFileError);
                    return null;
                }

            }
            else
            {
                logger.WriteToLog("Wrong Path Configuration File " + fullFileNameAndPath, LogStates.ConfigFileError);
                return null;
            }

        }

        /// <summary>
        /// File.Delete does nothing when the file is absent but throws for a null or empty path or
        /// a file in use, and nothing is caught here.
        /// </summary>
        public void DeleteFile(string fullFileNameAndPath)
        {
            File.Delete(fullFileNameAndPath);
        }

        /// <summary>
        /// Writes the settings over the file: each server whose name and URL are set, every group
        /// with its projects, and the local folder.
        /// </summary>
        public void ReWriteFile(string fullFileNameAndPath, ParametersModelA SelectedFileParams)
        {
            XElement xServers = new XElement("Servers");
            // A server slot is written only when both its name and URL are set. Example: a model
            // from GetServerInfo on a one-server file has Second equal to First, so the rewrite
            // stores that server twice.
            foreach (Tuple<string, string> server in new[] { Tuple.Create(SelectedFileParams.FirstServerName, SelectedFileParams.FirstServerUrl),
                Tuple.Create(SelectedFileParams.SecondServerName, SelectedFileParams.SecondServerUrl) })
            {
                if (!String.IsNullOrEmpty(server.Item1) && !String.IsNullOrEmpty(server.Item2))
                {
                    xServers.Add(new XElement("Server", new XAttribute("ServerName", server.Item1), new XAttribute("ServerPath", server.Item2)));
                }
            }
            XElement xGroups = new XElement("Groups");
            foreach (ProjectsGroupModel group in SelectedFileParams.GroupsList)
            {
                // GroupName and CollectionName must not be null, since XAttribute refuses null
                // values and the exception reaches the caller.
                XElement xGroup = new XElement("Group", new XAttribute("GroupName", group.GroupName), new XAttribute("CollectionName", group.CollectionName));
                foreach (string projectName in group.ProjectsNames)
                {
                    xGroup.Add(new XElement("Project", new XAttribute("ProjectName", projectName)));
                }
                xGroups.Add(xGroup);
            }
            // A null LocalPath is stored as an empty Path so that GetServerInfo can still read the
            // attribute.
            XElement xDownloadPath = new XElement("LocalFolder", new XAttribute("Path", SelectedFileParams.LocalPath ?? String.Empty));
            // Replaces the whole file, dropping anything else it held; SaveFile's result is not
            // passed on, so a failed write shows only in the log.
            SaveFile(new XDocument(new XElement("Tfs", xServers, xGroups, xDownloadPath)), fullFileNameAndPath);
        }


    }
}
