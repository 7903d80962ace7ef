using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DAS_Main;

namespace DAS.Tests
{
    /// <summary>
    /// Starts the main window as Program.Main does, on a data file of the test's own, and drives it.
    /// </summary>
    public static class AppDriver
    {
        public static string BaseDir => AppDomain.CurrentDomain.BaseDirectory;

        public static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "das-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>config.xml beside the program names the data file and the language.</summary>
        public static void WriteConfig(string dbPath, string language = "Chinese", params string[] history)
        {
            string menus = string.Concat(history.Select(h => $"<menu>{h}</menu>"));
            File.WriteAllText(Path.Combine(BaseDir, "config.xml"),
                $"<?xml version=\"1.0\" encoding=\"utf-8\"?><Config><DefaultLanguage>{language}</DefaultLanguage><DatabaseFilePath>{dbPath}</DatabaseFilePath><MenuHisotryList>{menus}</MenuHisotryList></Config>");
        }

        public static frmMain Start(string dbPath, string language = "Chinese")
        {
            WriteConfig(dbPath, language);
            var form = new frmMain();
            form.Show();
            Pump();
            return form;
        }

        public static void Pump(int ms = 150)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            do { Application.DoEvents(); Thread.Sleep(10); } while (DateTime.Now < end);
        }

        /// <summary>Pumps until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object o, string name)
        {
            FieldInfo f = o.GetType().GetField(name, All);
            return f != null ? (T)f.GetValue(o) : (T)o.GetType().GetProperty(name, All).GetValue(o);
        }

        public static void Set(object o, string name, object value) => o.GetType().GetField(name, All).SetValue(o, value);

        public static object Call(object o, string name, params object[] args)
        {
            try { return o.GetType().GetMethod(name, All).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Control<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>All texts of a form's controls, e.g. of a message box.</summary>
        public static string Texts(Form form) => string.Join("|", form.Controls.Find("lblMessage", true).Concat(form.Controls.Cast<Control>()).Select(c => c.Text));
    }

    /// <summary>
    /// Answers the modal dialogs an action opens, in order: each handler gets the next modal form that
    /// shows. The texts of the dialogs answered are kept for the test to read.
    /// </summary>
    public sealed class DialogDriver : IDisposable
    {
        private readonly Queue<Action<Form>> handlers;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        public readonly List<string> Shown = new List<string>();

        public DialogDriver(params Action<Form>[] handlers)
        {
            this.handlers = new Queue<Action<Form>>(handlers);
            foreach (Form f in Application.OpenForms) seen.Add(f);
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                if (dialog == null || handlers.Length == 0) return;
                seen.Add(dialog);
                Shown.Add(dialog.Text + "|" + AppDriver.Texts(dialog));
                if (this.handlers.Count > 0) this.handlers.Dequeue()(dialog);
            };
            timer.Start();
        }

        /// <summary>Closes the dialog with this result (a message box button).</summary>
        public static Action<Form> Answer(DialogResult result) => f => f.DialogResult = result;

        /// <summary>Types the path into a file dialog and accepts it, after this tick, so that an
        /// overwrite prompt it shows can be answered by the next handler.</summary>
        public static Action<Form> ChooseFile(string path) => f =>
        {
            ComboBox name = Descendants(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = path;
            f.BeginInvoke(new Action(() => f.AcceptButton.PerformClick()));
        };

        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));

        public int Pending => handlers.Count;

        public void Dispose() => timer.Dispose();
    }
}
