/*
 * Appends text lines to a log file made per run in a "log" folder beside the running assembly, and
 * creates that folder if it is missing. The file name joins the project name ("Global" when none
 * is given) with a timestamp down to the second.
 */
using System;
using System.IO;
using System.Reflection;

namespace DBTYPCmd
{
    public class Log
    {
        /// <summary>
        /// Full path of the log file, fixed in the constructor. Two Log objects made for one
        /// project within the same second get the same path and append to one file.
        /// </summary>
        private string _logPath;
        public Log()
            : this(null)
        {
        }


        private string _projectName = "Global";
        private string _logExtension = ".log";
        private string _logSubfolder = "log";


        public Log(string projectName)
        {
            if (projectName != null)
                _projectName = projectName;

            Assembly assembly = Assembly.GetExecutingAssembly();
            string exePath = Path.GetDirectoryName(assembly.Location);
            string logFolder = Path.Combine(exePath, _logSubfolder);

            if (!Directory.Exists(logFolder))
                Directory.CreateDirectory(logFolder);

            // The 24-hour clock keeps names apart and in time order.
            _logPath = _projectName + "_" + DateTime.Now.ToString("yyMMddHHmmss") + _logExtension;
            _logPath = Path.Combine(logFolder,_logPath);
            
        }

        /// <summary>
        /// Opens the file in append mode for each line and closes it again, so no handle stays open
        /// between calls and the first call creates the file.
        /// </summary>
        public void Write(string line)
        {
            using (StreamWriter w = File.AppendText(_logPath))
            {
                w.WriteLine(line);
                w.Close();
            }
        }
    }
}
