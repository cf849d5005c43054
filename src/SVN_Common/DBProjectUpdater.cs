using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;

namespace SVN_Common
{
    /// <summary>
    /// Updates a database project's Subversion working copy through the svn client on PATH, then
    /// writes its deploy script(s) in this order: the grants file, the pre-deploy local files, the
    /// files committed on or after the start date, the post-deploy local files, the grants file
    /// again and the compile file. Problems are added to errorMsg, one line each, and generation
    /// goes on with what is there.
    /// </summary>
    public class DBProjectUpdater
    {
        private string _username;
        private string _password;
        private bool _includeLocalFiles;

        public LogUtil.Logger Logger;
        /// <summary>
        /// Paths relative to the project directory, run only when local files are included.
        /// </summary>
        public List<string> NonSvnFilesList_PreDeploy { get; set; }
        public List<string> NonSvnFilesList_PostDeploy { get; set; }

        public DBProjectUpdater(string username, string password, bool includeLocalFiles)
            : this(username, password, includeLocalFiles, new List<string>(), new List<string>())
        {
        }

        public DBProjectUpdater(string username, string password, bool includeLocalFiles, List<string> preDeployFiles, List<string> postDeployFiles)
        {
            _username = username;
            _password = password;
            _includeLocalFiles = includeLocalFiles;
            NonSvnFilesList_PreDeploy = preDeployFiles;
            NonSvnFilesList_PostDeploy = postDeployFiles;
        }

        /// <summary>
        /// Writes projectDirectory\deploy.sql, one line a script: @@path for SQL*Plus, or :r path
        /// for SQL Server. Returns its full path.
        /// </summary>
        public string generateScriptsForProject(string projectDirectory, DateTime startDate, ref string errorMsg, string grantsFile, string compileFile, bool isSQLServer = false)
        {
            List<List<string>> scripts = collectScripts(projectDirectory, startDate, ref errorMsg, grantsFile, compileFile);

            StringBuilder builder = new StringBuilder();
            foreach (string script in scripts.SelectMany(list => list))
            {
                builder.AppendLine(string.Format(isSQLServer ? ":r {0}" : "@@{0}", script));
            }

            string deployFile = Path.Combine(projectDirectory, "deploy.sql");
            File.WriteAllText(deployFile, builder.ToString());
            Logger.LogMessage(string.Format("Wrote {0}", deployFile), TraceLevel.Info);

            return deployFile;
        }

        /// <summary>
        /// Writes the project's Pre-Deploy, Deploy and Post-Deploy files into its own directory.
        /// </summary>
        public List<string> generateDeployFilesForProject(string projectDirectory, DateTime startDate, ref string errorMsg, string grantsFile, string compileFile, bool isSQLServer = false)
        {
            return generateDeployFilesForProject(projectDirectory, new DirectoryInfo(projectDirectory).Name, projectDirectory, startDate, ref errorMsg, grantsFile, compileFile, isSQLServer);
        }

        /// <summary>
        /// Writes name_Pre-Deploy.sql, name_Deploy.sql and name_Post-Deploy.sql into the output
        /// directory, each script as a "-- path" line and its text (and GO for SQL Server).
        /// Returns their full paths.
        /// </summary>
        public List<string> generateDeployFilesForProject(string projectDirectory, string projectName, string outputDirectory, DateTime startDate, ref string errorMsg, string grantsFile, string compileFile, bool isSQLServer = false)
        {
            List<List<string>> scripts = collectScripts(projectDirectory, startDate, ref errorMsg, grantsFile, compileFile);
            string[] parts = { "Pre-Deploy", "Deploy", "Post-Deploy" };
            List<string> deployFiles = new List<string>();

            for (int i = 0; i < parts.Length; i++)
            {
                StringBuilder builder = new StringBuilder();
                foreach (string script in scripts[i])
                {
                    builder.AppendLine("-- " + script);
                    builder.AppendLine(File.ReadAllText(Path.Combine(projectDirectory, script)).TrimEnd());
                    if (isSQLServer)
                    {
                        builder.AppendLine("GO");
                    }
                }

                string deployFile = Path.Combine(outputDirectory, string.Format("{0}_{1}.sql", projectName, parts[i]));
                File.WriteAllText(deployFile, builder.ToString());
                Logger.LogMessage(string.Format("Wrote {0}", deployFile), TraceLevel.Info);
                deployFiles.Add(deployFile);
            }

            return deployFiles;
        }

        /// <summary>
        /// Returns the pre-deploy, committed and post-deploy scripts, relative to the project
        /// directory.
        /// </summary>
        private List<List<string>> collectScripts(string projectDirectory, DateTime startDate, ref string errorMsg, string grantsFile, string compileFile)
        {
            List<string> committed = getCommittedFiles(projectDirectory, startDate, ref errorMsg, grantsFile, compileFile);
            string grants = existingFile(projectDirectory, grantsFile, ref errorMsg);
            string compile = existingFile(projectDirectory, compileFile, ref errorMsg);

            List<string> pre = new List<string> { grants };
            List<string> post = new List<string>();
            if (_includeLocalFiles)
            {
                foreach (string file in NonSvnFilesList_PreDeploy)
                {
                    pre.Add(existingFile(projectDirectory, file, ref errorMsg));
                }
                foreach (string file in NonSvnFilesList_PostDeploy)
                {
                    post.Add(existingFile(projectDirectory, file, ref errorMsg));
                }
            }
            post.Add(grants);
            post.Add(compile);

            return new List<List<string>> { pre.Where(file => file != null).ToList(), committed, post.Where(file => file != null).ToList() };
        }

        /// <summary>
        /// Updates the working copy and returns the files committed on or after the start date's
        /// day under its URL, in the order of the revision that first touched each, leaving out
        /// files no longer there, those in exclude.txt and the grants and compile files.
        /// </summary>
        private List<string> getCommittedFiles(string projectDirectory, DateTime startDate, ref string errorMsg, string grantsFile, string compileFile)
        {
            List<string> files = new List<string>();
            string info;
            string log;
            // svn takes no date before 1970: a project line with no start date reads all history.
            string range = startDate.Year < 1970 ? "0" : string.Format(CultureInfo.InvariantCulture, "{{{0:yyyy-MM-dd}}}", startDate);

            Logger.LogMessage(string.Format("Updating {0}", projectDirectory), TraceLevel.Info);
            if (runSvn("update", projectDirectory, ref errorMsg) == null
                || (info = runSvn("info --xml", projectDirectory, ref errorMsg)) == null
                || (log = runSvn("log --xml -v -r " + range + ":HEAD", projectDirectory, ref errorMsg)) == null)
            {
                return files;
            }

            XmlDocument infoXml = new XmlDocument();
            infoXml.LoadXml(info);
            // Log paths start at the repository root; ^/trunk names the working copy's own URL.
            string prefix = Uri.UnescapeDataString(infoXml.SelectSingleNode("//relative-url").InnerText.TrimStart('^')).TrimEnd('/') + "/";

            HashSet<string> skipped = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { relativePath(projectDirectory, grantsFile), relativePath(projectDirectory, compileFile) };
            string excludeFile = Path.Combine(projectDirectory, "exclude.txt");
            if (File.Exists(excludeFile))
            {
                skipped.UnionWith(File.ReadLines(excludeFile).Where(line => line.Trim().Length > 0).Select(line => relativePath(projectDirectory, line)));
            }

            XmlDocument logXml = new XmlDocument();
            logXml.LoadXml(log);
            foreach (XmlNode entry in logXml.SelectNodes("/log/logentry"))
            {
                // The range starts at the last revision before that day, so dates are checked too.
                if (XmlConvert.ToDateTime(entry.SelectSingleNode("date").InnerText, XmlDateTimeSerializationMode.Local).Date < startDate.Date)
                {
                    continue;
                }

                foreach (XmlNode path in entry.SelectNodes("paths/path"))
                {
                    if (!path.InnerText.StartsWith(prefix, StringComparison.Ordinal))
                    {
                        continue;
                    }

                    string file = relativePath(projectDirectory, path.InnerText.Substring(prefix.Length));
                    if (!skipped.Contains(file) && File.Exists(Path.Combine(projectDirectory, file)))
                    {
                        files.Add(file);
                        skipped.Add(file);
                    }
                }
            }

            Logger.LogMessage(string.Format("{0} file(s) committed since {1:d} in {2}", files.Count, startDate, projectDirectory), TraceLevel.Info);
            return files;
        }

        /// <summary>
        /// Runs svn on the working copy and returns what it printed, or null after adding its error
        /// text to errorMsg.
        /// </summary>
        private string runSvn(string command, string projectDirectory, ref string errorMsg)
        {
            string arguments = string.Format("{0} \"{1}\" --non-interactive --no-auth-cache", command, projectDirectory);
            Logger.LogMessage("svn " + arguments, TraceLevel.Verbose);
            if (!string.IsNullOrEmpty(_username))
            {
                arguments += string.Format(" --username \"{0}\" --password \"{1}\"", _username, _password);
            }

            ProcessStartInfo startInfo = new ProcessStartInfo("svn", arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.StandardOutputEncoding = Encoding.UTF8;

            using (Process svn = Process.Start(startInfo))
            {
                Task<string> error = svn.StandardError.ReadToEndAsync();
                string output = svn.StandardOutput.ReadToEnd();
                svn.WaitForExit();
                if (svn.ExitCode != 0)
                {
                    addError(ref errorMsg, error.Result.Trim());
                    return null;
                }
                return output;
            }
        }

        /// <summary>
        /// Returns the file relative to the project directory, or null when it is empty or not
        /// there.
        /// </summary>
        private string existingFile(string projectDirectory, string file, ref string errorMsg)
        {
            if (string.IsNullOrEmpty(file))
            {
                return null;
            }

            string relative = relativePath(projectDirectory, file);
            string fullPath = Path.Combine(projectDirectory, relative);
            if (!File.Exists(fullPath))
            {
                addError(ref errorMsg, string.Format("File not found: {0}", fullPath));
                return null;
            }
            return relative;
        }

        /// <summary>
        /// The path relative to the project directory, with this system's separators: a path may
        /// come already prefixed with the directory, and with either / or \.
        /// </summary>
        private static string relativePath(string projectDirectory, string path)
        {
            char separator = Path.DirectorySeparatorChar;
            string directory = projectDirectory.Replace('/', separator).Replace('\\', separator).TrimEnd(separator) + separator;
            string relative = path.Trim().Replace('/', separator).Replace('\\', separator);
            if (relative.StartsWith(directory, StringComparison.OrdinalIgnoreCase))
            {
                relative = relative.Substring(directory.Length);
            }
            return relative.TrimStart(separator);
        }

        private void addError(ref string errorMsg, string message)
        {
            errorMsg += message + Environment.NewLine;
            Logger.LogMessage(message, TraceLevel.Error);
        }
    }
}
