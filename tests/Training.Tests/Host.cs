using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrariVan.Application.Framework.AOM;
using BrariVan.Application.TechnicianClient.AddIn.Training;
using BrariVan.Core.DataAccess;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Training.Tests
{
    /// <summary>
    /// Starts the host once per test process, as admin, on a fresh temp database, and runs every
    /// piece of UI work on one thread.
    /// </summary>
    public static class Host
    {
        private static readonly string _database = Path.Combine(Path.GetTempPath(), "training-tests-" + Guid.NewGuid().ToString("N"), "training.db");

        static Host()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_database));
            string database = _database;
            Run(() => TDE.Start("admin", database, new TrainingAddIn()));
        }

        public static string DatabaseFolder
        {
            get { return Path.GetDirectoryName(_database); }
        }

        /// <summary>
        /// Runs the action on the UI thread and waits for it; its exception is rethrown. Then the
        /// messages it posted (closed windows) are handled, as a running program's loop would.
        /// Modal forms still open after 20 s are closed and reported, so one hang fails one test.
        /// </summary>
        public static void Run(Action action)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                UiThread.Work.Add(() =>
                {
                    System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 20000 };
                    watchdog.Tick += delegate
                    {
                        watchdog.Interval = 500;
                        Form[] open = Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToArray();
                        UiThread.HandlerFailure = UiThread.HandlerFailure ?? new TimeoutException("Left open: " + string.Join(", ", open.Select(f => f.Text)));
                        Array.ForEach(open, f => f.Close());
                    };
                    watchdog.Start();
                    try { action(); }
                    catch (Exception e) { failure = e; }
                    finally
                    {
                        watchdog.Dispose();
                        Application.DoEvents();
                        failure = failure ?? UiThread.HandlerFailure;
                        UiThread.HandlerFailure = null;
                        done.Set();
                    }
                });
                if (!done.Wait(TimeSpan.FromSeconds(60)))
                {
                    throw new TimeoutException("UI work did not finish");
                }
            }
            if (failure != null)
            {
                throw new Exception("UI work failed", failure);
            }
        }

        private static class UiThread
        {
            public static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();

            public static Exception HandlerFailure;

            static UiThread()
            {
                Thread thread = new Thread(() => { foreach (Action action in Work.GetConsumingEnumerable()) action(); });
                thread.IsBackground = true;
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        /// <summary>
        /// Runs SQL on the test database now.
        /// </summary>
        public static System.Data.DataTable Sql(string sql, params object[] values)
        {
            using (DBSession session = DBSession.OpenNew(TDE.Credentials).Connect())
            {
                return session.Query(sql, values);
            }
        }

        /// <summary>
        /// Signs the admin row in as another technician's rights (the stand-in reads the row on each check).
        /// </summary>
        public static IDisposable ActAs(bool isAdministrator, string operations)
        {
            Sql("UPDATE TECHNICIAN SET IsAdministrator = @p0, Operations = @p1 WHERE Name = 'admin'", isAdministrator, operations);
            return new Restore();
        }

        private sealed class Restore : IDisposable
        {
            public void Dispose()
            {
                Sql("UPDATE TECHNICIAN SET IsAdministrator = 1, Operations = '' WHERE Name = 'admin'");
            }
        }

        /// <summary>
        /// When a visible form that matches appears (a modal dialog shown later on this thread),
        /// runs the handler on it once. Call on the UI thread before the call that shows it.
        /// A handler that fails closes the form; Run then rethrows the failure.
        /// </summary>
        public static void When(Func<Form, bool> match, Action<Form> handle)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    try { handle(form); }
                    catch (Exception e)
                    {
                        UiThread.HandlerFailure = UiThread.HandlerFailure ?? e;
                        form.Close();
                    }
                }
            };
            timer.Start();
        }

        public static void When<TForm>(Action<TForm> handle) where TForm : Form
        {
            When(f => f is TForm, f => handle((TForm)f));
        }

        /// <summary>
        /// Finds a control by name anywhere in the form.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
