/*
 * Integration tests that copy the CyveVioKOT build output into a fresh temp folder, write a
 * startup.sys that points it at a local SQL server, and run it as a child process. Each test seeds
 * POS_Print_Que and then polls with Pos.WaitFor until the queue empties or the expected files or
 * log lines appear. The service is always killed in finally before the assertions run, so its
 * redirected output can be read to the end. Logs are read from a Doc folder next to the install
 * folder.
 */
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The KOT service run as README starts it: its build output in a folder of its own, with a
    /// startup.sys that names the stand-in.
    /// </summary>
    public class KotServiceTests
    {
        /// <summary>
        /// Any earlier folder of the same name is deleted first, so files left by a previous run
        /// cannot satisfy a wait.
        /// </summary>
        static string Install(string name, string port)
        {
            string dir = Path.Combine(Path.GetTempPath(), "pos-tests", name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(Path.Combine(Pos.Repo, "CyveVio", "bin"), "CyveVioKOT*"))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(dir, "startup.sys"), "\nPOS\n127.0.0.1," + port + "\nsa\npos\n");
            return dir;
        }

        static Process Run(string dir)
        {
            // Standard output is redirected so tests can read the "Running....." line and the
            // print messages.
            var start = new ProcessStartInfo(Path.Combine(dir, "CyveVioKOT"), "CyveVioKOT.exe") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
            // MONO_IOMAP=all makes Mono resolve file paths regardless of case and backslash
            // separators.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        /// <summary>
        /// Returns an empty string while the folder is missing, so Contains checks simply stay
        /// false until the first log is written.
        /// </summary>
        static string Logged(string log) => Directory.Exists(log) ? string.Concat(Directory.GetFiles(log).Select(File.ReadAllText)) : "";

        [Fact]
        public void TheQueuePrintsEachQueuedOrdersKotOnceAndEmpties()
        {
            Pos.Start("1");
            string kot = Pos.TempFile("service-kot.prn");
            Pos.Sql("update POS_POS_MST set KOT_Printer = @p0 where ID = '1'", kot);
            Pos.Sql("delete from POS_Print_Que");
            // Only the two rows with 'O' in the fourth column should yield KOT tickets. The 'B'
            // row for 12 must still leave the queue but add nothing to the KOT file.
            Pos.Sql("insert into POS_Print_Que values ('1', '5', '2026/08/01', 'O', 'O'), ('1', '12', '2026/08/01', 'B', 'O'), ('1', '4', '2026/07/31', 'O', 'M')");
            string dir = Install("service", Pos.Port);
            var service = Run(dir);
            try
            {
                Pos.WaitFor(() => (long)Pos.Scalar("select count(*) from POS_Print_Que") == 0 && File.Exists(kot) && File.ReadAllText(kot).Contains("KOT No: 4"));
                // A second copy started from the same folder must exit within 5 seconds, because
                // only one instance keeps running.
                using (var second = Run(dir))
                    Assert.True(second.WaitForExit(5000), "a second copy keeps running");
            }
            finally
            {
                // The process is killed before ReadToEnd, because reading the output of a live
                // process would block.
                service.Kill();
            }
            Assert.Contains("KOT Number: 5 Printed", service.StandardOutput.ReadToEnd());
            // Each ticket starts with ESC, so Skip(1) drops the empty text before the first one.
            // Exactly two pieces means each order printed once.
            string[] tickets = File.ReadAllText(kot).Split('\x1b').Skip(1).ToArray();
            Assert.Equal(2, tickets.Length);
            // The '@' that follows ESC is joined to the outlet name on the first line. Item names
            // are padded so each row is 32 wide, the same as the dashed rule.
            Assert.Equal(new[] { "@Dining Hall", "KOT No: 5", "Date  : 01/08/2026", new string('-', 32), "Paneer Tikka                   2", "Veg Biryani                    1" }, tickets[0].Split('\n').Take(6).Select(l => l.TrimEnd('\r')));
            // Skip(1) passes over the first line. The 'M' from the queue row's last column appears
            // on its own line under the date.
            Assert.Equal(new[] { "KOT No: 4", "Date  : 31/07/2026", "M", new string('-', 32), "Masala Dosa                    1" }, tickets[1].Split('\n').Skip(1).Take(5).Select(l => l.TrimEnd('\r')));
            Assert.Equal(0L, Pos.Scalar("select count(*) from POS_Print_Que"));
        }

        [Fact]
        public void AfterAnOutageTheServiceLogsReconnectsAndPollsAgain()
        {
            // The test uses its own port and database file, so it can kill and restart the server
            // without touching the shared one.
            const string port = "14331";
            string db = Pos.TempFile("outage.db");
            string dir = Install("outage", port);
            string log = Path.Combine(dir, "..", "Doc");
            if (Directory.Exists(log)) Directory.Delete(log, true);
            var server = Pos.Stub("SqlServer", port, db);
            // Reading one line waits until the server reports it is up.
            server.StandardOutput.ReadLine();
            var service = Run(dir);
            try
            {
                Assert.Equal("Running.....", service.StandardOutput.ReadLine());
                // Killing the server cuts the service's connection mid-poll, which should log a
                // "PrintOrderBill: " error rather than end the service.
                server.Kill();
                server.WaitForExit();
                Pos.WaitFor(() => Logged(log).Contains("PrintOrderBill: "));
                // The restart reuses the same port and database file, so the service can reconnect
                // to the same data.
                server = Pos.Stub("SqlServer", port, db);
                server.StandardOutput.ReadLine();
                using (var conn = new SqlConnection("Server=127.0.0.1," + port + ";Initial Catalog=POS;user id=sa;password=pos"))
                {
                    conn.Open();
                    new SqlCommand("insert into POS_Print_Que values ('1', '5', '2026/08/01', 'O', 'O')", conn).ExecuteNonQuery();
                }
                // A ticket appearing in the install folder shows the service polled again after it
                // reconnected.
                Pos.WaitFor(() => File.Exists(Path.Combine(dir, "KOT_1.prn")));
            }
            finally
            {
                // Kill throws on a process that has already exited, so it is checked first.
                if (!service.HasExited) service.Kill();
                server.Kill();
            }
            Assert.Contains("KOT No: 5", File.ReadAllText(Path.Combine(dir, "KOT_1.prn")));
            Assert.Contains("PrintOrderBill: ", Logged(log));
        }

        [Fact]
        public void AKotThatFailsToPrintIsTriedAgainAtEachPollUntilItPrints()
        {
            Pos.Start("1");
            string dir = Install("printer", Pos.Port);
            string log = Path.Combine(dir, "..", "Doc");
            if (Directory.Exists(log)) Directory.Delete(log, true);
            // The relative path lands in a "later" folder under the install folder that does not
            // exist yet, so every print attempt fails until the folder is created.
            Pos.Sql("update POS_POS_MST set KOT_Printer = @p0 where ID = '1'", "later/KOT_1.prn");
            Pos.Sql("delete from POS_Print_Que");
            Pos.Sql("insert into POS_Print_Que values ('1', '5', '2026/08/01', 'O', 'O')");
            var service = Run(dir);
            try
            {
                Pos.WaitFor(() => Logged(log).Contains("PrintOrderBill: "));
                // Waiting 3 seconds lets several polls fail while the row stays queued.
                Thread.Sleep(3000);
                Directory.CreateDirectory(Path.Combine(dir, "later"));
                // The queue only empties after a print succeeds, which shows a failed row is kept
                // and tried again.
                Pos.WaitFor(() => (long)Pos.Scalar("select count(*) from POS_Print_Que") == 0);
            }
            finally
            {
                service.Kill();
            }
            Assert.Contains("KOT No: 5", File.ReadAllText(Path.Combine(dir, "later", "KOT_1.prn")));
            // Between 1 and 3 failure lines bounds how many of the repeated failures get logged
            // during the wait.
            Assert.InRange(Logged(log).Split('\n').Count(l => l.Contains("PrintOrderBill: ")), 1, 3);
        }
    }
}
