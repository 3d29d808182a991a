/*
 * Supplies the shared machinery that the form and service tests run on. Stand is created once for
 * the collection: it finds the repository root, checks that the database port is free and starts
 * the database stub. Stub runs a stub as a separate dotnet process whose printed lines can be
 * searched and whose input can be typed to. UI runs each test body on its own STA thread, where a
 * timer answers message boxes and hands modal dialogs to OnDialog. Until and Wait pump messages so
 * that the timer and the forms keep working. ProgramLog and Db read the program's log files and
 * tables, and Db resets the tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using 金回中控服务系统.sqlUtil;

namespace Tests
{
    /// <summary>
    /// xUnit creates a single Stand for every test class marked with this collection name and
    /// disposes it after the last of them.
    /// </summary>
    [CollectionDefinition("stand-ins")]
    public class StandCollection : ICollectionFixture<Stand>
    {
    }

    /// <summary>Starts the SQL Server stand-in on a fresh data folder for the whole run.</summary>
    public class Stand : IDisposable
    {
        /// <summary>
        /// This field is static so that Stub can find the stubs folder; it is set before any Stub
        /// is made.
        /// </summary>
        public static string Root;
        private readonly Stub sql;

        public Stand()
        {
            // The search starts at the test binary folder and climbs. Trimming the trailing slash
            // makes GetDirectoryName return the parent, so a/b/c/ becomes a/b, then a, and so on
            // until stubs/stubs.csproj is found.
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "stubs", "stubs.csproj")))
            {
                Root = Path.GetDirectoryName(Root.TrimEnd('/'));
            }
            // Fails at once when another SQL Server stand-in holds the port.
            System.Net.Sockets.TcpListener port = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 1433);
            port.Start();
            // The port is released again straight away, so the stub can listen on it.
            port.Stop();
            // A folder named with a new GUID is used each run, so no data from an earlier run is
            // reused.
            string data = Path.Combine(Path.GetTempPath(), "zk-tests-" + Guid.NewGuid().ToString("N"));
            // Each database is given as a name and a script: JHZK is built from the program's
            // schema and TYHT from the back-office script.
            sql = new Stub("sql", "--data", data, "JHZK=" + Root + "/src/schema.sql", "TYHT=" + Root + "/stubs/TYHT.sql");
            // This blocks until the stub reports that it is listening, for up to the default 20
            // seconds.
            sql.WaitFor("stand-in on");
        }

        public void Dispose()
        {
            sql.Dispose();
        }
    }

    /// <summary>A stand-in from stubs/ run as its own process; its printout is kept, lines can be typed to it.</summary>
    public class Stub : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Lines are appended on the output reader's thread and read on the test's thread, so every
        /// access takes the lock.
        /// </summary>
        private readonly List<string> lines = new List<string>();

        public Stub(params string[] args)
        {
            // The most recently written stubs.dll under any build folder is run.
            string dll = Directory.GetFiles(Path.Combine(Stand.Root, "stubs", "bin"), "stubs.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTime).First();
            // Every argument is wrapped in quotes, so a path with spaces arrives as one argument.
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            };
            process = Process.Start(info);
            // The handler is attached before reading starts so that no line is lost; a null Data
            // marks the end of the output and is skipped.
            process.OutputDataReceived += (s, e) => { lock (lines) { if (e.Data != null) lines.Add(e.Data); } };
            process.BeginOutputReadLine();
        }

        /// <summary>
        /// The stub's controllers mode takes one address per controller, optionally followed by
        /// =hex; this call returns only after the stub prints ready.
        /// </summary>
        public static Stub Controllers(params string[] controllers)
        {
            Stub stub = new Stub(new[] { "controllers" }.Concat(controllers).ToArray());
            stub.WaitFor("ready");
            return stub;
        }

        public List<string> Lines(string text)
        {
            lock (lines)
            {
                // A copy is returned, so callers can count and enumerate it while new lines keep
                // arriving.
                return lines.Where(l => l.Contains(text)).ToList();
            }
        }

        public void WaitFor(string text, int seconds = 20)
        {
            // UI.Until pumps messages while it waits, so this can run on the UI thread without
            // stalling the forms.
            UI.Until(() => Lines(text).Count > 0, seconds, "stand-in printed " + text);
        }

        public void Type(string line)
        {
            process.StandardInput.WriteLine(line);
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when the process has already exited; that case
            // needs nothing done.
            try
            {
                process.Kill();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }

    /// <summary>Runs a test's windows on a UI thread of their own and answers the message boxes they show.</summary>
    public static class UI
    {
        /// <summary>
        /// This holds the text of every message box seen since the current Run began; the timer
        /// adds to it, so reads and writes are locked.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        public static DialogResult Answer = DialogResult.Yes;
        /// <summary>
        /// This is called once for each modal dialog other than a message box, on the UI thread.
        /// </summary>
        public static Action<Form> OnDialog;

        public static void Run(Action body)
        {
            Exception error = null;
            // These statics are reset so that nothing from the previous test's Run carries into
            // this one.
            Messages.Clear();
            Answer = DialogResult.Yes;
            OnDialog = null;
            Thread thread = new Thread(() =>
            {
                // A Windows Forms timer ticks on this thread only while messages are pumped, which
                // happens inside modal loops, message boxes, Until and Wait.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                HashSet<Form> handled = new HashSet<Form>();
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Message boxes are found by type name, and their text is read from the
                        // msgbox_text field; setting DialogResult ends their modal loop.
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            lock (Messages)
                            {
                                Messages.Add(Get<string>(form, "msgbox_text"));
                            }
                            form.DialogResult = Answer;
                        }
                        else if (form.Modal && handled.Add(form) && OnDialog != null)
                        {
                            // The handled set keeps a dialog from being given to OnDialog again on
                            // later ticks. BeginInvoke runs the handler after this tick returns,
                            // so a handler that waits does not hold up the loop.
                            form.BeginInvoke(new Action(() =>
                            {
                                // A failure inside the dialog closes it and fails the test.
                                try
                                {
                                    OnDialog(form);
                                }
                                catch (Exception e)
                                {
                                    error = e;
                                    form.Close();
                                }
                            }));
                        }
                    }
                };
                timer.Start();
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    // A failure inside a dialog is kept over the body's own failure, since the
                    // body may fail only because the dialog was closed.
                    error = error ?? e;
                }
                timer.Stop();
                // Forms still open are disposed on their own thread, so the next test starts with
                // none open.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Dispose();
                }
            });
            // Windows Forms needs a single-threaded apartment; Join keeps the test method waiting
            // until the body has finished.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                // The failure is rethrown on the test's thread with the same message, with the
                // original kept as the inner exception.
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>Lets the windows work until the condition holds; fails after the time-out.</summary>
        public static void Until(Func<bool> condition, int seconds, string what)
        {
            // The condition is checked before the deadline, so a condition met at the last moment
            // still passes; between checks, DoEvents lets the timer and the forms run.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for: " + what);
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public static void Wait(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            // Messages are pumped every 50 ms for the whole period instead of the thread being
            // blocked.
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        public static bool Said(string text)
        {
            lock (Messages)
            {
                // Matching is by substring across every message since Run began, so order and
                // repeats do not matter.
                return Messages.Any(m => m.Contains(text));
            }
        }

        public static T Get<T>(object obj, string name)
        {
            Type type = obj.GetType();
            FieldInfo field = null;
            // GetField with Instance does not return private fields declared on a base class, so
            // each base type is tried in turn.
            while (field == null)
            {
                field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                type = type.BaseType;
            }
            return (T)field.GetValue(obj);
        }

        public static object Call(object obj, string name, params object[] args)
        {
            // A Type passed in means a static method, which is invoked with no target.
            Type type = obj as Type ?? obj.GetType();
            MethodInfo method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            return method.Invoke(obj is Type ? null : obj, args);
        }

        public static void Click(Form form, string button)
        {
            // PerformClick runs the handler at once; a modal dialog that the handler opens keeps
            // this call waiting until the timer's handling closes it.
            Get<Button>(form, button).PerformClick();
        }

        public static void SetText(Form form, string name, string text)
        {
            Get<Control>(form, name).Text = text;
        }

        /// <summary>Chooses the list item whose displayed text is given, as a user does.</summary>
        public static void Choose(Form form, string combo, string text)
        {
            ComboBox box = Get<ComboBox>(form, combo);
            // Items are matched by their displayed text, so data-bound items work; a text that is
            // not in the list makes First throw.
            box.SelectedIndex = Enumerable.Range(0, box.Items.Count).First(i => box.GetItemText(box.Items[i]) == text);
            // Setting SelectedIndex in code raises no SelectionChangeCommitted, so the form's
            // handler with that conventional name is called directly when the form has one.
            if (form.GetType().GetMethod(combo + "_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance) != null)
            {
                Call(form, combo + "_SelectionChangeCommitted", box, EventArgs.Empty);
            }
        }

        public static void Select(DataGridView dgv, int row)
        {
            dgv.ClearSelection();
            // CurrentCell cannot be set to a hidden cell, so the row's first visible cell is used
            // before the row itself is marked as selected.
            dgv.CurrentCell = dgv.Rows[row].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            dgv.Rows[row].Selected = true;
        }

        public static List<string> Column(DataGridView dgv, string column)
        {
            // Convert.ToString turns null and DBNull into an empty string, so empty cells compare
            // as "".
            return dgv.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToList();
        }
    }

    /// <summary>Today's file of the program's log of that name, read with the program's writes let through.</summary>
    public static class ProgramLog
    {
        public static string Text(string name)
        {
            // The program writes one file per name and day into the Log folder beside the test
            // binary. A missing file reads as empty, so a length taken before a test is 0.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", name + "_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
            if (!File.Exists(file))
            {
                return "";
            }
            // FileShare.ReadWrite lets the file be opened while the program still holds it for
            // writing.
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>Empties the program's tables and sets every room of the back office back to state 1.</summary>
    public static class Db
    {
        public static void Reset()
        {
            // Only rows are deleted; a trigger that a test creates stays in place, which is why
            // such tests drop it in finally.
            foreach (string table in new[] { "BXXX", "BXZT", "MLDM", "ZTML", "ZKZT", "YHXX" })
            {
                ZkSqlServer.ExecuteNonQuery("DELETE FROM " + table);
            }
            // Afterwards every back-office room reports state 1, so a test moves only the rooms it
            // needs.
            TySqlServer.ExecuteNonQuery("UPDATE BL_TBL_RoomStateInfo SET RoomState = '1', RoomStateName = '空闲'");
        }

        public static string Id(string sql)
        {
            // A query that returns no row gives an empty string, which Commands uses to detect a
            // command that does not exist yet.
            return Convert.ToString(ZkSqlServer.ExecuteScalar(sql));
        }

        public static List<string> Rows(string sql)
        {
            List<string> rows = new List<string>();
            foreach (System.Data.DataRow row in ZkSqlServer.GetDataTable(sql).Rows)
            {
                // Each row becomes its values joined by '|', for example V801|A区|1 for three
                // columns, so rows compare as plain strings.
                rows.Add(string.Join("|", row.ItemArray));
            }
            return rows;
        }
    }
}
