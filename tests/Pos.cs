using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyveVio;
using Main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Joins the tests to the SQL Server stand-in that test.sh starts (port POS_TEST_PORT) and
    /// drives the POS's forms: their handlers, and the modal dialogs they open.
    /// </summary>
    public static class Pos
    {
        public static readonly string Port = Environment.GetEnvironmentVariable("POS_TEST_PORT") ?? "14330";
        public static readonly string Dir = Path.GetDirectoryName(typeof(Pos).Assembly.Location);
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Dir, "..", ".."));

        static Pos()
        {
            @global.apppath = typeof(Pos).Assembly.Location;
            // An exception in a form's handler fails the test instead of opening Mono's error dialog.
            Application.ThreadException += (s, e) => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.Exception).Throw();
            File.WriteAllText(Path.Combine(Dir, "startup.sys"), "\nPOS\n127.0.0.1," + Port + "\nsa\npos\n");
        }

        /// <summary>
        /// Connects as the POS's start does and makes the main window for the user.
        /// </summary>
        public static void Start(string uid)
        {
            if (@global.conn.State != ConnectionState.Open)
            {
                @global.conn.ConnectionString = "Server=127.0.0.1," + Port + ";Initial Catalog=POS;user id=sa;password=pos";
                @global.conn.Open();
            }
            @global.objmain = new frmMain(uid);
        }

        public static void Sql(string sql, params object[] values) => @global.GetTable(sql, values);

        public static object Scalar(string sql, params object[] values)
        {
            DataTable tbl = @global.GetTable(sql, values);
            return tbl.Rows.Count == 0 ? null : tbl.Rows[0][0];
        }

        public static T Get<T>(object form, string field) =>
            (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        public static void Call(object form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

        /// <summary>
        /// Runs the action; each modal dialog that it opens is handed to the next step (a step
        /// closes its dialog), or closed when no step is left. Returns the dialogs' captions, with a
        /// message box's text after its caption.
        /// </summary>
        public static List<string> Dialogs(Action action, params Action<Form>[] steps)
        {
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var captions = new List<string>();
            int next = 0;
            bool running = true;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                    if (dialog == null) return;
                    seen.Add(dialog);
                    FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    captions.Add(dialog.Text + (text == null ? "" : ": " + text.GetValue(dialog)));
                    timer.Stop();
                    if (next < steps.Length) steps[next++](dialog); else dialog.Close();
                    if (running) timer.Start();
                };
                timer.Start();
                action();
                running = false;
            }
            return captions;
        }

        public static T Show<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static string TempFile(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "pos-tests", name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            return path;
        }

        /// <summary>
        /// Starts a stand-in program of stubs/ with dotnet.
        /// </summary>
        public static Process Stub(string name, params string[] args) =>
            Process.Start(new ProcessStartInfo("dotnet", Path.Combine(Repo, "stubs", name, "bin", name + ".dll") + " " + string.Join(" ", args))
            { UseShellExecute = false, RedirectStandardOutput = true });

        public static void WaitFor(Func<bool> done, int seconds = 15)
        {
            for (var sw = Stopwatch.StartNew(); !done() && sw.Elapsed.TotalSeconds < seconds;) Thread.Sleep(200);
        }
    }
}
