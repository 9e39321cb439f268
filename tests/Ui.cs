using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BMS_Upgrade.Tests
{
    /// <summary>
    /// Runs Program.Main on a UI thread of its own and works the forms through Invoke, as a user
    /// would through the screen. Forms stay open, never closed: closing one ends the process.
    /// </summary>
    static class Ui
    {
        static FrmMain started;
        static readonly object startLock = new object();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The form that Program.Main opened, on the UI thread it started.</summary>
        public static FrmMain Started
        {
            get
            {
                lock (startLock)
                {
                    if (started == null)
                    {
                        MethodInfo main = typeof(FrmMain).Assembly.GetType("BMS_Upgrade.Program").GetMethod("Main", Any);
                        Thread thread = new Thread(() => main.Invoke(null, null)) { IsBackground = true };
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        // InvokeRequired turns true once the handle's thread is recorded; before
                        // that, Invoke would run a call on the calling thread.
                        Assert.True(Until(() => Application.OpenForms.Count > 0 && Application.OpenForms[0].InvokeRequired, 30));
                        started = (FrmMain)Application.OpenForms[0];
                    }
                    return started;
                }
            }
        }

        public static T Do<T>(Func<T> func) => (T)Started.Invoke(func);

        public static void Do(Action action) => Started.Invoke(action);

        /// <summary>Starts a user action whose handler may wait on a modal box.</summary>
        public static void Later(Action action) => Started.BeginInvoke(action);

        public static FrmMain NewForm(string culture = "en-US")
        {
            return Do(() =>
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                FrmMain form = new FrmMain();
                form.Show();
                return form;
            });
        }

        public static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        public static void Set(object owner, string name, object value) => owner.GetType().GetField(name, Any).SetValue(owner, value);

        public static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, Any).Invoke(owner, args);

        /// <summary>Runs a click handler of the form later, as a click on its button does.</summary>
        public static void Click(FrmMain form, string handler) => Later(() => Call(form, handler, form, EventArgs.Empty));

        /// <summary>Drops a file on the BIN path box.</summary>
        public static void Drop(FrmMain form, string path)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { path });
            Later(() => Call(form, "TxtPath_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link)));
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static bool Until(Func<bool> condition, double seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition()) return true;
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>The open windows; empty while another thread (a worker's message box) changes the list.</summary>
        static Form[] Forms()
        {
            try
            {
                return Do(() => Application.OpenForms.Cast<Form>().ToArray());
            }
            catch (Exception e) when (e is InvalidOperationException || e.InnerException is InvalidOperationException)
            {
                return new Form[0];
            }
        }

        static Form OpenForm(Func<Form, bool> match, double seconds)
        {
            Form found = null;
            Until(() => (found = Forms().FirstOrDefault(match)) != null, seconds);
            Assert.True(found != null, "no such window opened");
            return found;
        }

        /// <summary>Waits for a message box, presses the button of the answer and returns its text.</summary>
        public static string Box(DialogResult answer = DialogResult.OK, double seconds = 30)
        {
            Form box = OpenForm(f => f.GetType().Name == "MessageBoxForm", seconds);
            string text = (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
            box.Invoke(new Action(() => box.Controls.OfType<Button>().First(b => b.Text == answer.ToString()).PerformClick()));
            Until(() => { Form[] open = Forms(); return open.Length > 0 && !open.Contains(box); }, 5);
            return text;
        }

        /// <summary>Answers an open or save dialog: types the path into its file name box and presses its button.</summary>
        public static void AnswerFile(string path)
        {
            Form dialog = OpenForm(f => f.Visible && f.Controls.OfType<Button>().Any(b => b.Text == "Save" || b.Text == "Open"), 30);
            dialog.Invoke(new Action(() =>
            {
                dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            }));
        }
    }
}
