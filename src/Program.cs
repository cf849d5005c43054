/*
 * Builds deploy files either through a GUI or from the command line. With no arguments, Main hides
 * the console and runs the DBTool form. With arguments, it parses slash options, asks for
 * credentials through FormAuthentication when a username or password is blank, and fills one
 * Program instance. Username, Password, OutputContents and OutputDirectory must be set before
 * GetProjectList, because it copies them into every Project it parses from the pipe-delimited
 * projects file. UpdateProjects then calls CreateDeployFiles on each project in turn and reports
 * failures on the console and in the log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace DBProjectUtil
{
    /// <summary>
    /// Main creates one instance per command-line run and fills its fields before it loads the
    /// projects.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The level for "logLevelSwitch" comes from the application configuration. The constructor
        /// gives it to the logger.
        /// </summary>
        private TraceSwitch _ts = new TraceSwitch("logLevelSwitch", "Application log level");

        /// <summary>
        /// Copied into each Project by GetProjectList; changing them afterwards does not reach
        /// projects already parsed.
        /// </summary>
        protected string Username = string.Empty;
        protected string Password = string.Empty;
        /// <summary>
        /// Keyed by the upper-cased project name. It is null until Main assigns the result of
        /// GetProjectList, so UpdateProjects must run after that.
        /// </summary>
        protected Dictionary<string, Project> ProjectList = null;
        /// <summary>
        /// True writes script contents into the deploy files and false writes relative paths; it is
        /// set from /t.
        /// </summary>
        protected bool OutputContents = true;
        /// <summary>
        /// Empty means each project writes into its own ProjectDirectory; otherwise every project
        /// shares this directory.
        /// </summary>
        protected string OutputDirectory = string.Empty;
        private LogUtil.Logger _logger;
        private bool _interactive;
        public bool Interactive
        {
            get { return _interactive; }
            set { _interactive = value; }
        }

        // Constructor
        public Program()
        {
            // ERROR, INFO, WARN, VERBOSE
            _logger = new LogUtil.Logger("DBTool", _ts.Level, "");
        }

        /// <summary>
        /// Windows Forms dialogs such as OpenFileDialog and the modal forms shown here need a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // setConsoleWindowVisibility finds the console window by this title, so the title must
            // be set before showGUI runs.
            Console.Title = "DB Utility";

            // No arguments opens the GUI; any argument, even an unknown one, selects the
            // command-line path.
            if (args.Length == 0)
            {
                // Open gui
                showGUI();
            }
            else
            {
                // Defaults to N, so the command-line run goes ahead silently unless /i gives
                // another value.
                string interactive = "N"; // Default
                string userName = string.Empty;
                string password = string.Empty;
                string projectsFilePath = string.Empty;
                string outputDirPath = string.Empty;
                bool outputContents = true;

                // Assuming /i was ALWAYS specified first
                for (int arg = 0; arg < args.Length; arg++)
                {
                    // Options are lower-cased and only their first two characters are compared, so
                    // "/D" and "/dir" both select the projects-file option. Arguments one
                    // character long are ignored.
                    string option = args[arg].ToLower();
                    if (option.Length > 1)
                    {
                        switch (option.Substring(0, 2))
                        {
                            case "/h":
                            case "/H":
                            case "/?":
                                {
                                    // Help appears in a message box and Main returns at once, so
                                    // none of the other options are acted on.
                                    CommandLineHelp();
                                    return;
                                }
                            case "/i":
                            case "/I":
                                {
                                    // Options that take a value read it with ++arg, which also
                                    // keeps the loop from treating that value as an option. An
                                    // option given last with no value reads an empty value.
                                    interactive = args.ElementAtOrDefault(++arg) ?? string.Empty;
                                    // If interactive is not specified or anything other than N, run GUI
                                    if (interactive.Trim().ToUpper() != "N")
                                    {
                                        // Any value other than N, including a missing value read
                                        // as empty, opens the GUI and drops the remaining
                                        // arguments; options parsed before /i are discarded too.
                                        showGUI();
                                        return;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            case "/t":
                            case "/T":
                                {
                                    // Only N, in any case, turns contents off; a missing or
                                    // different value keeps the default of true.
                                    if ((args.ElementAtOrDefault(++arg) ?? string.Empty).ToUpper() == "N")
                                    {
                                        outputContents = false;
                                    }
                                    break;
                                }
                            case "/d":
                            case "/D":
                                {
                                    // A missing or nonexistent path is handled later by
                                    // GetProjectList, which opens a file dialog.
                                    projectsFilePath = args.ElementAtOrDefault(++arg) ?? string.Empty;
                                    break;
                                }
                            case "/o":
                            case "/O":
                                {
                                    outputDirPath = args.ElementAtOrDefault(++arg) ?? string.Empty;
                                    // If output directory does not exist, set to current path
                                    if (!Directory.Exists(outputDirPath))
                                    {
                                        // For example, "/o C:\Missing" with no such folder, or /o
                                        // given last with no value, falls back to the working
                                        // directory the tool was started from.
                                        outputDirPath = Directory.GetCurrentDirectory();
                                    }

                                    break;
                                }
                            case "/u":
                            case "/U":
                                {
                                    // Taken as given; the blank check after the loop decides
                                    // whether the credential dialog is needed.
                                    userName = args.ElementAtOrDefault(++arg) ?? string.Empty;
                                    break;
                                }
                            case "/p":
                            case "/P":
                                {
                                    // Like the username, kept as given here and checked for
                                    // blankness after parsing.
                                    password = args.ElementAtOrDefault(++arg) ?? string.Empty;
                                    break;
                                }
                            default: // skip project file input, just in case
                                {
                                    break;
                                }
                        }

                    }

                    // This branch runs only with at least one argument, so the flag is always true
                    // once the loop ends.
                    _isCommandLine = true;
                }


                FormAuthentication form;
                // The dialog appears when either value is blank. On OK it replaces both, so a
                // username passed with /u is overwritten by the dialog's value. On Cancel the
                // command-line values, possibly empty, are kept and the run continues.
                if (string.IsNullOrWhiteSpace(userName) || string.IsNullOrWhiteSpace(password))
                {
                    form = new FormAuthentication();
                    form.ShowDialog();
                    if (form.DialogResult == DialogResult.OK)
                    {
                        userName = form.Username.Trim();
                        password = form.Password.Trim();
                    }
                    form.Close();
                }

                // Continue doing the thing
                Program p = new Program();
                // Always false in this branch, because _isCommandLine was set during argument
                // parsing.
                p.Interactive = !_isCommandLine;
                p.Username = userName;
                p.Password = password;

                // Old deploy files are cleared here only when /o supplied a directory; only
                // top-level files matching *Deploy*.sql are removed.
                if (!string.IsNullOrWhiteSpace(outputDirPath))
                {
                    p.OutputDirectory = outputDirPath;

                    // Delete deploy files
                    string[] deployFiles = Directory.GetFiles(p.OutputDirectory, "*Deploy*.sql", SearchOption.TopDirectoryOnly);
                    foreach (string file in deployFiles)
                    {
                        File.Delete(file);
                    }
                }

                // Must stay before GetProjectList, which copies OutputContents, OutputDirectory
                // and the credentials into each Project.
                p.OutputContents = outputContents;
                // If no projects file is found or chosen, the dictionary is empty and
                // UpdateProjects writes nothing.
                p.ProjectList = p.GetProjectList(projectsFilePath);
                p.UpdateProjects();
            }
        }

        /// <summary>
        /// Shows the option summary in a message box.
        /// </summary>
        private static void CommandLineHelp()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("This command-line utility is used to:");
            builder.AppendLine("   Update ALL specified DB Projects");
            builder.AppendLine("      - Project settings must be in formatted text file");
            builder.AppendLine();
            builder.AppendLine("Parameters accepted are:");
            builder.AppendLine("/i   Interactive option (Y/N)");
            builder.AppendLine("   DBProjectUtil.exe /i N -will execute silently, anything else will open GUI");
            builder.AppendLine();
            builder.AppendLine("/t Y   - outputs SCRIPT CONTENTS in deploy file");
            builder.AppendLine("      - N will output relative file paths in deploy file");
            builder.AppendLine();
            builder.AppendLine("/d <path_to_projects text file   - expects full path to text file with list of projects");
            builder.AppendLine("      - If not specified or not existing, dialog will open to browse to the relevant file");
            builder.AppendLine("/o <path_to_output_directory   - expects full path to directory where deploy files will be created");
            builder.AppendLine("      - If not specified, will output to project\'s directory specified in projects text file");
            builder.AppendLine();
            builder.AppendLine("/u username   - accepts svn username");
            builder.AppendLine("      - If not specified, dialog will popup for entering credentials");
            builder.AppendLine("/p password   - accepts svn password");
            builder.AppendLine("      - If not specified, dialog will popup for entering credentials");
            builder.AppendLine();
            builder.AppendLine("DBProjectUtil.exe /i N /t Y /o c:\\Deployment\\SQLScripts");

            MessageBox.Show(builder.ToString(), "Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Prefixes projectDirectory and a backslash to each non-blank trimmed line; for example,
        /// "C:\Proj" and "Tables\a.sql" give "C:\Proj\Tables\a.sql". Exact duplicates are skipped.
        /// A missing file gives an empty list, and so does a read error, which also drops the lines
        /// already read.
        /// </summary>
        private static List<string> GetIncludeFileList_Absolute(string projectDirectory, string includeFilePath)
        {
            List<string> list = new List<string>();
            string file = string.Empty;

            try
            {
                if (File.Exists(includeFilePath))
                {
                    foreach (string line in File.ReadLines(includeFilePath))
                    {
                        if (string.IsNullOrEmpty(line.Trim())) { continue; }
                        file = string.Format("{0}\\{1}", projectDirectory.Trim(), line.Trim());
                        if (!list.Contains(file))
                        {
                            list.Add(file);
                        }
                    }
                }
            }
            catch (Exception)
            {
                list = new List<string>();
            }

            return list;
        }

        /// <summary>
        /// Uses the same reading rules as the absolute version but keeps each trimmed line as
        /// written. The duplicate check is case-sensitive, so "a.sql" and "A.sql" both stay.
        /// GetProjectList uses this method for the pre- and post-deploy lists.
        /// </summary>
        private static List<string> GetIncludeFileList_Relative(string includeFilePath)
        {
            List<string> list = new List<string>();

            try
            {
                if (File.Exists(includeFilePath))
                {
                    foreach (string line in File.ReadLines(includeFilePath))
                    {
                        if (string.IsNullOrEmpty(line.Trim())) { continue; }
                        if (!list.Contains(line.Trim()))
                        {
                            list.Add(line.Trim());
                        }
                    }
                }
            }
            catch (Exception)
            {
                list = new List<string>();
            }

            return list;
        }

        private Dictionary<string, Project> GetProjectList(string projectsFilePath)
        {
            Dictionary<string, Project> plist = new Dictionary<string, Project>();
            // Make sure projects file exists
            if (string.IsNullOrWhiteSpace(projectsFilePath) || !File.Exists(projectsFilePath))
            {
                // Prompt for file location
                string defaultFolder = Directory.GetCurrentDirectory();
                // The dialog starts in the working directory with projects.txt suggested.
                // Cancelling leaves the path unchanged, so the following check returns an empty
                // dictionary.
                OpenFileDialog dialogOpenFile = new OpenFileDialog();
                dialogOpenFile.InitialDirectory = defaultFolder;
                dialogOpenFile.CheckFileExists = true;
                dialogOpenFile.DefaultExt = "txt";
                dialogOpenFile.Multiselect = false;
                dialogOpenFile.FileName = "projects.txt";

                if (dialogOpenFile.ShowDialog() == DialogResult.OK)
                {
                    projectsFilePath = dialogOpenFile.FileName;
                }
            }
            // If no file, return empty dictionary
            if (!File.Exists(projectsFilePath))
            {
                return new Dictionary<string, Project>();
            }

            Project project;

            foreach (string line in File.ReadLines(projectsFilePath))
            {
                // Lines beginning with "--" are comments, and blank lines are skipped. The check
                // runs before trimming, so an indented "--" line is parsed as a project.
                if (line.StartsWith("--", StringComparison.CurrentCulture) || string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                // Names are compared upper-cased, so the first line for a name wins and a later
                // "sales" is skipped after "Sales".
                project = ParseProjectString(line.Trim());
                if (project == null || plist.ContainsKey(project.ProjectName.ToUpper()))
                {
                    continue;
                }

                // These settings come from this instance, so its fields must be filled before this
                // method is called.
                project.Logger = _logger;
                project.Username = this.Username;
                project.Password = this.Password;
                project.OutputContents = this.OutputContents;
                if (string.IsNullOrWhiteSpace(OutputDirectory))
                {   // Use project working directory
                    project.OutputDirectory = project.ProjectDirectory;
                }
                else
                {   // Use output directory specified by user
                    project.OutputDirectory = this.OutputDirectory;
                }

                // The include lists are read only when field 8 is set. A path field the line lacks
                // is null, which File.Exists treats as missing, so the list comes back empty.
                // Without the flag, PreDeployFiles and PostDeployFiles stay unset.
                if (project.IncludeLocalFiles)
                {
                    project.PreDeployFiles = GetIncludeFileList_Relative(project.IncludeFile_Pre);
                    project.PostDeployFiles = GetIncludeFileList_Relative(project.IncludeFile_Post);
                }

                plist.Add(project.ProjectName.ToUpper(), project);
            }

            return plist;
        }

        /// <summary>
        /// Splits the line on '|', strips double quotes, trims each field, and assigns the fields
        /// by position as numbered in ProjectParamsPosition. Fields beyond position 12 are ignored,
        /// and fields the line lacks keep the defaults set by Project.
        /// </summary>
        private static Project ParseProjectString(string projectString = "")
        {
            Project p = new Project();

            var projParams = projectString.Split(new char[] { '|' });
            string param = string.Empty;
            DateTime date;
            for (int i = 0; i < projParams.Length; i++)
            {
                param = projParams[i].Replace("\"", "").Trim();
                switch (i)
                {
                    case ((int)ProjectParamsPosition.Name): // 0
                        p.ProjectName = param;
                        break;
                    case ((int)ProjectParamsPosition.ProjectDirectory): // 1
                        p.ProjectDirectory = param;
                        break;
                    case ((int)ProjectParamsPosition.BaselineDirectory): // 2
                        // A field starting with a backslash is appended to ProjectDirectory, which
                        // is why field 1 must come first; for example, "C:\Proj" and "\Baseline"
                        // give "C:\Proj\Baseline". Other values are used as written.
                        if (param.StartsWith("\\"))
                        {
                            p.BaselineDirectory = string.Format("{0}{1}", p.ProjectDirectory, param);
                        }
                        else
                        {
                            p.BaselineDirectory = param;
                        }
                        break;
                    case ((int)ProjectParamsPosition.ProjectURI): // 3
                        p.ProjectURI = param;
                        break;
                    case ((int)ProjectParamsPosition.GrantsFile): // 4
                        if (param.StartsWith("\\"))
                        {
                            p.GrantsFile = string.Format("{0}{1}", p.ProjectDirectory, param);
                        }
                        else
                        {
                            p.GrantsFile = param;
                        }
                        break;
                    case ((int)ProjectParamsPosition.CompileFile): // 5
                        if (param.StartsWith("\\"))
                        {
                            p.CompileFile = string.Format("{0}{1}", p.ProjectDirectory, param);
                        }
                        else
                        {
                            p.CompileFile = param;
                        }
                        break;
                    case ((int)ProjectParamsPosition.OrderFile): // 6
                        if (param.StartsWith("\\"))
                        {
                            p.OrderFile = string.Format("{0}{1}", p.ProjectDirectory, param);
                        }
                        else
                        {
                            p.OrderFile = param;
                        }
                        break;
                    case ((int)ProjectParamsPosition.ExcludeFile): // 7
                        if (param.StartsWith("\\"))
                        {
                            p.ExcludeFile = string.Format("{0}{1}", p.ProjectDirectory, param);
                        }
                        else
                        {
                            p.ExcludeFile = param;
                        }
                        break;
                    case ((int)ProjectParamsPosition.IncludeFlag): // 8
                        // Y, YES and TRUE in any case, or 1, turn local files on; anything else,
                        // including an empty field, turns them off.
                        if (param.ToUpper() == "Y" || param.ToUpper() == "YES" || param.ToUpper() == "TRUE" || param == "1")
                        {
                            p.IncludeLocalFiles = true;
                        }
                        else
                        {
                            p.IncludeLocalFiles = false;
                        }
                        break;
                    case ((int)ProjectParamsPosition.IncludeFile_Pre): // 9
                        if (param.StartsWith("\\"))
                        {
                            p.IncludeFile_Pre = string.Format("{0}{1}", p.ProjectDirectory, param);
                        }
                        else
                        {
                            p.IncludeFile_Pre = param;
                        }
                        break;
                    case ((int)ProjectParamsPosition.IncludeFile_Post): // 10
                        if (param.StartsWith("\\"))
                        {
                            p.IncludeFile_Post = string.Format("{0}{1}", p.ProjectDirectory, param);
                        }
                        else
                        {
                            p.IncludeFile_Post = param;
                        }
                        break;
                    case ((int)ProjectParamsPosition.CommitStartDate): // 11
                        // A date that does not parse leaves the default DateTime, the same as a
                        // missing field.
                        if (DateTime.TryParse(param, out date))
                        {
                            p.CommitStartDate = date;
                        }
                        break;
                    case ((int)ProjectParamsPosition.CommitEndDate): // 12
                        if (DateTime.TryParse(param, out date))
                        {
                            p.CommitEndDate = date;
                        }
                        break;
                    default:
                        break;
                }
            }

            return p;
        }

        /// <summary>
        /// Projects run one after another. CreateDeployFiles catches its own exceptions, so one
        /// failing project does not stop the rest; its messages are shown and logged, and the
        /// failed projects are listed at the end.
        /// </summary>
        private void UpdateProjects()
        {
            // Receives each project's message from CreateDeployFiles and is reused for every
            // project.
            string msgs = string.Empty;
            List<string> failedProjects = new List<string>();
            List<string> deployFiles = new List<string>();
            foreach (var project in ProjectList.Values)
            {
                // The directory printed is OutputDirectory when contents are written and
                // ProjectDirectory otherwise.
                Console.WriteLine(string.Format("Creating deploy file(s) for {0} in directory: [{1}]. {2}File(s) will contain {3}{2}",
                                        project.ProjectName,
                                        project.OutputContents ? project.OutputDirectory : project.ProjectDirectory,
                                        Environment.NewLine,
                                        project.OutputContents ? "Contents of Script File(s)" : "Relative Paths to Script File(s)"));
                // A false result adds the project to the failure list and logs at Error level; the
                // loop then carries on.
                if (!project.CreateDeployFiles(out msgs))
                {
                    failedProjects.Add(project.ProjectName);
                    msgs = string.Format("Creating deploy file(s) for {0} failed: {1}", project.ProjectName, msgs);
                    Console.WriteLine(msgs);
                    _logger.LogMessage(msgs, TraceLevel.Error);
                }
                // Gathers the files that each project reports having written.
                deployFiles.AddRange(project.DeployFileList);

            }

            // Printed only when at least one project failed.
            if (failedProjects.Count > 0)
            {
                Console.WriteLine(string.Format("Failed project(s): {0}", string.Join(", ", failedProjects)));
            }
        }

        #region Import dlls from user32.dll for setting window visibility

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        #endregion

        /// <summary>
        /// Finds the window whose title equals title and hides or shows it; if no window matches,
        /// nothing happens.
        /// </summary>
        private static void setConsoleWindowVisibility(bool visible, string title)
        {
            //Use FindWindow to get a handle on the console window by passing it the console title. A IntPtr handle to the window will be returned.  
            IntPtr hWnd = FindWindow(null, title);

            //Check to see if a window handle was returned from FindWindow.  
            if (hWnd != IntPtr.Zero)
            {
                //If visibile = false, hide the window, else show it.  
                if (!visible)
                    // SW_HIDE = 0
                    ShowWindow(hWnd, 0);
                else
                    // SW_NORMAL = 1
                    ShowWindow(hWnd, 1);
            }
        }

        /// <summary>
        /// Static so that Main can set it during argument parsing, before any Program instance
        /// exists.
        /// </summary>
        private static bool _isCommandLine = false;
        private static void showGUI()
        {
            // Hides the console so that only the form is visible.
            setConsoleWindowVisibility(false, Console.Title);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DBTool dbTool = new DBTool();
            // Application.Run blocks until DBTool closes; after that Main returns and the process
            // ends.
            Application.Run(dbTool);
        }
    }

    /// <summary>
    /// Field positions within a projects-file line, read by ParseProjectString. OutputContents (13)
    /// has no case there, so a fourteenth field is ignored.
    /// </summary>
    public enum ProjectParamsPosition
    {
        Name, // = 0
        ProjectDirectory, // = 1
        BaselineDirectory, // = 2
        ProjectURI, // = 3
        GrantsFile, // = 4
        CompileFile, // = 5
        OrderFile, // = 6
        ExcludeFile, // = 7
        IncludeFlag, // = 8
        IncludeFile_Pre, // = 9
        IncludeFile_Post, // = 10
        CommitStartDate, // = 11
        CommitEndDate, // = 12
        OutputContents // = 13
    }
}
