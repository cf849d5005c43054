/*
 * A Windows Forms window collects the settings for building SQL deploy scripts and hands them to
 * DBProjectUpdater. On load it asks for Subversion credentials through FormAuthentication, then
 * fills in defaults: the parent of the working directory as the project folder, fixed names for
 * the grants and compile files, and a start date from the StartDate app setting. The update
 * methods copy text boxes, check boxes and list boxes into the public properties, and each action
 * calls them before it reads those properties. The Generate handler refreshes all of them and
 * passes the results to one of two generate calls. Every chosen file must lie inside the project
 * directory so that its path can be stored relative to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;

using SVN_Common;
using LogUtil;



namespace DBProjectUtil
{
    /// <summary>
    /// The public properties mirror the controls but are current only right after the matching
    /// update method has run; the controls hold the values the user actually sees.
    /// </summary>
    public class DBTool : Form
    {
        /// <summary>
        /// Its level comes from the logLevelSwitch entry of the application configuration, as
        /// TraceSwitch reads it, and is handed to the Logger created on load.
        /// </summary>
        private TraceSwitch _ts = new TraceSwitch("logLevelSwitch", "Application log level");
        /// <summary>
        /// Created in DBTool_Load and handed to DBProjectUpdater during generation; it stays null
        /// until the form has loaded.
        /// </summary>
        private Logger _logger;

        public string Username { get; set; }
        /// <summary>
        /// Write-only: the value lands in _password, which is what the Generate handler passes to
        /// DBProjectUpdater.
        /// </summary>
        public string Password { set { _password = value; } }
        /// <summary>
        /// Trimmed copy of the project text box. Every relative path in the form is measured from
        /// this folder, so it must be refreshed by updateProjectDirectory before use.
        /// </summary>
        public string ProjectDirectory { get; set; }
        public string BaselineDirectory { get; set; }
        public bool IncludeLocalFiles { get; set; }
        /// <summary>
        /// Snapshot of the pre-deploy list box made by updateInclude; later changes to the list are
        /// not seen here until that method runs again.
        /// </summary>
        public List<string> PreDeployFiles { get; set; }
        /// <summary>
        /// Same kind of snapshot as PreDeployFiles, taken from the post-deploy list box.
        /// </summary>
        public List<string> PostDeployFiles { get; set; }
        public bool IsSQLServer { get; set; }

        private string _password = string.Empty;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBoxAuthentication;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxUsername;
        private System.Windows.Forms.Label labelUsername;
        private System.Windows.Forms.GroupBox groupBoxLocalDirectory;
        private System.Windows.Forms.Button buttonSelectDirectory_Project;
        private System.Windows.Forms.TextBox textBoxDirectory_Project;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonGenerate;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Button buttonViewExcludeFile;
        private System.Windows.Forms.TextBox textBoxExcludeFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.GroupBox groupBoxAdditionalFiles;
        private System.Windows.Forms.CheckBox checkBoxIncludeLocalFiles;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button buttonSelectFile_Compile;
        private System.Windows.Forms.TextBox textBoxCompileFile;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button buttonSelectFile_Grants;
        private System.Windows.Forms.TextBox textBoxGrantsFile;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.GroupBox groupBoxPreDeployFiles;
        private System.Windows.Forms.GroupBox groupBoxPostDeployFiles;
        private System.Windows.Forms.ListBox listBoxPreDeployFiles;
        private System.Windows.Forms.ListBox listBoxPostDeployFiles;
        private System.Windows.Forms.Button buttonRemovePreDeployFiles;
        private System.Windows.Forms.Button buttonAddPreDeployFiles;
        private System.Windows.Forms.Button buttonAddPostDeployFiles;
        private System.Windows.Forms.Button buttonRemovePostDeployFiles;
        private System.Windows.Forms.OpenFileDialog openFileDialog_Multiple;
        private System.Windows.Forms.CheckBox checkBoxIncludeBaseline;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonSelectDirectory_Baseline;
        private System.Windows.Forms.TextBox textBoxDirectory_Baseline;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comboBoxOutputType;
        private System.Windows.Forms.Label labelOutputType;
        private System.Windows.Forms.CheckBox checkBoxSQLServer;

        public DBTool()
        {
            InitializeComponent();
        }

        private void DBTool_Load(object sender, EventArgs e)
        {
            // Built before Login and init run; generation later passes this same instance to
            // DBProjectUpdater.
            _logger = new Logger("DBTool", _ts.Level, "");


            // Credentials are asked for before the defaults are filled in; cancelling the dialog
            // leaves both credential boxes empty.
            Login();
            init();
        }

        private void DBTool_Resize(object sender, EventArgs e)
        {
            int totalWidth = groupBoxAdditionalFiles.Width;


            // The halving is integer division done before the decimal cast, so the rounding has
            // nothing to round. A width of 427 gives 213, so each half box is 208 wide and the
            // post-deploy box starts at 427 - 213 = 214, leaving 5 pixels at the right edge.
            groupBoxPreDeployFiles.Width = (int)Math.Round((decimal)(totalWidth / 2), 0, MidpointRounding.AwayFromZero) - 5;
            groupBoxPostDeployFiles.Width = (int)Math.Round((decimal)(totalWidth / 2), 0, MidpointRounding.AwayFromZero) - 5;
            groupBoxPostDeployFiles.Left = totalWidth - (groupBoxPostDeployFiles.Width + 5);
        }

        /// <summary>
        /// Shows FormAuthentication modally; only an OK result copies its trimmed username and
        /// password into the text boxes and, through updateCredentials, into the properties. The
        /// dialog is closed and disposed either way.
        /// </summary>
        private void Login()
        {
            FormAuthentication login = new FormAuthentication();
            login.ShowDialog(this);
            if (login.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                textBoxUsername.Text = login.Username.Trim();
                textBoxPassword.Text = login.Password.Trim();
                updateCredentials();
            }
            login.Close();
            login.Dispose();
        }

        private void init()
        {
            // The default project folder is the parent of the working directory, e.g. a working
            // directory of C:\Proj\bin gives C:\Proj.
            DirectoryInfo di = new DirectoryInfo(Directory.GetCurrentDirectory());
            string parentDirectoryString = di.Parent.FullName;

            // Hidden until a generation starts.
            toolStripProgressBar1.Visible = false;

            // Setting the text raises TextChanged, which runs updateProjectDirectory; with the
            // baseline box still empty, that also fills it with the project folder plus \Baseline.
            textBoxDirectory_Project.Text = parentDirectoryString;
            textBoxExcludeFile.Text = "exclude.txt";
            // The grants and compile names are relative to the project folder, the same form that
            // selectFile produces.
            textBoxGrantsFile.Text = @"Security\000_SYS_Grant.sql";
            textBoxCompileFile.Text = "compile.sql";

            /***********
             * Database isSQLServer
             */
            IsSQLServer = false;
            // The box already starts unchecked, so this raises no CheckedChanged and the output
            // type stays selectable.
            checkBoxSQLServer.Checked = IsSQLServer;


            // Copies the unchecked include box into IncludeLocalFiles, which disables both
            // deploy-file groups, and takes empty snapshots of the two list boxes.
            updateInclude();

            DateTime startDate;
            // A missing, empty or unparsable StartDate setting falls back to the current time.
            string startDateStr = ConfigurationManager.AppSettings.Get("StartDate");
            if (string.IsNullOrEmpty(startDateStr))
            {
                startDate = DateTime.Now;
            }
            else
            {
                if (!DateTime.TryParse(startDateStr, out startDate))
                {
                    startDate = DateTime.Now;
                }
            }

            dateTimePicker1.Value = startDate;

            /* OpenFileDialog Setup
             * 
             * Use this dialog to force the user to select a file
             * that is within the project directory.  This is
             * done so that relative file paths can be determined
             * and used when generating the deploy file
             */
            openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(openFileDialog1_FileOk);
            // Single selection, since selectFile reads only FileName.
            openFileDialog1.Multiselect = false;
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.CheckPathExists = true;


            /***********
             * Output Type
             */
            comboBoxOutputType.SelectedIndex = 0;
        }

        private void openFileDialog1_FileOk(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            /* Prevent the user from selecting a file outside of the project directory.
             * The file must be located within the project directory.
             * 
             * This restriction is in place so that the file's relative path can be
             * determined by exclusion given the file path and project directory.
             */

            string fullPath = openFileDialog1.FileName;
            // The check is against the project directory, not the folder the dialog opened in,
            // which may be a subfolder of the project: selectFile cuts the project directory off.
            if (!isInProjectDirectory(fullPath))
            {
                MessageBox.Show(string.Format("Please select a file that is within the project directory[{0}].", ProjectDirectory),
                    "Invalid File Path", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling the FileOk event keeps the dialog open, so the user must pick again
                // or dismiss it.
                e.Cancel = true;
            }
        }


        private void openFileDialog_Multiple_FileOk(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            /* Prevent the user from selecting a file outside of the project directory.
             * The file must be located within the project directory.
             * 
             * This restriction is in place so that the file's relative path can be
             * determined by exclusion given the file path and project directory.
             */

            string[] files = openFileDialog_Multiple.FileNames;
            // Every selected name is checked, and one name outside the project rejects the whole
            // selection.
            foreach (string fullPath in files)
            {
                if (!isInProjectDirectory(fullPath))
                {
                    MessageBox.Show(string.Format("Please select files that are within the project directory[{0}].", ProjectDirectory),
                        "Invalid File Path", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    // Stops at the first bad name so that only one message is shown.
                    break;
                }
            }
        }


        /// <summary>
        /// Returns the path chosen relative to the project directory, or the unchanged
        /// current name when the dialog is cancelled.
        /// </summary>
        private string selectFile(string currentFileName)
        {
            string returnFileName = string.Empty;

            //Housekeeping
            string initialFilePath = string.Format(@"{0}\{1}", ProjectDirectory, currentFileName);
            // With an empty name, or one that no longer exists, the dialog opens at the project
            // folder; otherwise it opens in that file's folder with the file preselected.
            if (currentFileName.Length == 0 || !File.Exists(initialFilePath))
            {
                openFileDialog1.InitialDirectory = ProjectDirectory;
            }
            else
            {
                FileInfo fileInfo = new FileInfo(initialFilePath);
                openFileDialog1.InitialDirectory = fileInfo.DirectoryName;
                openFileDialog1.FileName = fileInfo.Name;
            }


            // The FileOk handler wired in init has already refused any file outside the project
            // folder, which is what lets the Substring below cut the folder off.
            DialogResult result = openFileDialog1.ShowDialog(this);
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                // The returned name keeps its leading separator: with ProjectDirectory C:\Proj and
                // file C:\Proj\Security\a.sql the result is \Security\a.sql, also when the dialog
                // opened at a preselected file's own folder.
                returnFileName = openFileDialog1.FileName.Substring(ProjectDirectory.Length);
            }
            else
            {
                returnFileName = currentFileName;
            }

            return returnFileName;
        }


        /// <summary>
        /// Returns full paths, or an empty list when the dialog is cancelled; the FileOk handler
        /// wired in InitializeComponent has already refused any selection reaching outside the
        /// project folder.
        /// </summary>
        private List<string> selectMultipleFiles(string startDirectory)
        {
            List<string> returnFiles = new List<string>();

            openFileDialog_Multiple.InitialDirectory = startDirectory;

            DialogResult result = openFileDialog_Multiple.ShowDialog(this);
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                string[] files = openFileDialog_Multiple.FileNames;
                returnFiles.AddRange(files);
            }
            else
            {
                //nothing to return.  No files addes to list.  
                //Left this in for readability's sake.
            }

            return returnFiles;
        }

        /// <summary>
        /// Gathers files depth-first, so each subfolder's files come before the folder's own files.
        /// A folder that does not exist yields an empty list.
        /// </summary>
        private List<string> getFileListFromDirectory(string fullPath)
        {
            List<string> returnFiles = new List<string>();

            if (Directory.Exists(fullPath))
            {
                /**********
                 * Recursive call
                 * 
                 */
                string[] directoryList = Directory.GetDirectories(fullPath);
                foreach (string subDirectory in directoryList)
                {
                    // The test is on the end of the full path and ignores case, so both
                    // Baseline\Archive and Baseline\OldArchive are skipped, along with everything
                    // beneath them.
                    if (subDirectory.EndsWith("Archive", StringComparison.CurrentCultureIgnoreCase))
                        continue;
                    returnFiles.AddRange(getFileListFromDirectory(subDirectory));
                }

                string[] fileList = Directory.GetFiles(fullPath);
                returnFiles.AddRange(fileList);
            }

            return returnFiles;
        }


        /// <summary>
        /// True when the path lies under the project directory, ignoring case and which separator
        /// is used.
        /// </summary>
        private bool isInProjectDirectory(string fullPath)
        {
            // Normalising to one trailing backslash keeps sibling folders out: with project
            // C:/Proj/ the prefix is C:\Proj\, so c:\proj\a.sql passes but C:\Project2\a.sql does
            // not. The project folder itself, written without a trailing separator, does not pass
            // either.
            string directory = ProjectDirectory.Replace('/', '\\').TrimEnd('\\') + "\\";
            return fullPath.Replace('/', '\\').StartsWith(directory, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Stores paths relative to the project folder without a leading separator, unlike
        /// selectFile: project C:\Proj and file C:\Proj\Scripts\a.sql give Scripts\a.sql. Callers
        /// pass only paths already checked to be under the project folder.
        /// </summary>
        private void addRelativeFilesToListbox(ListBox lb, List<string> fullFilePaths)
        {
            string relativeFilePath = string.Empty;
            foreach (string fullFilePath in fullFilePaths)
            {
                relativeFilePath = fullFilePath.Substring(ProjectDirectory.Trim().Length + 1);

                // An entry already listed is skipped, so adding the same files twice keeps one
                // copy. The list boxes are sorted, so entries appear alphabetically rather than in
                // the order added.
                if (lb.Items.IndexOf(relativeFilePath) < 0)
                {
                    lb.Items.Add(relativeFilePath);
                }
            }
        }

        private void removeSelectedItemsFromListbox(ListBox lb)
        {
            //Iterate in reverse since we are removing the item. In this method, we are removing items. 
            //So the selected end point keeps reducing.
            //THIS MEANS THAT:  as long as we iterate in reverse, we will have an accurate end point,
            //   otherwise we'll end up with errors where the index that we are referencing is no longer valid in the array.
            for (int i = lb.SelectedIndices.Count - 1; i >= 0; i--)
            {
                // With indices 1 and 3 selected, index 3 is removed first, so index 1 still names
                // the same item.
                lb.Items.RemoveAt(lb.SelectedIndices[i]);
            }
        }





        /// <summary>
        /// Trims both boxes; the password goes through the write-only property into _password.
        /// </summary>
        private void updateCredentials()
        {
            Username = textBoxUsername.Text.Trim();
            Password = textBoxPassword.Text.Trim();
        }

        /// <summary>
        /// Runs on every edit of the project box. It fills the baseline box only while that box is
        /// empty, so once a baseline folder is set, changing the project folder leaves it alone.
        /// </summary>
        private void updateProjectDirectory()
        {
            ProjectDirectory = textBoxDirectory_Project.Text.Trim();

            if (textBoxDirectory_Baseline.Text.Trim().Length == 0)
            {
                textBoxDirectory_Baseline.Text = string.Format(@"{0}\Baseline", ProjectDirectory);
                // Setting the text has already raised TextChanged; this call copies the value
                // again so BaselineDirectory is current even without that event.
                updateBaselineDirectory();
            }

        }

        private void updateBaselineDirectory()
        {
            BaselineDirectory = textBoxDirectory_Baseline.Text.Trim();
        }


        /// <summary>
        /// Also called from the include box's CheckedChanged and from Generate. The Enabled flags
        /// make the include box the switch that allows editing both lists.
        /// </summary>
        private void updateInclude()
        {
            IncludeLocalFiles = checkBoxIncludeLocalFiles.Checked;

            groupBoxPreDeployFiles.Enabled = IncludeLocalFiles;
            groupBoxPostDeployFiles.Enabled = IncludeLocalFiles;


            // Fresh lists are built on each call, so items removed from a list box also drop out
            // of the snapshot.
            PreDeployFiles = new List<string>();
            foreach (Object item in listBoxPreDeployFiles.Items)
            {
                string preItem = item.ToString();
                PreDeployFiles.Add(preItem);
            }

            PostDeployFiles = new List<string>();
            foreach (Object item in listBoxPostDeployFiles.Items)
            {
                string postItem = item.ToString();
                PostDeployFiles.Add(postItem);
            }
        }

        private void updateRDMS()
        {
            IsSQLServer = checkBoxSQLServer.Checked;

            // SQL Server forces index 1, File Contents, and locks the combo. Unchecking only
            // unlocks it and leaves index 1 selected until the user changes it.
            if (IsSQLServer)
            {
                //set output type to file contents
                comboBoxOutputType.SelectedIndex = 1;

                //disable output type control so user can't change it
                comboBoxOutputType.Enabled = false;

            }
            else
            {
                //enable output type control so user can change it
                comboBoxOutputType.Enabled = true;
            }
        }



        /// <summary>
        /// Fires on every keystroke as well as whenever code sets the text.
        /// </summary>
        private void textBoxDirectory_Project_TextChanged(object sender, EventArgs e)
        {
            updateProjectDirectory();
        }

        private void textBoxDirectory_Baseline_TextChanged(object sender, EventArgs e)
        {
            updateBaselineDirectory();
        }

        private void buttonSelectDirectory_Project_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            if (string.IsNullOrEmpty(ProjectDirectory) || !Directory.Exists(ProjectDirectory))
            {
                // An empty or missing folder is replaced by the working directory, which only
                // serves as the dialog's starting point.
                ProjectDirectory = Directory.GetCurrentDirectory();
            }
            folderBrowserDialog1.SelectedPath = ProjectDirectory;
            folderBrowserDialog1.ShowDialog();
            // The dialog's result is not checked. On cancel, SelectedPath keeps the value set
            // above and that value is written back, so a cancel after the fallback puts the
            // working directory in the box; writing the text also raises TextChanged.
            textBoxDirectory_Project.Text = folderBrowserDialog1.SelectedPath;

            updateProjectDirectory();


        }


        private void buttonSelectDirectory_Baseline_Click(object sender, EventArgs e)
        {
            updateBaselineDirectory();

            // Opens at the project folder while the baseline folder does not exist.
            folderBrowserDialog1.SelectedPath = Directory.Exists(BaselineDirectory) ? BaselineDirectory : ProjectDirectory;
            // The result is not checked here either; a cancel writes back the starting folder,
            // which may be the project folder.
            folderBrowserDialog1.ShowDialog();
            textBoxDirectory_Baseline.Text = folderBrowserDialog1.SelectedPath;

            updateBaselineDirectory();
        }


        private void buttonViewExcludeFile_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            // The path uses the fixed name exclude.txt in the project folder; the disabled exclude
            // text box is displayed but never read.
            string excludeFile = string.Format(@"{0}\exclude.txt", textBoxDirectory_Project.Text.Trim());

            if (File.Exists(excludeFile))
            {
                // Opens the file with the program the shell associates with it.
                Process.Start(excludeFile);
            }
            else
            {
                MessageBox.Show(this, string.Format("The specified file({0}) does not exist.", excludeFile), "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }






        private void buttonSelectFile_Grants_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            // Without an existing project folder no relative path can be formed, so the user is
            // sent back to the project box.
            if (string.IsNullOrEmpty(ProjectDirectory) || !Directory.Exists(ProjectDirectory))
            {
                MessageBox.Show("Please configure the project directory before selecting a file.");
                textBoxDirectory_Project.Focus();
            }
            else
            {
                string currentFile = textBoxGrantsFile.Text.Trim();
                string selectedFile = selectFile(currentFile);

                // Receives the chosen path relative to the project folder, or the old value when
                // the dialog is cancelled.
                textBoxGrantsFile.Text = selectedFile;
            }
        }


        private void buttonSelectFile_Compile_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            // Same guard and flow as the grants button, applied to the compile file.
            if (string.IsNullOrEmpty(ProjectDirectory) || !Directory.Exists(ProjectDirectory))
            {
                MessageBox.Show("Please configure the project directory before selecting a file.");
                textBoxDirectory_Project.Focus();
            }
            else
            {
                string currentFile = textBoxCompileFile.Text.Trim();
                string selectedFile = selectFile(currentFile);

                textBoxCompileFile.Text = selectedFile;
            }
        }




        /// <summary>
        /// Refreshes the properties from the controls and builds a DBProjectUpdater with the
        /// credentials, include flag and deploy lists. It then runs the generate call chosen by the
        /// output combo and reports the outcome in the status strip, a message box and the log.
        /// </summary>
        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            string errorMsg = string.Empty;

            try
            {
                // The bar only jumps from 0 to 100, marking the start and the end rather than
                // progress.
                toolStripProgressBar1.Value = 0;
                toolStripProgressBar1.Visible = true;
                toolStripProgressBar1.BackColor = System.Drawing.Color.Green;
                toolStripStatusLabel1.Text = "Generating sql deploy script...";

                _logger.LogMessage("Generating sql deploy script..." + Environment.NewLine, System.Diagnostics.TraceLevel.Info);


                // These must run before the updater is built: it reads Username, _password,
                // IncludeLocalFiles, the deploy lists, ProjectDirectory and IsSQLServer, which are
                // only as fresh as the last update call.
                updateProjectDirectory();
                updateCredentials();
                updateInclude();
                updateRDMS();

                // This is only a warning; after it the handler continues into generation.
                if (string.IsNullOrEmpty(Username))
                {
                    MessageBox.Show(this, "You must provide SVN login credentials in order to deploy version-controlled files.", "Login required for SVN files", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBoxUsername.Focus();
                }


                DBProjectUpdater dbProject = new DBProjectUpdater(Username, _password, IncludeLocalFiles);
                dbProject.Logger = _logger;
                dbProject.NonSvnFilesList_PreDeploy = PreDeployFiles;
                dbProject.NonSvnFilesList_PostDeploy = PostDeployFiles;

                string outputContent = string.Empty;

                // Index 0, File Path List, calls generateScriptsForProject and reports
                // ProjectDirectory\deploy.sql. Index 1, File Contents, calls
                // generateDeployFilesForProject and reports how many paths it returned.
                if(comboBoxOutputType.SelectedIndex == 0)
                {
                    //one deploy file
                   outputContent = dbProject.generateScriptsForProject(ProjectDirectory, dateTimePicker1.Value, ref errorMsg, textBoxGrantsFile.Text.Trim(), textBoxCompileFile.Text.Trim(), IsSQLServer);
                    // errorMsg comes back by reference; a non-empty value replaces the success
                    // line in the message, which is still shown under the Finished heading.
                    if (errorMsg.Length > 0)
                    {
                        msg += errorMsg;
                    }
                    else
                        msg = string.Format("{0}Finished generating {1}\\deploy.sql", msg, ProjectDirectory);
                }
                else
                {
                    List<string> deployFilePaths = dbProject.generateDeployFilesForProject(ProjectDirectory, dateTimePicker1.Value, ref errorMsg, textBoxGrantsFile.Text.Trim(), textBoxCompileFile.Text.Trim(), IsSQLServer);
                    if (errorMsg.Length > 0)
                    {
                        msg += errorMsg;
                    }
                    else
                        msg = string.Format("{0}Finished generating {1} deploy files", msg, deployFilePaths.Count.ToString());
  
                }



                toolStripProgressBar1.Value = 100;
                toolStripStatusLabel1.Text = "Finished generating.";
                toolStripStatusLabel1.ToolTipText = string.Format("Finished generating...{0}", msg);



                MessageBox.Show(this, msg, "Finished generating", MessageBoxButtons.OK, MessageBoxIcon.Information);
                _logger.LogMessage(msg, TraceLevel.Info);
            }
            catch (Exception ex)
            {
                // Any exception from the refresh or generate steps lands here: the bar turns red
                // and the exception text is appended to whatever message has been built so far.
                msg += Environment.NewLine + ex.Message;

                toolStripProgressBar1.Value = 100;
                toolStripProgressBar1.BackColor = System.Drawing.Color.Red;

                toolStripStatusLabel1.Text = "Generation failed.";
                toolStripStatusLabel1.ToolTipText = string.Format("Generation failed...{0}", msg);

                MessageBox.Show(this, msg, "Generation failed.", MessageBoxButtons.OK, MessageBoxIcon.Error);

                _logger.LogMessage(string.Format("Generation failed...{0}", msg), TraceLevel.Error);
            }

        }



        /// <summary>
        /// Checking the box forces local files on and locks the include box, then adds every
        /// baseline file outside an Archive folder to the pre-deploy list as a relative path.
        /// </summary>
        private void checkBoxIncludeBaseline_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxIncludeBaseline.Checked)
            {
                //we need local files so we can fully execute the baseline scripts.
                //We also want the baseline scripts executed after schema existence.
                checkBoxIncludeLocalFiles.Checked = true;
                // Setting Checked above raises the include box's CheckedChanged whenever its value
                // changes, which runs updateInclude and enables both list groups.
                checkBoxIncludeLocalFiles.Enabled = false;

                // An invalid baseline folder, or one outside the project folder, only shows a
                // message; the include-local box stays checked and locked.
                if (BaselineDirectory.Length == 0 || !Directory.Exists(BaselineDirectory) || !isInProjectDirectory(BaselineDirectory))
                {
                    MessageBox.Show(string.Format("Please select a valid location for the Baseline directory that is within the root project directory[{0}].", ProjectDirectory),
                        "Invalid Directory Path", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The baseline check above makes every returned path start with the project
                    // folder, which the relative-path cut in addRelativeFilesToListbox depends on.
                    List<string> fileList = getFileListFromDirectory(BaselineDirectory);
                    addRelativeFilesToListbox(listBoxPreDeployFiles, fileList);
                }
            }
            else
            {
                // Unchecking only unlocks the include box; baseline files already added stay in
                // the pre-deploy list.
                checkBoxIncludeLocalFiles.Enabled = true;
            }
        }


        private void checkBoxIncludeLocalFiles_CheckedChanged(object sender, EventArgs e)
        {
            //we need local files so we can fully execute the baseline scripts
            //if above checkbox is checked
            if (checkBoxIncludeBaseline.Checked)
            {
                // While baseline scripts are included the box is forced back on, so the
                // IncludeLocalFiles value taken below stays true.
                checkBoxIncludeLocalFiles.Checked = true;
            }

            // Refreshes IncludeLocalFiles, the group Enabled flags and both list snapshots.
            updateInclude();
        }


        private void buttonViewLocalFilesPreDeploy_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            string filePath = string.Format(@"{0}\include_Pre-deploy.txt", ProjectDirectory);
            if (!File.Exists(filePath))
            {
                FileStream fileStream = File.Create(filePath);
                fileStream.Close();
            }

            Process.Start(filePath);
        }

        private void buttonAddPreDeployFiles_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            // The dialog starts in the project folder, and its FileOk handler refuses paths
            // outside that folder before they reach the list.
            List<string> fileList = selectMultipleFiles(ProjectDirectory);
            addRelativeFilesToListbox(listBoxPreDeployFiles, fileList);
        }

        private void buttonRemovePreDeployFiles_Click(object sender, EventArgs e)
        {
            removeSelectedItemsFromListbox(listBoxPreDeployFiles);
        }



        private void buttonViewLocalFilesPostDeploy_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            string filePath = string.Format(@"{0}\include_Post-deploy.txt", ProjectDirectory);
            if (!File.Exists(filePath))
            {
                FileStream fileStream = File.Create(filePath);
                fileStream.Close();
            }

            Process.Start(filePath);
        }

        private void buttonAddPostDeployFiles_Click(object sender, EventArgs e)
        {
            updateProjectDirectory();

            List<string> fileList = selectMultipleFiles(ProjectDirectory);
            addRelativeFilesToListbox(listBoxPostDeployFiles, fileList);
        }

        private void buttonRemovePostDeployFiles_Click(object sender, EventArgs e)
        {
            removeSelectedItemsFromListbox(listBoxPostDeployFiles);
        }

        private void checkBoxSQLServer_CheckedChanged(object sender, EventArgs e)
        {
           
            // Recomputes IsSQLServer and the output-type lock.
            updateRDMS();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control and wires all handlers except openFileDialog1's
        /// FileOk, which init adds. init replaces the date picker value set here, and AcceptButton
        /// makes Enter run Generate.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBTool));
            this.groupBoxAuthentication = new System.Windows.Forms.GroupBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxUsername = new System.Windows.Forms.TextBox();
            this.labelUsername = new System.Windows.Forms.Label();
            this.groupBoxLocalDirectory = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonSelectDirectory_Baseline = new System.Windows.Forms.Button();
            this.textBoxDirectory_Baseline = new System.Windows.Forms.TextBox();
            this.buttonSelectDirectory_Project = new System.Windows.Forms.Button();
            this.textBoxDirectory_Project = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonViewExcludeFile = new System.Windows.Forms.Button();
            this.textBoxExcludeFile = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonGenerate = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.groupBoxAdditionalFiles = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxIncludeLocalFiles = new System.Windows.Forms.CheckBox();
            this.groupBoxPostDeployFiles = new System.Windows.Forms.GroupBox();
            this.buttonAddPostDeployFiles = new System.Windows.Forms.Button();
            this.buttonRemovePostDeployFiles = new System.Windows.Forms.Button();
            this.listBoxPostDeployFiles = new System.Windows.Forms.ListBox();
            this.groupBoxPreDeployFiles = new System.Windows.Forms.GroupBox();
            this.buttonAddPreDeployFiles = new System.Windows.Forms.Button();
            this.buttonRemovePreDeployFiles = new System.Windows.Forms.Button();
            this.listBoxPreDeployFiles = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.buttonSelectFile_Compile = new System.Windows.Forms.Button();
            this.textBoxCompileFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.buttonSelectFile_Grants = new System.Windows.Forms.Button();
            this.textBoxGrantsFile = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog_Multiple = new System.Windows.Forms.OpenFileDialog();
            this.checkBoxIncludeBaseline = new System.Windows.Forms.CheckBox();
            this.comboBoxOutputType = new System.Windows.Forms.ComboBox();
            this.labelOutputType = new System.Windows.Forms.Label();
            this.checkBoxSQLServer = new System.Windows.Forms.CheckBox();
            this.groupBoxAuthentication.SuspendLayout();
            this.groupBoxLocalDirectory.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBoxAdditionalFiles.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBoxPostDeployFiles.SuspendLayout();
            this.groupBoxPreDeployFiles.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAuthentication
            // 
            this.groupBoxAuthentication.Controls.Add(this.textBoxPassword);
            this.groupBoxAuthentication.Controls.Add(this.labelPassword);
            this.groupBoxAuthentication.Controls.Add(this.textBoxUsername);
            this.groupBoxAuthentication.Controls.Add(this.labelUsername);
            this.groupBoxAuthentication.Location = new System.Drawing.Point(12, 19);
            this.groupBoxAuthentication.Name = "groupBoxAuthentication";
            this.groupBoxAuthentication.Size = new System.Drawing.Size(191, 81);
            this.groupBoxAuthentication.TabIndex = 0;
            this.groupBoxAuthentication.TabStop = false;
            this.groupBoxAuthentication.Text = "Subversion Credentials";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(75, 48);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(100, 20);
            this.textBoxPassword.TabIndex = 7;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(13, 51);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 6;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxUsername
            // 
            this.textBoxUsername.Location = new System.Drawing.Point(75, 22);
            this.textBoxUsername.Name = "textBoxUsername";
            this.textBoxUsername.Size = new System.Drawing.Size(100, 20);
            this.textBoxUsername.TabIndex = 5;
            // 
            // labelUsername
            // 
            this.labelUsername.AutoSize = true;
            this.labelUsername.Location = new System.Drawing.Point(9, 25);
            this.labelUsername.Name = "labelUsername";
            this.labelUsername.Size = new System.Drawing.Size(60, 13);
            this.labelUsername.TabIndex = 4;
            this.labelUsername.Text = "UserName:";
            // 
            // groupBoxLocalDirectory
            // 
            this.groupBoxLocalDirectory.Controls.Add(this.label4);
            this.groupBoxLocalDirectory.Controls.Add(this.buttonSelectDirectory_Baseline);
            this.groupBoxLocalDirectory.Controls.Add(this.textBoxDirectory_Baseline);
            this.groupBoxLocalDirectory.Controls.Add(this.buttonSelectDirectory_Project);
            this.groupBoxLocalDirectory.Controls.Add(this.textBoxDirectory_Project);
            this.groupBoxLocalDirectory.Controls.Add(this.label2);
            this.groupBoxLocalDirectory.Location = new System.Drawing.Point(209, 20);
            this.groupBoxLocalDirectory.Name = "groupBoxLocalDirectory";
            this.groupBoxLocalDirectory.Size = new System.Drawing.Size(537, 80);
            this.groupBoxLocalDirectory.TabIndex = 1;
            this.groupBoxLocalDirectory.TabStop = false;
            this.groupBoxLocalDirectory.Text = "Local Source";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 13);
            this.label4.TabIndex = 28;
            this.label4.Text = "Baseline Directory:";
            // 
            // buttonSelectDirectory_Baseline
            // 
            this.buttonSelectDirectory_Baseline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectDirectory_Baseline.AutoSize = true;
            this.buttonSelectDirectory_Baseline.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonSelectDirectory_Baseline.Location = new System.Drawing.Point(505, 45);
            this.buttonSelectDirectory_Baseline.Name = "buttonSelectDirectory_Baseline";
            this.buttonSelectDirectory_Baseline.Size = new System.Drawing.Size(26, 23);
            this.buttonSelectDirectory_Baseline.TabIndex = 27;
            this.buttonSelectDirectory_Baseline.Text = "...";
            this.buttonSelectDirectory_Baseline.UseVisualStyleBackColor = true;
            this.buttonSelectDirectory_Baseline.Click += new System.EventHandler(this.buttonSelectDirectory_Baseline_Click);
            // 
            // textBoxDirectory_Baseline
            // 
            this.textBoxDirectory_Baseline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDirectory_Baseline.Location = new System.Drawing.Point(126, 47);
            this.textBoxDirectory_Baseline.Name = "textBoxDirectory_Baseline";
            this.textBoxDirectory_Baseline.Size = new System.Drawing.Size(373, 20);
            this.textBoxDirectory_Baseline.TabIndex = 26;
            this.textBoxDirectory_Baseline.TextChanged += new System.EventHandler(this.textBoxDirectory_Baseline_TextChanged);
            // 
            // buttonSelectDirectory_Project
            // 
            this.buttonSelectDirectory_Project.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSelectDirectory_Project.AutoSize = true;
            this.buttonSelectDirectory_Project.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonSelectDirectory_Project.Location = new System.Drawing.Point(505, 19);
            this.buttonSelectDirectory_Project.Name = "buttonSelectDirectory_Project";
            this.buttonSelectDirectory_Project.Size = new System.Drawing.Size(26, 23);
            this.buttonSelectDirectory_Project.TabIndex = 25;
            this.buttonSelectDirectory_Project.Text = "...";
            this.buttonSelectDirectory_Project.UseVisualStyleBackColor = true;
            this.buttonSelectDirectory_Project.Click += new System.EventHandler(this.buttonSelectDirectory_Project_Click);
            // 
            // textBoxDirectory_Project
            // 
            this.textBoxDirectory_Project.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDirectory_Project.Location = new System.Drawing.Point(126, 21);
            this.textBoxDirectory_Project.Name = "textBoxDirectory_Project";
            this.textBoxDirectory_Project.Size = new System.Drawing.Size(373, 20);
            this.textBoxDirectory_Project.TabIndex = 24;
            this.textBoxDirectory_Project.TextChanged += new System.EventHandler(this.textBoxDirectory_Project_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Local Project Directory:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonViewExcludeFile);
            this.groupBox2.Controls.Add(this.textBoxExcludeFile);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.dateTimePicker1);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(12, 22);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(301, 107);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Svn-Controlled Files";
            // 
            // buttonViewExcludeFile
            // 
            this.buttonViewExcludeFile.AutoSize = true;
            this.buttonViewExcludeFile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonViewExcludeFile.Location = new System.Drawing.Point(218, 74);
            this.buttonViewExcludeFile.Name = "buttonViewExcludeFile";
            this.buttonViewExcludeFile.Size = new System.Drawing.Size(76, 23);
            this.buttonViewExcludeFile.TabIndex = 28;
            this.buttonViewExcludeFile.Text = "View/Modify";
            this.buttonViewExcludeFile.UseVisualStyleBackColor = true;
            this.buttonViewExcludeFile.Click += new System.EventHandler(this.buttonViewExcludeFile_Click);
            // 
            // textBoxExcludeFile
            // 
            this.textBoxExcludeFile.Enabled = false;
            this.textBoxExcludeFile.Location = new System.Drawing.Point(92, 75);
            this.textBoxExcludeFile.Name = "textBoxExcludeFile";
            this.textBoxExcludeFile.Size = new System.Drawing.Size(120, 20);
            this.textBoxExcludeFile.TabIndex = 27;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 79);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "Exclude File: ";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(12, 46);
            this.dateTimePicker1.MinDate = new System.DateTime(2012, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(198, 20);
            this.dateTimePicker1.TabIndex = 25;
            this.dateTimePicker1.Value = new System.DateTime(2012, 11, 16, 0, 0, 0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "Retrieve Files Commited on or after:";
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonGenerate.AutoSize = true;
            this.buttonGenerate.Location = new System.Drawing.Point(618, 533);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(127, 23);
            this.buttonGenerate.TabIndex = 3;
            this.buttonGenerate.Text = "&Generate Deploy File(s)";
            this.buttonGenerate.UseVisualStyleBackColor = true;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 562);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(766, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // groupBoxAdditionalFiles
            // 
            this.groupBoxAdditionalFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxAdditionalFiles.Controls.Add(this.panel1);
            this.groupBoxAdditionalFiles.Controls.Add(this.groupBoxPostDeployFiles);
            this.groupBoxAdditionalFiles.Controls.Add(this.groupBoxPreDeployFiles);
            this.groupBoxAdditionalFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAdditionalFiles.Location = new System.Drawing.Point(319, 23);
            this.groupBoxAdditionalFiles.Name = "groupBoxAdditionalFiles";
            this.groupBoxAdditionalFiles.Size = new System.Drawing.Size(427, 352);
            this.groupBoxAdditionalFiles.TabIndex = 5;
            this.groupBoxAdditionalFiles.TabStop = false;
            this.groupBoxAdditionalFiles.Text = "Additional/Script Files";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkBoxIncludeLocalFiles);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(421, 27);
            this.panel1.TabIndex = 38;
            // 
            // checkBoxIncludeLocalFiles
            // 
            this.checkBoxIncludeLocalFiles.AutoSize = true;
            this.checkBoxIncludeLocalFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxIncludeLocalFiles.Location = new System.Drawing.Point(3, 5);
            this.checkBoxIncludeLocalFiles.Name = "checkBoxIncludeLocalFiles";
            this.checkBoxIncludeLocalFiles.Size = new System.Drawing.Size(139, 17);
            this.checkBoxIncludeLocalFiles.TabIndex = 32;
            this.checkBoxIncludeLocalFiles.Text = "Include &Local script files";
            this.checkBoxIncludeLocalFiles.UseVisualStyleBackColor = true;
            this.checkBoxIncludeLocalFiles.CheckedChanged += new System.EventHandler(this.checkBoxIncludeLocalFiles_CheckedChanged);
            // 
            // groupBoxPostDeployFiles
            // 
            this.groupBoxPostDeployFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPostDeployFiles.Controls.Add(this.buttonAddPostDeployFiles);
            this.groupBoxPostDeployFiles.Controls.Add(this.buttonRemovePostDeployFiles);
            this.groupBoxPostDeployFiles.Controls.Add(this.listBoxPostDeployFiles);
            this.groupBoxPostDeployFiles.Location = new System.Drawing.Point(215, 45);
            this.groupBoxPostDeployFiles.Name = "groupBoxPostDeployFiles";
            this.groupBoxPostDeployFiles.Size = new System.Drawing.Size(205, 304);
            this.groupBoxPostDeployFiles.TabIndex = 37;
            this.groupBoxPostDeployFiles.TabStop = false;
            this.groupBoxPostDeployFiles.Text = "Post-Deploy Files";
            // 
            // buttonAddPostDeployFiles
            // 
            this.buttonAddPostDeployFiles.AutoSize = true;
            this.buttonAddPostDeployFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAddPostDeployFiles.Location = new System.Drawing.Point(5, 17);
            this.buttonAddPostDeployFiles.Name = "buttonAddPostDeployFiles";
            this.buttonAddPostDeployFiles.Size = new System.Drawing.Size(36, 23);
            this.buttonAddPostDeployFiles.TabIndex = 38;
            this.buttonAddPostDeployFiles.Text = "Add";
            this.buttonAddPostDeployFiles.UseVisualStyleBackColor = true;
            this.buttonAddPostDeployFiles.Click += new System.EventHandler(this.buttonAddPostDeployFiles_Click);
            // 
            // buttonRemovePostDeployFiles
            // 
            this.buttonRemovePostDeployFiles.AutoSize = true;
            this.buttonRemovePostDeployFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonRemovePostDeployFiles.Location = new System.Drawing.Point(50, 17);
            this.buttonRemovePostDeployFiles.Name = "buttonRemovePostDeployFiles";
            this.buttonRemovePostDeployFiles.Size = new System.Drawing.Size(57, 23);
            this.buttonRemovePostDeployFiles.TabIndex = 37;
            this.buttonRemovePostDeployFiles.Text = "Remove";
            this.buttonRemovePostDeployFiles.UseVisualStyleBackColor = true;
            this.buttonRemovePostDeployFiles.Click += new System.EventHandler(this.buttonRemovePostDeployFiles_Click);
            // 
            // listBoxPostDeployFiles
            // 
            this.listBoxPostDeployFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxPostDeployFiles.FormattingEnabled = true;
            this.listBoxPostDeployFiles.Location = new System.Drawing.Point(5, 48);
            this.listBoxPostDeployFiles.Name = "listBoxPostDeployFiles";
            this.listBoxPostDeployFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxPostDeployFiles.Size = new System.Drawing.Size(194, 238);
            this.listBoxPostDeployFiles.Sorted = true;
            this.listBoxPostDeployFiles.TabIndex = 36;
            // 
            // groupBoxPreDeployFiles
            // 
            this.groupBoxPreDeployFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxPreDeployFiles.Controls.Add(this.buttonAddPreDeployFiles);
            this.groupBoxPreDeployFiles.Controls.Add(this.buttonRemovePreDeployFiles);
            this.groupBoxPreDeployFiles.Controls.Add(this.listBoxPreDeployFiles);
            this.groupBoxPreDeployFiles.Location = new System.Drawing.Point(3, 45);
            this.groupBoxPreDeployFiles.Name = "groupBoxPreDeployFiles";
            this.groupBoxPreDeployFiles.Size = new System.Drawing.Size(205, 304);
            this.groupBoxPreDeployFiles.TabIndex = 36;
            this.groupBoxPreDeployFiles.TabStop = false;
            this.groupBoxPreDeployFiles.Text = "Pre-Deploy Files";
            // 
            // buttonAddPreDeployFiles
            // 
            this.buttonAddPreDeployFiles.AutoSize = true;
            this.buttonAddPreDeployFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonAddPreDeployFiles.Location = new System.Drawing.Point(7, 19);
            this.buttonAddPreDeployFiles.Name = "buttonAddPreDeployFiles";
            this.buttonAddPreDeployFiles.Size = new System.Drawing.Size(36, 23);
            this.buttonAddPreDeployFiles.TabIndex = 34;
            this.buttonAddPreDeployFiles.Text = "Add";
            this.buttonAddPreDeployFiles.UseVisualStyleBackColor = true;
            this.buttonAddPreDeployFiles.Click += new System.EventHandler(this.buttonAddPreDeployFiles_Click);
            // 
            // buttonRemovePreDeployFiles
            // 
            this.buttonRemovePreDeployFiles.AutoSize = true;
            this.buttonRemovePreDeployFiles.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonRemovePreDeployFiles.Location = new System.Drawing.Point(52, 19);
            this.buttonRemovePreDeployFiles.Name = "buttonRemovePreDeployFiles";
            this.buttonRemovePreDeployFiles.Size = new System.Drawing.Size(57, 23);
            this.buttonRemovePreDeployFiles.TabIndex = 33;
            this.buttonRemovePreDeployFiles.Text = "Remove";
            this.buttonRemovePreDeployFiles.UseVisualStyleBackColor = true;
            this.buttonRemovePreDeployFiles.Click += new System.EventHandler(this.buttonRemovePreDeployFiles_Click);
            // 
            // listBoxPreDeployFiles
            // 
            this.listBoxPreDeployFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxPreDeployFiles.FormattingEnabled = true;
            this.listBoxPreDeployFiles.Location = new System.Drawing.Point(7, 48);
            this.listBoxPreDeployFiles.Name = "listBoxPreDeployFiles";
            this.listBoxPreDeployFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxPreDeployFiles.Size = new System.Drawing.Size(191, 238);
            this.listBoxPreDeployFiles.Sorted = true;
            this.listBoxPreDeployFiles.TabIndex = 32;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.groupBoxAuthentication);
            this.groupBox1.Controls.Add(this.groupBoxLocalDirectory);
            this.groupBox1.Location = new System.Drawing.Point(5, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(754, 111);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Project Settings";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.groupBox6);
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Controls.Add(this.groupBox2);
            this.groupBox4.Controls.Add(this.groupBoxAdditionalFiles);
            this.groupBox4.Location = new System.Drawing.Point(5, 120);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(754, 381);
            this.groupBox4.TabIndex = 7;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Script File Settings";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.buttonSelectFile_Compile);
            this.groupBox6.Controls.Add(this.textBoxCompileFile);
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Location = new System.Drawing.Point(12, 220);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(301, 56);
            this.groupBox6.TabIndex = 30;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Compile Invalid Objects";
            // 
            // buttonSelectFile_Compile
            // 
            this.buttonSelectFile_Compile.AutoSize = true;
            this.buttonSelectFile_Compile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonSelectFile_Compile.Location = new System.Drawing.Point(265, 18);
            this.buttonSelectFile_Compile.Name = "buttonSelectFile_Compile";
            this.buttonSelectFile_Compile.Size = new System.Drawing.Size(26, 23);
            this.buttonSelectFile_Compile.TabIndex = 28;
            this.buttonSelectFile_Compile.Text = "...";
            this.buttonSelectFile_Compile.UseVisualStyleBackColor = true;
            this.buttonSelectFile_Compile.Click += new System.EventHandler(this.buttonSelectFile_Compile_Click);
            // 
            // textBoxCompileFile
            // 
            this.textBoxCompileFile.Location = new System.Drawing.Point(89, 19);
            this.textBoxCompileFile.Name = "textBoxCompileFile";
            this.textBoxCompileFile.ReadOnly = true;
            this.textBoxCompileFile.Size = new System.Drawing.Size(170, 20);
            this.textBoxCompileFile.TabIndex = 27;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(14, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(69, 13);
            this.label7.TabIndex = 26;
            this.label7.Text = "Compile File: ";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.buttonSelectFile_Grants);
            this.groupBox5.Controls.Add(this.textBoxGrantsFile);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Location = new System.Drawing.Point(12, 146);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(301, 56);
            this.groupBox5.TabIndex = 29;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Grants: Run pre- and post- Deploy";
            // 
            // buttonSelectFile_Grants
            // 
            this.buttonSelectFile_Grants.AutoSize = true;
            this.buttonSelectFile_Grants.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonSelectFile_Grants.Location = new System.Drawing.Point(268, 19);
            this.buttonSelectFile_Grants.Name = "buttonSelectFile_Grants";
            this.buttonSelectFile_Grants.Size = new System.Drawing.Size(26, 23);
            this.buttonSelectFile_Grants.TabIndex = 28;
            this.buttonSelectFile_Grants.Text = "...";
            this.buttonSelectFile_Grants.UseVisualStyleBackColor = true;
            this.buttonSelectFile_Grants.Click += new System.EventHandler(this.buttonSelectFile_Grants_Click);
            // 
            // textBoxGrantsFile
            // 
            this.textBoxGrantsFile.Location = new System.Drawing.Point(93, 20);
            this.textBoxGrantsFile.Name = "textBoxGrantsFile";
            this.textBoxGrantsFile.ReadOnly = true;
            this.textBoxGrantsFile.Size = new System.Drawing.Size(167, 20);
            this.textBoxGrantsFile.TabIndex = 27;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(63, 13);
            this.label6.TabIndex = 26;
            this.label6.Text = "Grants File: ";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // openFileDialog_Multiple
            // 
            this.openFileDialog_Multiple.Multiselect = true;
            this.openFileDialog_Multiple.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_Multiple_FileOk);
            // 
            // checkBoxIncludeBaseline
            // 
            this.checkBoxIncludeBaseline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxIncludeBaseline.AutoSize = true;
            this.checkBoxIncludeBaseline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxIncludeBaseline.Location = new System.Drawing.Point(362, 509);
            this.checkBoxIncludeBaseline.Name = "checkBoxIncludeBaseline";
            this.checkBoxIncludeBaseline.Size = new System.Drawing.Size(163, 17);
            this.checkBoxIncludeBaseline.TabIndex = 38;
            this.checkBoxIncludeBaseline.Text = "Include &Baseline Scripts";
            this.checkBoxIncludeBaseline.UseVisualStyleBackColor = true;
            this.checkBoxIncludeBaseline.CheckedChanged += new System.EventHandler(this.checkBoxIncludeBaseline_CheckedChanged);
            // 
            // comboBoxOutputType
            // 
            this.comboBoxOutputType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxOutputType.FormattingEnabled = true;
            this.comboBoxOutputType.Items.AddRange(new object[] {
            "File Path List",
            "File Contents"});
            this.comboBoxOutputType.Location = new System.Drawing.Point(624, 507);
            this.comboBoxOutputType.Name = "comboBoxOutputType";
            this.comboBoxOutputType.Size = new System.Drawing.Size(121, 21);
            this.comboBoxOutputType.TabIndex = 39;
            // 
            // labelOutputType
            // 
            this.labelOutputType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelOutputType.AutoSize = true;
            this.labelOutputType.Location = new System.Drawing.Point(546, 510);
            this.labelOutputType.Name = "labelOutputType";
            this.labelOutputType.Size = new System.Drawing.Size(72, 13);
            this.labelOutputType.TabIndex = 40;
            this.labelOutputType.Text = "Output Type: ";
            // 
            // checkBoxSQLServer
            // 
            this.checkBoxSQLServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxSQLServer.AutoSize = true;
            this.checkBoxSQLServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSQLServer.Location = new System.Drawing.Point(362, 539);
            this.checkBoxSQLServer.Name = "checkBoxSQLServer";
            this.checkBoxSQLServer.Size = new System.Drawing.Size(113, 17);
            this.checkBoxSQLServer.TabIndex = 41;
            this.checkBoxSQLServer.Text = "&MS SQL Server";
            this.checkBoxSQLServer.UseVisualStyleBackColor = true;
            this.checkBoxSQLServer.CheckedChanged += new System.EventHandler(this.checkBoxSQLServer_CheckedChanged);
            // 
            // DBTool
            // 
            this.AcceptButton = this.buttonGenerate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(766, 584);
            this.Controls.Add(this.checkBoxSQLServer);
            this.Controls.Add(this.labelOutputType);
            this.Controls.Add(this.comboBoxOutputType);
            this.Controls.Add(this.checkBoxIncludeBaseline);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonGenerate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(782, 502);
            this.Name = "DBTool";
            this.Text = "Generate SQL Deploy File";
            this.Load += new System.EventHandler(this.DBTool_Load);
            this.Resize += new System.EventHandler(this.DBTool_Resize);
            this.groupBoxAuthentication.ResumeLayout(false);
            this.groupBoxAuthentication.PerformLayout();
            this.groupBoxLocalDirectory.ResumeLayout(false);
            this.groupBoxLocalDirectory.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBoxAdditionalFiles.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBoxPostDeployFiles.ResumeLayout(false);
            this.groupBoxPostDeployFiles.PerformLayout();
            this.groupBoxPreDeployFiles.ResumeLayout(false);
            this.groupBoxPreDeployFiles.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
