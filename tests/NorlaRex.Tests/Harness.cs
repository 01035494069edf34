using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace NorlaRex.Tests
{
    /// <summary>
    /// Builds the main window from the same pieces, in the same order, as Program.Main, in a fresh
    /// shared folder, and answers the message boxes and file dialogs it opens: each box's caption and
    /// text are kept in Messages as "caption|text", and Answers gives the next box its DialogResult or the next file dialog
    /// its file name (an empty queue answers OK, and Cancel to a file dialog); the licence dialog
    /// is answered with its prefilled key.
    /// </summary>
    internal sealed class Harness : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public readonly string Dir;
        public readonly Logger Log;
        public LanguageFile Lang;
        public readonly apSettings Settings;
        public Form1 Form;
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<object> Answers = new Queue<object>();
        private readonly System.Windows.Forms.Timer _timer;

        public Harness()
        {
            Dir = Path.Combine(Path.GetTempPath(), "norlarex-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Log = new Logger(new FileInfo(Path.Combine(Dir, "NorlaRex.log")));
            Lang = new LanguageFile(Path.Combine(Dir, "langfile.csv"), Log);
            Settings = new apSettings(Path.Combine(Dir, "settings"));
            _timer = new System.Windows.Forms.Timer { Interval = 50 };
            _timer.Tick += AnswerDialogs;
            _timer.Start();
        }

        /// <summary>
        /// The main window after its Load, with a stored licence and saved settings so that no
        /// first-start dialog opens.
        /// </summary>
        public Form1 Start(bool demo, string project = null)
        {
            Settings.License = Program.DEMOSERIAL;
            Settings.Save();
            Form = new Form1();
            Form.Log = Log;
            Form.SerialValidator = (SerialValidation)typeof(Program).GetField("_serialValidator", Any).GetValue(null);
            Form.LangFile = Lang;
            Form.Workspace = new WorkSpace(Lang.Labels(), Log);
            Form.DEMO = demo;
            Form.Settings = Settings;
            if (project != null) Form.StartProject(project);
            // Under the test host, Application.StartupPath is the host's folder; the program's
            // bin\ffmpeg.exe and lib\ lie beside the tests.
            Set("_app_dir", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "\\");
            Form.Show();
            Pump();
            return Form;
        }

        public string WorkPath { get { return Get<string>("workpath"); } }

        public T Get<T>(string member)
        {
            return (T)Form.GetType().GetField(member, Any).GetValue(Form);
        }

        public void Set(string member, object value)
        {
            Form.GetType().GetField(member, Any).SetValue(Form, value);
        }

        public void Click(string control)
        {
            object c = Get<object>(control);
            if (c is ToolStripItem) ((ToolStripItem)c).PerformClick();
            else if (c is Button) ((Button)c).PerformClick();
            else Call(control + "_Click", c, EventArgs.Empty);
            Pump();
        }

        public static T Part<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        public bool Enabled(string control)
        {
            object c = Get<object>(control);
            return c is ToolStripItem ? ((ToolStripItem)c).Enabled : ((Control)c).Enabled;
        }

        public void Call(string method, params object[] args)
        {
            Form.GetType().GetMethod(method, Any).Invoke(Form, args);
            Pump();
        }

        /// <summary>
        /// Runs the message loop until the condition holds (or, without one, for a moment).
        /// </summary>
        public static void Pump(Func<bool> until = null, int timeoutMs = 60000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            Func<bool> done = until ?? (() => sw.ElapsedMilliseconds >= 200);
            while (!done() && sw.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            if (!done()) throw new TimeoutException();
        }

        public static void PumpFor(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            Pump(() => sw.ElapsedMilliseconds >= ms);
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            // Only the topmost modal form: a file dialog waits while its own question is open.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).Reverse().Take(1).ToList())
            {
                FieldInfo text = f.GetType().GetField("msgbox_text", Any);
                FieldInfo owner = f.GetType().GetField("owner", Any);
                if (text != null)
                {
                    Messages.Add(f.Text + "|" + text.GetValue(f));
                    f.DialogResult = Answers.Count > 0 && Answers.Peek() is DialogResult ? (DialogResult)Answers.Dequeue() : DialogResult.OK;
                }
                else if (f is EnterLicenseKey)
                {
                    ((Button)f.Controls.Find("buOk", true)[0]).PerformClick();
                }
                else if (owner != null && owner.GetValue(f) is FileDialog)
                {
                    // Types the name into the dialog's own box and presses its button, as a user would.
                    object dialog = owner.GetValue(f);
                    Func<string, Control> part = name => (Control)typeof(FileDialog).GetField(name, Any).GetValue(dialog);
                    bool named = Answers.Count > 0 && Answers.Peek() is string;
                    if (named) part("fileNameComboBox").Text = (string)Answers.Dequeue();
                    // Pressed after this tick, so that a later tick answers a question it asks.
                    f.BeginInvoke(new Action(((Button)part(named ? "openSaveButton" : "cancelButton")).PerformClick));
                }
            }
        }

        /// <summary>
        /// Slides as the import leaves them: a JPEG and a PNG of each, in distinct colours.
        /// </summary>
        public static void WriteSlides(string dir, int count)
        {
            dir = dir.Replace('\\', '/');
            for (int i = 1; i <= count; i++)
            {
                using (Bitmap b = new Bitmap(64, 48))
                {
                    using (Graphics g = Graphics.FromImage(b)) g.Clear(Color.FromArgb(40 * i, 100, 200));
                    b.Save(Path.Combine(dir, string.Format("0Slide{0:000}.jpeg", i)), ImageFormat.Jpeg);
                    b.Save(Path.Combine(dir, string.Format("0Slide{0:000}.png", i)), ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// Slides imported into the open window: the images, then the import's completion step.
        /// </summary>
        public void LoadSlides(int count)
        {
            WriteSlides(WorkPath, count);
            Call("bwImportPPT_RunWorkerCompleted", null, null);
        }

        /// <summary>
        /// A three-slide .ppt made by LibreOffice from the text source data/deck.fodp.
        /// </summary>
        public static string Deck(string dir)
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "deck.fodp");
            Process p = Process.Start(new ProcessStartInfo("soffice", string.Format(
                "-env:UserInstallation=file://{0}/profile --headless --convert-to ppt --outdir \"{0}\" \"{1}\"", dir, source))
                { UseShellExecute = false, RedirectStandardOutput = true });
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return Path.Combine(dir, "deck.ppt");
        }

        public void Dispose()
        {
            _timer.Stop();
            if (Form != null && !Form.IsDisposed)
            {
                Form.Hide();
                Form.Dispose();
            }
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
