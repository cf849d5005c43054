/*
 * Drives the program end to end against the shared svnserve repository. One test calls the
 * non-public Program.Main by reflection with a projects file. The others open the DBTool window
 * through SvnRepository.RunWindow, press its buttons and read results from private controls
 * through SvnRepository.Field, answering dialogs in the callback that RunWindow's timer calls.
 * Each test takes a fresh working copy at r2, so every run first has to update to r3, and the
 * expected texts follow the history described on SvnRepository.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DBProjectUtil.Tests
{
    /// <summary>
    /// The jobs as a user runs them: the command-line batch through Program.Main, and the window.
    /// </summary>
    [Collection("svn")]
    public class JobTests
    {
        /// <summary>
        /// One repository shared by every test in the svn collection; each test makes its own
        /// GUID-named checkouts and folders under its Root, so tests do not read each other's
        /// files.
        /// </summary>
        private readonly SvnRepository _repository;

        public JobTests(SvnRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Program.Main is not public, so it is found by name in the assembly that holds DBTool and
        /// invoked with the arguments packed as its single string array parameter.
        /// </summary>
        private static void Main(params string[] args)
        {
            typeof(DBTool).Assembly.GetType("DBProjectUtil.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        [Fact]
        public void CommandLine_WritesDeployFilesForEveryProject()
        {
            string sales = _repository.Checkout();
            string hr = _repository.Checkout();
            // A GUID-named folder under Root holds the projects file and the generated files, and
            // goes away with Root when the fixture is disposed.
            string output = Directory.CreateDirectory(Path.Combine(_repository.Root, Guid.NewGuid().ToString("N"))).FullName;
            string projects = Path.Combine(output, "projects.txt");
            string fields = string.Format(@"|\Baseline||\Security\000_SYS_Grant.sql|\compile.sql|||N|||{0:yyyy-MM-dd}", DateTime.Today);
            // Short has no grants or compile field; Missing's directory does not exist.
            File.WriteAllLines(projects, new[] { "-- name|directory|...", "Sales|" + sales + fields, "HR|" + hr + fields, "Short|" + sales, "Missing|" + hr + "-missing" + fields });
            // Console output is captured to read the failed-project line, and restored in finally
            // so that a throwing Main leaves Console.Out as it was for later tests.
            StringWriter console = new StringWriter();
            TextWriter previous = Console.Out;
            Console.SetOut(console);
            try
            {
                // With /t Y and /o, this run is expected to write three deploy files per project
                // into output.
                Main("/i", "N", "/t", "Y", "/d", projects, "/o", output, "/u", SvnRepository.User, "/p", SvnRepository.Password);
            }
            finally
            {
                Console.SetOut(previous);
            }

            foreach (string project in new[] { "Sales", "HR" })
            {
                // Pre-Deploy holds only the grants file, with its r2 text, since no local files
                // are given.
                Assert.Equal("-- Security/000_SYS_Grant.sql\nGRANT SELECT ON t1 TO app;\nGRANT SELECT ON t2 TO app;\n", File.ReadAllText(Path.Combine(output, project + "_Pre-Deploy.sql")));
                // Today's date is the last field, so only r2 and r3 count: Deploy is expected to
                // list skip.sql then t1.sql, without z_old.sql from r1, the skipped grants and
                // compile files, or gone.sql deleted by r3, and t1.sql shows its r3 text because
                // the update ran first.
                Assert.Equal("-- tables/skip.sql\nCREATE TABLE skip (id INT);\n-- tables/t1.sql\nCREATE TABLE t1 (id INT, name VARCHAR(10));\n", File.ReadAllText(Path.Combine(output, project + "_Deploy.sql")));
                // EndsWith because the grants file comes before compile.sql in Post-Deploy.
                Assert.EndsWith("-- compile.sql\nEXEC compile_all;\n", File.ReadAllText(Path.Combine(output, project + "_Post-Deploy.sql")));
            }
            // Short has no compile field, so compile.sql is not skipped, and its r1 commit counts
            // because a line with no start date reads all history.
            Assert.Contains("-- compile.sql\nEXEC compile_all;\n", File.ReadAllText(Path.Combine(output, "Short_Deploy.sql")));
            // With no grants, compile or local files, Short's Post-Deploy is expected to be empty.
            Assert.Equal(string.Empty, File.ReadAllText(Path.Combine(output, "Short_Post-Deploy.sql")));
            Assert.Contains("Failed project(s): Missing" + Environment.NewLine, console.ToString());

            // Second run with /t N and no /o: each project is expected to get deploy.sql in its
            // own directory, one @@ line per script.
            Main("/i", "N", "/t", "N", "/d", projects, "/u", SvnRepository.User, "/p", SvnRepository.Password);

            // The grants file appears twice, before and after the committed files, as the updater
            // builds its pre and post lists.
            Assert.Equal(new[] { "@@Security/000_SYS_Grant.sql", "@@tables/skip.sql", "@@tables/t1.sql", "@@Security/000_SYS_Grant.sql", "@@compile.sql" }, File.ReadAllLines(Path.Combine(hr, "deploy.sql")));
        }

        [Fact]
        public void Window_LogsInWithDefaultsAndGeneratesBothOutputTypes()
        {
            // The window starts from a work folder inside the checkout; the assertions below
            // expect its project folder to default to the checkout itself.
            string project = _repository.Checkout();
            string work = Directory.CreateDirectory(Path.Combine(project, "work")).FullName;
            string toolTip = null;

            SvnRepository.RunWindow(work, tool =>
            {
                Assert.Equal(SvnRepository.User, SvnRepository.Field<TextBox>(tool, "textBoxUsername").Text);
                Assert.Equal(project, SvnRepository.Field<TextBox>(tool, "textBoxDirectory_Project").Text);
                Assert.Equal(DateTime.Today, SvnRepository.Field<DateTimePicker>(tool, "dateTimePicker1").Value.Date);
                // First click, with SQL Server unchecked, is expected to leave deploy.sql with @@
                // lines.
                SvnRepository.Field<Button>(tool, "buttonGenerate").PerformClick();

                SvnRepository.Field<CheckBox>(tool, "checkBoxSQLServer").Checked = true;
                // Second click, with SQL Server checked, is expected to write the three deploy
                // files with GO after each script.
                SvnRepository.Field<Button>(tool, "buttonGenerate").PerformClick();
                // Read inside the steps, before the window closes.
                toolTip = SvnRepository.Field<ToolStripStatusLabel>(tool, "toolStripStatusLabel1").ToolTipText;
            });

            Assert.Equal(new[] { "@@Security/000_SYS_Grant.sql", "@@tables/skip.sql", "@@tables/t1.sql", "@@Security/000_SYS_Grant.sql", "@@compile.sql" }, File.ReadAllLines(Path.Combine(project, "deploy.sql")));
            // The file takes the project directory's name; Deploy lists skip.sql and t1.sql, each
            // followed by GO.
            Assert.Equal("-- tables/skip.sql\nCREATE TABLE skip (id INT);\nGO\n-- tables/t1.sql\nCREATE TABLE t1 (id INT, name VARCHAR(10));\nGO\n", File.ReadAllText(Path.Combine(project, Path.GetFileName(project) + "_Deploy.sql")));
            Assert.Equal("Finished generating...Finished generating 3 deploy files", toolTip);
        }

        [Fact]
        public void GrantsButton_KeepsThePreselectedFileRelativeToTheProject()
        {
            string project = _repository.Checkout();
            string work = Directory.CreateDirectory(Path.Combine(project, "work")).FullName;
            string grants = null;

            SvnRepository.RunWindow(work, tool =>
            {
                // The answer callback below clicks Open in the file dialog that this click shows.
                SvnRepository.Field<Button>(tool, "buttonSelectFile_Grants").PerformClick();
                grants = SvnRepository.Field<TextBox>(tool, "textBoxGrantsFile").Text;
            }, (tool, dialog) =>
            {
                // The dialog opens in Security with the grants file chosen: the user clicks Open.
                dialog.Controls.OfType<Button>().First(button => button.Text.Replace("&", "") == "Open").PerformClick();
            });

            // The chosen file is expected to be kept as a path from the project directory that
            // starts with a separator, not as a full path.
            Assert.Equal("/Security/000_SYS_Grant.sql", grants);
        }

        [Fact]
        public void BaselineButton_ChoosesTheFolderThatIncludeBaselineLists()
        {
            string project = _repository.Checkout();
            string work = Directory.CreateDirectory(Path.Combine(project, "work")).FullName;
            string baseline = Path.Combine(project, "Scripts");
            SvnRepository.Write(baseline, "a.sql", "A");
            SvnRepository.Write(baseline, "sub/b.sql", "B");
            SvnRepository.Write(baseline, "OldArchive/c.sql", "C");
            string openedAt = null;

            SvnRepository.RunWindow(work, tool =>
            {
                // The folder dialog this opens is answered in the callback below by choosing
                // Scripts.
                SvnRepository.Field<Button>(tool, "buttonSelectDirectory_Baseline").PerformClick();
                Assert.Equal(baseline, SvnRepository.Field<TextBox>(tool, "textBoxDirectory_Baseline").Text);

                SvnRepository.Field<CheckBox>(tool, "checkBoxIncludeBaseline").Checked = true;
                ListBox preDeployFiles = SvnRepository.Field<ListBox>(tool, "listBoxPreDeployFiles");
                Assert.Equal(new[] { "Scripts/a.sql", "Scripts/sub/b.sql" }, preDeployFiles.Items.Cast<string>());

                // Another project folder, which Scripts is not in: only the message box shows.
                SvnRepository.Field<CheckBox>(tool, "checkBoxIncludeBaseline").Checked = false;
                preDeployFiles.Items.Clear();
                SvnRepository.Field<TextBox>(tool, "textBoxDirectory_Project").Text = work;
                SvnRepository.Field<CheckBox>(tool, "checkBoxIncludeBaseline").Checked = true;
                Assert.Empty(preDeployFiles.Items);
            }, (tool, dialog) =>
            {
                // The user picks the Scripts folder in the folder dialog and clicks OK, then OK in
                // the message box.
                FolderBrowserDialog browser = SvnRepository.Field<FolderBrowserDialog>(tool, "folderBrowserDialog1");
                // Only the first dialog, the folder browser, records where it opened and gets
                // Scripts chosen; later dialogs such as the message box just get OK.
                if (openedAt == null)
                {
                    openedAt = browser.SelectedPath;
                    browser.SelectedPath = baseline;
                }
                dialog.Controls.OfType<Button>().First(button => button.Text == "OK").PerformClick();
            });

            // The default Baseline folder does not exist, so the dialog opened at the project.
            Assert.Equal(project, openedAt);
        }
    }
}
