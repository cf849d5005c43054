/*
 * Builds a throwaway Subversion server for the tests: svnadmin creates a repository under a temp
 * Root, svnserve serves it on a free loopback port with password access only, and three revisions
 * are committed with r1 backdated so that a start date of today leaves it out. xUnit creates one
 * instance for the svn collection and disposes it afterwards, which stops the server and deletes
 * Root along with every checkout and output folder made under it. Helpers run svn and svnadmin and
 * fail the test on a non-zero exit, and RunWindow drives the DBTool form on its own STA thread
 * while a timer answers its dialogs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DBProjectUtil.Tests
{
    /// <summary>
    /// Ties the fixture to the collection name that test classes give in [Collection]; xUnit then
    /// shares one SvnRepository among them and does not run them in parallel.
    /// </summary>
    [CollectionDefinition("svn")]
    public class SvnCollection : ICollectionFixture<SvnRepository>
    {
    }

    /// <summary>
    /// A repository made with svnadmin and served by svnserve on 127.0.0.1 with a password file.
    /// r1, dated 2020-01-01: trunk/Security/000_SYS_Grant.sql, trunk/compile.sql,
    /// trunk/tables/gone.sql, trunk/tables/z_old.sql and other/outside.sql. r2, today: the grants
    /// file and other/outside.sql change, trunk/tables/skip.sql and trunk/tables/t1.sql are added.
    /// r3, today: tables/gone.sql is deleted and tables/t1.sql changes.
    /// </summary>
    public class SvnRepository : IDisposable
    {
        /// <summary>
        /// Written to the passwd file below; the tests log in with these, and a different password
        /// makes svn fail.
        /// </summary>
        public const string User = "dev";
        public const string Password = "secret";
        /// <summary>
        /// A GUID keeps each fixture's folder apart from any other run; Dispose deletes it.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "dbprojectutil-" + Guid.NewGuid().ToString("N"));
        private readonly string _url;
        private readonly Process _server;

        public SvnRepository()
        {
            string repo = Path.Combine(Root, "repo");
            Directory.CreateDirectory(Root);
            Run("svnadmin", "create", repo);
            // anon-access = none makes every svn call authenticate, so the credentials the updater
            // passes are really checked.
            File.WriteAllText(Path.Combine(repo, "conf", "svnserve.conf"), "[general]\nanon-access = none\nauth-access = write\npassword-db = passwd\n");
            File.WriteAllText(Path.Combine(repo, "conf", "passwd"), string.Format("[users]\n{0} = {1}\n", User, Password));

            // Port 0 lets the OS pick a free port; the listener is stopped again so that svnserve
            // can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _server = Process.Start(new ProcessStartInfo("svnserve", string.Format("-d --foreground -r \"{0}\" --listen-host 127.0.0.1 --listen-port {1}", Root, port)) { UseShellExecute = false });
            _url = string.Format("svn://127.0.0.1:{0}/repo", port);
            // Polls up to 100 times, 100 ms apart (about 10 s), until a connection succeeds.
            for (int tries = 0; !Listening(port); tries++)
            {
                Assert.True(tries < 100, "svnserve did not start");
                Thread.Sleep(100);
            }

            string import = Path.Combine(Root, "import");
            Write(import, "trunk/Security/000_SYS_Grant.sql", "GRANT SELECT ON t1 TO app;");
            Write(import, "trunk/compile.sql", "EXEC compile_all;");
            Write(import, "trunk/tables/gone.sql", "DROP TABLE gone;");
            Write(import, "trunk/tables/z_old.sql", "CREATE TABLE z_old (id INT);");
            Write(import, "other/outside.sql", "SELECT 1;");
            // r1 imports trunk and other together, so other/outside.sql shares revisions with
            // trunk files but lies outside trunk's log prefix.
            Svn("import", "-m", "r1", import, _url);
            // svnadmin setrevprop reads the new value from a file; dating r1 in 2020 puts it
            // before any start date of today.
            File.WriteAllText(Path.Combine(Root, "date"), "2020-01-01T10:00:00.000000Z");
            Run("svnadmin", "setrevprop", repo, "-r", "1", "svn:date", Path.Combine(Root, "date"));

            string all = Path.Combine(Root, "all");
            // r2 and r3 are committed from a full checkout, so both carry the server's current
            // date.
            Svn("checkout", _url, all);
            Write(all, "trunk/Security/000_SYS_Grant.sql", "GRANT SELECT ON t1 TO app;\nGRANT SELECT ON t2 TO app;");
            Write(all, "other/outside.sql", "SELECT 2;");
            Write(all, "trunk/tables/skip.sql", "CREATE TABLE skip (id INT);");
            Write(all, "trunk/tables/t1.sql", "CREATE TABLE t1 (id INT);");
            Svn("add", Path.Combine(all, "trunk/tables/skip.sql"), Path.Combine(all, "trunk/tables/t1.sql"));
            Svn("commit", "-m", "r2", all);
            // r3 deletes gone.sql, so it is missing from an updated working copy, and changes
            // t1.sql so that its text shows whether the update ran.
            Svn("delete", Path.Combine(all, "trunk/tables/gone.sql"));
            Write(all, "trunk/tables/t1.sql", "CREATE TABLE t1 (id INT, name VARCHAR(10));");
            Svn("commit", "-m", "r3", all);
        }

        /// <summary>
        /// A new working copy of trunk, at the revision before the last, so that updating matters.
        /// </summary>
        public string Checkout()
        {
            string directory = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            // At r2, gone.sql is still present and t1.sql has its first text until svn update
            // brings r3.
            Svn("checkout", "-r", "2", _url + "/trunk", directory);
            return directory;
        }

        public static void Write(string directory, string file, string text)
        {
            string path = Path.Combine(directory, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Every file ends with a newline; the updater trims trailing white space before adding
            // its own line break.
            File.WriteAllText(path, text + "\n");
        }

        /// <summary>
        /// A private field of a form, as the user sees it.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            // GetField returns null for an unknown name, so a misspelled or renamed control makes
            // this line throw.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Opens the window from the working directory on an STA thread as Program.showGUI does,
        /// logs in through the dialog that it opens, runs the steps once it is shown, then closes
        /// it. Meanwhile a timer closes the other dialogs, or passes them to answer.
        /// </summary>
        public static void RunWindow(string workingDirectory, Action<DBTool> steps, Action<DBTool, Form> answer = null)
        {
            Exception error = null;
            // WinForms needs an STA thread with its own message loop; Application.Run returns once
            // the steps close the tool.
            Thread thread = new Thread(() =>
            {
                DBTool tool = new DBTool();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                // The WinForms timer ticks on the UI thread, and keeps ticking during modal
                // dialogs, because their loops still pump messages.
                timer.Tick += (sender, e) =>
                {
                    // A copy of OpenForms is iterated because clicking OK or closing a form
                    // changes the collection.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // The login form is filled with the fixture's credentials each time it
                        // appears.
                        if (form is FormAuthentication)
                        {
                            Field<TextBox>(form, "textBoxUsername").Text = User;
                            Field<TextBox>(form, "textBoxPassword").Text = Password;
                            Field<Button>(form, "buttonOK").PerformClick();
                        }
                        else if (form != tool && answer != null)
                        {
                            answer(tool, form);
                        }
                        else if (form != tool)
                        {
                            form.Close();
                        }
                    }
                };
                tool.Shown += (sender, e) =>
                {
                    try
                    {
                        steps(tool);
                    }
                    catch (Exception ex)
                    {
                        // Kept so that it can be rethrown on the test thread after Join, where
                        // xUnit reports it.
                        error = ex;
                    }
                    // Closing the main form ends Application.Run, whether or not the steps threw.
                    tool.Close();
                };
                timer.Start();
                Application.Run(tool);
                timer.Dispose();
            });

            // The working directory is process-wide, so it is set before the thread starts and
            // restored after the thread ends.
            string previous = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(workingDirectory);
            try
            {
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Two minutes; a window that stays open fails the test instead of hanging it.
                Assert.True(thread.Join(120000), "the window did not close");
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
            if (error != null)
            {
                throw error;
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                // A successful connection means svnserve is ready; a refused one throws
                // SocketException.
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private void Svn(params string[] args)
        {
            // Quiet output, no prompts and no cached credentials, with the fixture's login
            // appended to every call.
            Run("svn", args.Concat(new[] { "-q", "--non-interactive", "--no-auth-cache", "--username", User, "--password", Password }).ToArray());
        }

        private static void Run(string program, params string[] args)
        {
            // Each argument is quoted, so paths with spaces stay one argument.
            ProcessStartInfo startInfo = new ProcessStartInfo(program, string.Join(" ", args.Select(arg => "\"" + arg + "\"")));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            using (Process process = Process.Start(startInfo))
            {
                // Stderr is read to the end before WaitForExit, so a full pipe cannot stall the
                // child.
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, program + ": " + error);
            }
        }

        public void Dispose()
        {
            // The server is stopped and waited on first, and only then is Root deleted.
            _server.Kill();
            _server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }
}
