/*
 * Calls DBProjectUpdater directly on fresh checkouts to pin down which scripts it picks and in
 * what order: start-date filtering, the exclude file, the placing of local, grants and compile
 * files, and how failures are reported. Each test builds its own updater with a silent logger and
 * shares the svn fixture with the job tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using SVN_Common;
using Xunit;

namespace DBProjectUtil.Tests
{
    /// <summary>
    /// The rules that both jobs rest on, through the updater that they call.
    /// </summary>
    [Collection("svn")]
    public class UpdaterRuleTests
    {
        private readonly SvnRepository _repository;

        public UpdaterRuleTests(SvnRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// pre and post may stay null only when includeLocalFiles is false, since the lists are
        /// read only then; level Off makes LogMessage return before writing, so the empty log
        /// directory is never used.
        /// </summary>
        private static DBProjectUpdater Updater(string password, bool includeLocalFiles, List<string> pre = null, List<string> post = null)
        {
            DBProjectUpdater updater = new DBProjectUpdater(SvnRepository.User, password, includeLocalFiles, pre, post);
            updater.Logger = new LogUtil.Logger("test", TraceLevel.Off, "");
            return updater;
        }

        [Fact]
        public void CommittedFiles_FollowStartDateWorkingCopyAndExcludeFile()
        {
            string project = _repository.Checkout();
            // Upper case and a backslash still match tables/skip.sql, because separators are
            // normalized and the skip set ignores case; the blank line is dropped.
            File.WriteAllText(Path.Combine(project, "exclude.txt"), "TABLES\\Skip.sql\n\n");
            string errorMsg = string.Empty;

            // Today's commits only: not r1, nor the path outside trunk, the excluded file or the grants file.
            string deployFile = Updater(SvnRepository.Password, false).generateScriptsForProject(project, DateTime.Today, ref errorMsg, "Security/000_SYS_Grant.sql", project + "\\compile.sql", true);
            // compileFile is given with the project directory in front, which relativePath strips
            // back to compile.sql; with the SQL Server flag set, each line starts with :r.
            Assert.Equal(new[] { ":r Security/000_SYS_Grant.sql", ":r tables/t1.sql", ":r Security/000_SYS_Grant.sql", ":r compile.sql" }, File.ReadAllLines(deployFile));

            // No start date: all history, in the order of the revision that first touched each file, without the deleted one.
            Updater(SvnRepository.Password, false).generateScriptsForProject(project, DateTime.MinValue, ref errorMsg, "Security/000_SYS_Grant.sql", "compile.sql");
            // Same project, so deploy.sql is rewritten at the same path and deployFile still names
            // it; exclude.txt still hides skip.sql, and z_old.sql now comes in from r1.
            Assert.Equal(new[] { "@@Security/000_SYS_Grant.sql", "@@tables/z_old.sql", "@@tables/t1.sql", "@@Security/000_SYS_Grant.sql", "@@compile.sql" }, File.ReadAllLines(deployFile));
            Assert.Equal(string.Empty, errorMsg);
        }

        [Fact]
        public void LocalFiles_RunAroundCommittedFilesOnlyWhenIncluded()
        {
            string project = _repository.Checkout();
            SvnRepository.Write(project, "local/pre.sql", "PRE");
            SvnRepository.Write(project, "local/post.sql", "POST");
            string errorMsg = string.Empty;
            string grants = "-- Security/000_SYS_Grant.sql\nGRANT SELECT ON t1 TO app;\nGRANT SELECT ON t2 TO app;\n";
            string compile = "-- compile.sql\nEXEC compile_all;\n";

            foreach (bool include in new[] { true, false })
            {
                // Backslash and slash forms are both normalized, and the output goes into the
                // project folder as App_Pre-Deploy.sql, App_Deploy.sql and App_Post-Deploy.sql.
                List<string> files = Updater(SvnRepository.Password, include, new List<string> { "local\\pre.sql" }, new List<string> { "local/post.sql" })
                    .generateDeployFilesForProject(project, "App", project, DateTime.Today, ref errorMsg, "Security\\000_SYS_Grant.sql", "compile.sql");

                // files[0] is Pre-Deploy and files[2] Post-Deploy; local files come after the
                // first grants file and before the second.
                Assert.Equal(include ? grants + "-- local/pre.sql\nPRE\n" : grants, File.ReadAllText(files[0]));
                Assert.Equal(include ? "-- local/post.sql\nPOST\n" + grants + compile : grants + compile, File.ReadAllText(files[2]));
            }
            // errorMsg is shared by both passes and stays empty because every named file exists.
            Assert.Equal(string.Empty, errorMsg);
        }

        [Fact]
        public void Problems_GoToErrorMsgWhileTheRestIsWritten()
        {
            string project = _repository.Checkout();
            string errorMsg = string.Empty;

            // A wrong password makes svn update fail, so no committed files are read, and the
            // grants file does not exist.
            string deployFile = Updater("wrong", false).generateScriptsForProject(project, DateTime.Today, ref errorMsg, "Security\\missing.sql", "compile.sql");

            Assert.Contains("Password incorrect", errorMsg);
            Assert.Contains("File not found: " + Path.Combine(project, "Security/missing.sql"), errorMsg);
            // Both missing grants entries are dropped, leaving only compile.sql, which the
            // un-updated checkout already holds.
            Assert.Equal(new[] { "@@compile.sql" }, File.ReadAllLines(deployFile));
        }
    }
}
