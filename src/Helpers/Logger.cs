/*
 * Appends text lines to Logges.txt in a folder given on first use. GetLoger creates one shared
 * instance; each write opens the file, appends one line and closes it again.
 */
using System;
using System.IO;
using UITFS.Enums;

namespace UITFS.Helpers
{
    public class Logger
    {
        private string FilePath { get; set; }
        private static Logger _logger;
        private Logger(string path)
        {
           FilePath = path + "\\Logges.txt";
            CreateIfNotExcists();
        }

        private void CreateIfNotExcists()
        {
            Write(string.Format("{0} New Run : ", DateTime.Now));
        }

        public void WriteToLog(string message, LogStates state)
        {
            // A state not listed writes no header line; the message lines follow in any case.
            switch (state)
            {
                case LogStates.CmdError:
                    Write("Error in Cmd");
                    break;
                case LogStates.CmdRespon:
                    Write("Cmd Respond");
                    break;
                case LogStates.ServerError:
                    Write("Error Conect to TFS");
                    break;
                case LogStates.InnerMassege:
                    Write("App Inner Message");
                    break;
                case LogStates.ConfigFileError:
                    Write("Files Configuration Error");
                    break;
            }
            // Splits on '\n' only, so a '\r' from a Windows line break stays at the end of its
            // line.
            string[] lines = message.Split('\n');
            foreach(string line in lines)
            {
                Write(line);
            }
            
        }
        private void Write(string message)
        {
            using (StreamWriter w = File.AppendText(FilePath))
            {
                 w.WriteLine(message);
            }
        }

        public static Logger GetLoger(string path)
        {
            // The path is used only on the first call; later calls return the same instance
            // whatever path they pass.
            if (_logger == null)
            {
                _logger = new Logger(path);
            }
            return _logger;
        }
    }
}
