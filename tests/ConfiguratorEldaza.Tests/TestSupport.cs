/*
 * Test harness shared by all the test classes: one background STA thread runs every UI action from
 * a queue, and a WinForms timer on that thread answers open dialogs while an action pumps
 * messages. Tests register answers by form type with Answer and run their body with Ui, which
 * waits for it, rethrows its failure and disposes every form seen. Reflection helpers reach
 * private fields, properties and methods of the forms. Job adds an in-process AbakController bound
 * to a Form1, and Login drives the password menu. Because the UI thread, the answer list and the
 * Modbus connection are shared, tests must run one at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConfiguratorEldaza.Tests
{
    /// <summary>
    /// Test harness: one UI thread for every form, answers for modal dialogs, message boxes
    /// closed and collected, private members by reflection.
    /// </summary>
    public static class T
    {
        /// <summary>
        /// Passwords the tests assign to MySecurity and type into PassForm.
        /// </summary>
        public const string Oper = "1111", Nalad = "2222";
        /// <summary>
        /// Texts of the message boxes the timer closed; cleared at the start of every Ui action.
        /// </summary>
        public static List<string> Messages = new List<string>();

        /// <summary>
        /// Actions run in order, one at a time, on the UI thread.
        /// </summary>
        static readonly BlockingCollection<System.Action> queue = new BlockingCollection<System.Action>();
        /// <summary>
        /// Pending answers keyed by exact form type; each is used once, oldest first.
        /// </summary>
        static readonly List<KeyValuePair<Type, System.Action<Form>>> answers = new List<KeyValuePair<Type, System.Action<Form>>>();
        /// <summary>
        /// Forms already handled, so later ticks do not answer them again before they close.
        /// </summary>
        static readonly HashSet<Form> answered = new HashSet<Form>();
        /// <summary>
        /// Every form observed during the current action; all are disposed when it ends.
        /// </summary>
        static readonly HashSet<Form> seen = new HashSet<Form>();
        static System.Windows.Forms.Timer timer;

        static T()
        {
            Thread th = new Thread(() =>
            {
                // The timer is created on the UI thread, so its ticks run there, but only while
                // messages are pumped (inside ShowDialog or Pump), not while the loop below waits
                // for the next action.
                timer = new System.Windows.Forms.Timer();
                timer.Interval = 50;
                timer.Tick += (s, e) => AnswerOpenForms();
                timer.Start();
                foreach (System.Action a in queue.GetConsumingEnumerable())
                    a();
            });
            // Marked background so this endless loop does not keep the test process alive; STA is
            // required for Windows Forms.
            th.IsBackground = true;
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
        }

        /// <summary>
        /// Blocks the calling test thread until the action and its cleanup finish on the UI thread,
        /// for up to three minutes, then rethrows any failure there.
        /// </summary>
        public static void Ui(System.Action a)
        {
            Exception err = null;
            ManualResetEvent done = new ManualResetEvent(false);
            queue.Add(() =>
            {
                lock (Messages) Messages.Clear();
                try { a(); }
                catch (TargetInvocationException e) { err = e.InnerException; }
                catch (Exception e) { err = e; }
                finally
                {
                    // Unused answers are dropped so they cannot answer a dialog of the next test.
                    lock (answers) answers.Clear();
                    // Forms left to the finalizer crash Mono at exit when they had an owner.
                    foreach (Form f in seen)
                    {
                        // A failed test must not leave Form1's poll thread holding the process.
                        if (f is Form1)
                            ((Form1)f).ExitPollThread = true;
                        f.Dispose();
                    }
                    seen.Clear();
                    answered.Clear();
                    done.Set();
                }
            });
            // done is set only in finally, so a hung action surfaces as a TimeoutException instead
            // of blocking forever.
            if (!done.WaitOne(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("UI action did not finish");
            if (err != null)
                throw new Exception(err.GetType().Name + ": " + err.Message, err);
        }

        public static void Answer<F>(System.Action<F> handler) where F : Form
        {
            // Matching is by exact runtime type, so an answer for a base form type never fires for
            // a subclass.
            lock (answers) answers.Add(new KeyValuePair<Type, System.Action<Form>>(typeof(F), f => handler((F)f)));
        }

        /// <summary>
        /// Each answer runs after the tick returns, so a dialog it opens is answered by a later tick.
        /// </summary>
        static void AnswerOpenForms()
        {
            Form[] forms;
            lock (answers)
            {
                // OpenForms is copied first because answers may open or close forms while the loop
                // runs.
                forms = new Form[Application.OpenForms.Count];
                for (int i = 0; i < forms.Length; i++)
                    forms[i] = Application.OpenForms[i];
            }
            foreach (Form f in forms)
            {
                seen.Add(f);
                // Hidden forms are skipped, but seen still records them for disposal.
                if (!f.Visible || answered.Contains(f))
                    continue;
                // Message boxes are recognized by their type name and need no registered answer.
                if (f.GetType().Name.Contains("MessageBox"))
                {
                    answered.Add(f);
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // The text comes from the private msgbox_text field when the form has one, and
                    // from the window text otherwise.
                    lock (Messages) Messages.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    // Setting DialogResult closes the modal box with OK.
                    f.BeginInvoke(new System.Action(() => f.DialogResult = DialogResult.OK));
                    continue;
                }
                System.Action<Form> h = null;
                lock (answers)
                {
                    int i = answers.FindIndex(p => p.Key == f.GetType());
                    // The first answer registered for this type is removed so that it fires only
                    // once.
                    if (i >= 0) { h = answers[i].Value; answers.RemoveAt(i); }
                }
                if (h != null)
                {
                    answered.Add(f);
                    f.BeginInvoke(h, f);
                }
            }
        }

        /// <summary>Pumps the UI thread's messages for the given time (for what a form raises later).</summary>
        public static void Pump(int ms)
        {
            // For example, Pump(500) runs DoEvents about every 10 ms, enough for roughly ten 50 ms
            // timer ticks.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static object Get(object o, string name)
        {
            Type t = o.GetType();
            // Fields are tried first, then properties; a name matching neither throws
            // NullReferenceException.
            FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (f != null)
                return f.GetValue(o);
            return t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void Set(object o, string name, object v)
        {
            // Only fields can be set; a missing name throws NullReferenceException.
            o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);
        }

        public static object Call(object o, string method, params object[] args)
        {
            // Looks the method up by name alone, so an overloaded name throws
            // AmbiguousMatchException; errors inside the method come wrapped in
            // TargetInvocationException, which Ui unwraps.
            return o.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        public static Control Ctl(Form f, string name)
        {
            // Searches nested controls and takes the first match; an unknown name throws
            // IndexOutOfRangeException.
            return f.Controls.Find(name, true)[0];
        }

        public static ToolStripItem Menu(Form f, string name)
        {
            // Menu items are fields of the form rather than controls, so they are read by
            // reflection.
            return (ToolStripItem)Get(f, name);
        }

        public static Form1 NewForm1(typecontroller mod)
        {
            Form1 f = new Form1();
            // Registered so that Ui disposes the form even if the test never closes it.
            seen.Add(f);
            // Mod1 uses the form as constructed; for Mod2 the type field is set first, and then
            // ChangeTypeController is invoked.
            if (mod == typecontroller.tcrMod2)
            {
                Set(f, "typecontr", mod);
                Call(f, "ChangeTypeController");
            }
            return f;
        }

        public static void Close(Form1 f)
        {
            // The poll thread is told to stop before disposal so it cannot hold the process.
            f.ExitPollThread = true;
            f.Dispose();
        }

        /// <summary>The controller stand-in, in-process on free ports, with the variant's archive block.</summary>
        public static AbakController.AbakController StartController(string variant)
        {
            // mod2 gets 2100 as the second constructor argument and every other variant gets 1242;
            // the controller picks its own free ports.
            AbakController.AbakController c = new AbakController.AbakController(1, variant == "mod2" ? 2100 : 1242);
            c.Start(0, 0);
            return c;
        }

        public static void Connect(Form1 f, AbakController.AbakController c)
        {
            // Only fills in the form's connection settings; nothing here opens a connection.
            f.Conn.type = typeconnect.tcETH;
            f.Conn.IP.adr = "127.0.0.1";
            f.Conn.IP.port = (ushort)c.TcpPort;
        }

        /// <summary>
        /// Runs a test on a Form1 joined to a fresh stand-in of the variant (timeout 100 ms), and
        /// closes both whatever the outcome.
        /// </summary>
        public static void Job(typecontroller mod, System.Action<Form1, AbakController.AbakController> test)
        {
            // The controller starts outside Ui and is stopped in the outer finally, after the form
            // has been closed.
            AbakController.AbakController c = StartController(mod == typecontroller.tcrMod2 ? "mod2" : "mod1");
            try
            {
                Ui(() =>
                {
                    Form1 f = NewForm1(mod);
                    try
                    {
                        Connect(f, c);
                        // A 100 ms timeout makes requests to a silent address fail quickly.
                        f.Conn.timeout = 100;
                        test(f, c);
                    }
                    finally { Close(f); }
                });
            }
            finally { c.Stop(); }
        }

        public static void Press(Form f, string button)
        {
            ((Button)Ctl(f, button)).PerformClick();
        }

        public static void Login(Form1 f, string password)
        {
            // The answer is queued before the click because the click opens the password dialog,
            // which the timer answers while it is shown.
            Answer<PassForm>(p => { Ctl(p, "textBox1").Text = password; Press(p, "button1"); });
            Menu(f, "парольToolStripMenuItem").PerformClick();
        }
    }
}
