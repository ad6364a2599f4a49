/*
 * Builds witadmin command lines that export or import work item type definitions and global lists,
 * and runs them by piping them into one cmd.exe process. The Upload and Download methods build a
 * /collection and /p prefix. WitsCMD adds one line per work item type, each with its XML file
 * path. CmdRunListCommands writes all the lines to cmd's input, closes it, and appends the
 * collected output to the given MessageViewModel. The returned list holds only exception messages
 * from running the process, not witadmin's own errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using UITFS.Models;

namespace UITFS.Helpers
{
    public class CmdHelper
    {
        private string Upcommand = "witadmin importwitd";
        private string Downcommand = "witadmin exportwitd";
        private string GlobalUpcommand = "Witadmin importgloballist ";
        private string GlobalDowncommand = "Witadmin exportgloballist ";

        /// <summary>
        /// Removes double quotes, percent signs, CR and LF, then wraps the value in double quotes,
        /// so each value stays one quoted argument on one cmd line; null becomes "". Example: a"b%c
        /// gives "abc".
        /// </summary>
        private string Quote(string value)
        {
            string safe = (value ?? "").Replace("\"", "").Replace("%", "").Replace("\r", "").Replace("\n", "");
            return "\"" + safe + "\"";
        }

        public List<string> CmdRunListCommands(List<string> commands, MessageViewModel message)
        {
            // With no commands, no process starts and null is returned, unlike the empty list
            // returned after a clean run; WitsCMD passes this on when witsName is empty.
            if (commands == null || commands.Count == 0)
                return null;
            List<string> log = new List<string>();
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
            try
            {
                p.Start();
                // Output is read while the input is written, so cmd never blocks on a full output
                // pipe while this blocks on a full input pipe.
                Task<string> output = p.StandardOutput.ReadToEndAsync();
                // Disposing the writer closes cmd's input, so cmd reaches end of input after the
                // last command and exits, which lets the pending output read finish.
                using (StreamWriter sw = p.StandardInput)
                {
                    if (sw.BaseStream.CanWrite)
                    {
                        foreach (string command in commands)
                        {
                            sw.WriteLine(command);
                        }
                    }
                }
                
                // Standard error is not redirected, so it is not captured here.
                string[] linesOfCmd = output.Result.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                foreach (string Line in linesOfCmd)
                {
                    // Skips empty lines and every line equal to the last element of the split.
                    // Example: output "A\r\nB\r\nP>" splits into A, B and P>, and only A and B are
                    // added.
                    if (Line != "" && Line != linesOfCmd[linesOfCmd.Length-1])
                    {
                        message.AddLine(Line);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from starting, writing or reading becomes one log entry; lines
                // already added to message stay.
                log.Add("Cmd Method Fail : " + e.Message);
            }
            finally
            {
                p.Dispose();
            }
            return log;
        }

        /// <summary>
        /// For a download the name is passed with /n:, while an upload names only the file.
        /// Example: prefix P, project Proj, name Bug, folder D, download: P /n:"Bug"
        /// /f:"D\Proj_Bug.xml".
        /// </summary>
        public List<string> WitsCMD(string CommandAndUrl, string projectName, List<string> witsName, string filePath,
            bool isDownLoad, MessageViewModel message)
        {
            List<string> commands = new List<string>();
            foreach (string w in witsName)
            {
                string lineCMD = CommandAndUrl;
                if (isDownLoad)
                    lineCMD += " /n:" + Quote(w) + " " ;

                commands.Add(lineCMD + " /f:" + Quote(filePath + "\\" + projectName + "_" + w + ".xml"));
            }
            return CmdRunListCommands(commands, message);
        }

        public List<string> UploadWits(string Url, string collectinName, string projectName,
            List<string> witsName,string filePath, MessageViewModel message)
        {
            // Url and the collection name are joined with nothing between them, so Url must
            // already end with whatever separator the server path needs.
            return WitsCMD(Upcommand + " /collection:" + Quote(Url + collectinName) + " /p:" + Quote(projectName),
                projectName, witsName ,filePath,false, message);
        }

        public List<string> DownloadWits(string Url, string collectinName, string projectName,
            List<string> witsName, string filePath, MessageViewModel message)
        {
            return WitsCMD(Downcommand + " /collection:" + Quote(Url + collectinName) + " /p:" + Quote(projectName) + " ",
                projectName, witsName, filePath, true, message);
        }

        public string DownloadGlobalList(string serverUrl, string colectionName, string localPath, MessageViewModel message)
        {
            List<string> commands = new List<string>();
            commands.Add(GlobalDowncommand + " /collection:" + Quote(serverUrl + colectionName) + " /f:" + Quote(localPath + "\\GlobalList.xml"));
            List<string> log = CmdRunListCommands(commands, message);
            // One command is run, so the log is not null here; the first exception message or an
            // empty string is returned.
            return log.Count > 0 ? log[0] : "";
        }
        public string UploadGlobalList(string serverUrl, string colectionName, string localPath, MessageViewModel message)
        {
            List<string> commands = new List<string>();
            commands.Add(GlobalUpcommand + " /collection:" + Quote(serverUrl + colectionName) + " /f:" + Quote(localPath + "\\GlobalList.xml"));
            List<string> log = CmdRunListCommands(commands, message);
            return log.Count > 0 ? log[0] : "";
        }
    }
}
