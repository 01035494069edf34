// Plain stand-in for PowerPoint, the host program behind Microsoft.Office.Interop.PowerPoint.
// Opening a deck hands it to LibreOffice (soffice --headless --convert-to pdf) and poppler's
// pdftoppm for one image a slide; the slide show is a borderless window over the primary
// screen, run on a thread of its own with its own message loop, drawing the current slide to fit.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSlideShowAdvanceMode { ppSlideShowManualAdvance = 1 }

    public class Application
    {
        public Application() { Presentations = new Presentations(); }

        public MsoTriState Visible { get; set; }
        public Presentations Presentations { get; private set; }
        public Presentation ActivePresentation { get { return Presentations.Active; } }
        public string Version { get { return "12.0"; } }
        public string Build { get { return "0"; } }
        public string ProductCode { get { return "{00000000-0000-0000-0000-000000000000}"; } }

        public void Activate() { }

        public void Quit()
        {
            if (Presentations.Active != null) Presentations.Active.Close();
        }
    }

    public class ApplicationClass : Application { }

    public class Presentations
    {
        internal Presentation Active;

        public Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow)
        {
            Active = new Presentation(fileName.Replace('\\', '/'));
            return Active;
        }
    }

    public class Presentation
    {
        private const int Dpi = 96;
        private readonly List<Bitmap> _slides = new List<Bitmap>();

        internal Presentation(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Presentation not found", path);
            string dir = Path.Combine(Path.GetTempPath(), "pptshow-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Run("soffice", string.Format("-env:UserInstallation=file://{0}/profile --headless --convert-to pdf --outdir \"{0}\" \"{1}\"", dir, path));
                string pdf = Path.Combine(dir, Path.GetFileNameWithoutExtension(path) + ".pdf");
                if (!File.Exists(pdf)) throw new IOException("LibreOffice could not read " + path);
                Run("pdftoppm", string.Format("-png -r {0} \"{1}\" \"{2}\"", Dpi, pdf, Path.Combine(dir, "slide")));
                foreach (string png in Directory.GetFiles(dir, "slide-*.png").OrderBy(f => f.Length).ThenBy(f => f, StringComparer.Ordinal))
                {
                    using (Bitmap b = new Bitmap(png))
                        _slides.Add(new Bitmap(b));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
            Slides = new Slides { Count = _slides.Count };
            PageSetup = new PageSetup { SlideWidth = _slides[0].Width * 72f / Dpi, SlideHeight = _slides[0].Height * 72f / Dpi };
            SlideShowSettings = new SlideShowSettings(this);
        }

        private static void Run(string program, string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        public Slides Slides { get; private set; }
        public PageSetup PageSetup { get; private set; }
        public SlideShowSettings SlideShowSettings { get; private set; }
        public SlideShowWindow SlideShowWindow { get; internal set; }
        internal List<Bitmap> Images { get { return _slides; } }

        public void Close()
        {
            if (SlideShowWindow != null) SlideShowWindow.End();
            SlideShowWindow = null;
        }
    }

    public class Slides
    {
        public int Count { get; internal set; }
    }

    public class PageSetup
    {
        public float SlideWidth { get; internal set; }
        public float SlideHeight { get; internal set; }
    }

    public class SlideShowSettings
    {
        private readonly Presentation _presentation;
        internal SlideShowSettings(Presentation presentation) { _presentation = presentation; }

        public PpSlideShowAdvanceMode AdvanceMode { get; set; }
        public MsoTriState ShowWithAnimation { get; set; }

        public void Run()
        {
            _presentation.SlideShowWindow = new SlideShowWindow(_presentation.Images);
        }
    }

    public class SlideShowWindow
    {
        private readonly ShowForm _form;

        internal SlideShowWindow(List<Bitmap> slides)
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            ShowForm form = null;
            Thread thread = new Thread(() =>
            {
                form = new ShowForm(slides);
                form.Show();
                shown.Set();
                // Its own message loop; under Mono the end of an Application.Run loop raises
                // ApplicationExit, which would end the calling program.
                while (!form.IsDisposed)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.WaitOne();
            _form = form;
            View = new View(this);
        }

        private void OnWindow(Action action)
        {
            _form.Invoke(new MethodInvoker(() =>
            {
                action();
                _form.Refresh();
            }));
        }

        public float Width
        {
            get { return _form.Width; }
            set { OnWindow(() => _form.Size = _form.Wanted = new Size((int)Math.Round(value), _form.Wanted.Height)); }
        }

        public float Height
        {
            get { return _form.Height; }
            set { OnWindow(() => _form.Size = _form.Wanted = new Size(_form.Wanted.Width, (int)Math.Round(value))); }
        }

        public int HWND { get { return (int)_form.WindowHandle; } }

        public View View { get; private set; }

        internal void Go(int index)
        {
            OnWindow(() => _form.Current = Math.Max(0, Math.Min(index, _form.Slides.Count - 1)));
        }

        internal int Current { get { return _form.Current; } }

        internal void End()
        {
            _form.Invoke(new MethodInvoker(_form.Close));
        }
    }

    public class View
    {
        private readonly SlideShowWindow _window;
        internal View(SlideShowWindow window) { _window = window; }

        public void First() { _window.Go(0); }
        public void Next() { _window.Go(_window.Current + 1); }
    }

    internal class ShowForm : Form
    {
        internal readonly List<Bitmap> Slides;
        internal int Current;
        internal IntPtr WindowHandle;
        // The size last set. Under Mono the X server's late notice of an earlier resize can put
        // back the size from before it; the size last set stands until it is set again.
        internal Size Wanted;

        internal ShowForm(List<Bitmap> slides)
        {
            Slides = slides;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            Wanted = Size;
            BackColor = Color.Black;
            TopMost = true;
            ShowInTaskbar = false;
            DoubleBuffered = true;
            WindowHandle = Handle;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_WINDOWPOSCHANGED = 0x0047;
            base.WndProc(ref m);
            if (m.Msg == WM_WINDOWPOSCHANGED && Size != Wanted) Size = Wanted;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Bitmap slide = Slides[Current];
            float scale = Math.Min((float)ClientSize.Width / slide.Width, (float)ClientSize.Height / slide.Height);
            SizeF size = new SizeF(slide.Width * scale, slide.Height * scale);
            e.Graphics.DrawImage(slide, (ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2, size.Width, size.Height);
        }
    }
}
