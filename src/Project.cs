using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SVN_Common;

namespace DBProjectUtil
{
    /// <summary>
    /// One entry from the projects file. Credentials and output settings are copied in by Program
    /// before CreateDeployFiles runs.
    /// </summary>
    class Project
    {
        private TraceSwitch _ts = new TraceSwitch("logLevelSwitch", "Application log level");

        public LogUtil.Logger Logger;
        private string _password = string.Empty;
        public string Username { get; set; }
        /// <summary>
        /// The password is write-only. It is kept in _password and passed only to the updater.
        /// </summary>
        public string Password { set { _password = value; } }

        public string ProjectName { get; set; }
        public string ProjectDirectory { get; set; }
        public string BaselineDirectory { get; set; }
        public string ProjectURI { get; set; }

        public string OutputDirectory { get; set; }
        public DateTime CommitStartDate { get; set; }
        public DateTime CommitEndDate { get; set; }

        public string GrantsFile { get; set; }
        public string CompileFile { get; set; }
        public string OrderFile { get; set; }
        public string ExcludeFile { get; set; }

        public string IncludeFile_Pre { get; set; }
        public string IncludeFile_Post { get; set; }

        public bool OutputContents { get; set; }
        public bool IncludeLocalFiles { get; set; }

        public List<string> PreDeployFiles { get; set; }
        public List<string> PostDeployFiles { get; set; }

        public List<string> DeployFileList = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Project()
        {
            ProjectName = "";
            ProjectDirectory = "";
            BaselineDirectory = "";
            ProjectURI = "";
            IncludeLocalFiles = false;
            OutputContents = true;

            // Logger is always null here. A fallback logger with an empty name and directory is
            // created, and GetProjectList later replaces it.
            if (Logger == null) { Logger = new LogUtil.Logger("DBTool_" + ProjectName, TraceLevel.Error, ProjectDirectory); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Project Name</param>
        /// <param name="directory">Project working directory where all files for this project will reside</param>
        /// <param name="baselineDir">Baseline directory for SVN</param>
        /// <param name="uri">URI for project (baseline location in SVN)</param>
        /// <param name="includeLocal">T/F to determine whether or not to include any actual SQL files in project directory but not SVN</param>
        /// <param name="outputContents">T/F to determine whether or not to include contents of files vs. names of files (finds relative path)</param>
        public Project(string name = "", string directory = "", string baselineDir = "", string uri = "", bool includeLocal = false, bool outputContents = true)
        {
            ProjectName = name;
            ProjectDirectory = directory;
            BaselineDirectory = baselineDir;
            ProjectURI = uri;
            IncludeLocalFiles = includeLocal;
            OutputContents = outputContents;

            if (Logger == null)
            {
                Logger = new LogUtil.Logger("DBTool_" + ProjectName, TraceLevel.Error, ProjectDirectory);
            }
        }

        /// <summary>
        /// Returns false and puts the exception message in msgs on any failure. Messages from the
        /// generators are not passed back.
        /// </summary>
        public bool CreateDeployFiles(out string msgs)
        {
            msgs = string.Empty;
            bool success = false;

            try
            {
                string localMsgs = string.Empty;
                DBProjectUpdater updater = new DBProjectUpdater(Username, _password, IncludeLocalFiles, PreDeployFiles, PostDeployFiles);
                updater.Logger = this.Logger;

                if (DeployFileList == null) { DeployFileList = new List<string>(); }

                // Clear existing deploy file(s) in this project directory
                string[] files = Directory.GetFiles(ProjectDirectory, "*Deploy*.sql", SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    File.Delete(file);
                }

                // Output based on specified setting
                if (OutputContents)
                {
                    // Contents mode replaces the list, while single-file mode appends to it.
                    // Repeated calls therefore accumulate paths only in single-file mode.
                    DeployFileList = GenerateFilesWithContents(updater, out localMsgs);
                }
                else
                {
                    string file = GenerateSingleFile(updater, out localMsgs);
                    DeployFileList.Add(file);
                }

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                if (msgs.Length > 0)
                {
                    msgs = string.Format("{0}{1}{2}", msgs, Environment.NewLine, ex.Message);
                }
                else
                {
                    msgs = ex.Message;
                }
            }

            return success;
        }

        /// <summary>
        /// Generates a single deploy file
        /// </summary>
        private string GenerateSingleFile(DBProjectUpdater updater, out string msgs)
        {
            msgs = string.Empty;
            string localMsgs = string.Empty;

            // GrantsFile and CompileFile are set only when the line has fields 4 and 5. Otherwise
            // they are null, and the deploy goes on without them.
            string file = updater.generateScriptsForProject(ProjectDirectory, CommitStartDate, ref localMsgs, (GrantsFile ?? string.Empty).Trim(), (CompileFile ?? string.Empty).Trim());
            if (localMsgs.Length > 0)
            {
                msgs += localMsgs;
            }
            else
            {
                msgs = string.Format("{0}Finished generating {1}\\{2}_deploy.sql", msgs, ProjectDirectory, ProjectName);
            }

            return file;
        }

        /// <summary>
        /// Generates deploy files containing the script contents
        /// </summary>
        private List<string> GenerateFilesWithContents(DBProjectUpdater updater, out string msgs)
        {
            msgs = string.Empty;
            string localMsgs = string.Empty;

            List<string> deployFiles = updater.generateDeployFilesForProject(ProjectDirectory, ProjectName, OutputDirectory, CommitStartDate, ref localMsgs, (GrantsFile ?? string.Empty).Trim(), (CompileFile ?? string.Empty).Trim());
            if (localMsgs.Length > 0)
            {
                msgs += localMsgs;
            }
            else
            {
                msgs = string.Format("{0}Finished generating {1} deploy files", msgs, deployFiles.Count.ToString());
            }

            return deployFiles;
        }
    }
}
