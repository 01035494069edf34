// Plain stand-in for DirectX.Capture (the webcam and microphone). It offers one camera and one
// microphone; a take is a Windows Media file as long as the time between Start and Stop, made
// by the system's ffmpeg from its test-pattern and tone sources.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace DirectX.Capture
{
    public class Filter
    {
        internal Filter(string name, string moniker)
        {
            Name = name;
            MonikerString = moniker;
        }
        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    public class FilterCollection
    {
        private readonly List<Filter> _filters = new List<Filter>();
        internal FilterCollection(params Filter[] filters) { _filters.AddRange(filters); }
        public int Count { get { return _filters.Count; } }
        public Filter this[int index] { get { return _filters[index]; } }
    }

    public class Filters
    {
        public FilterCollection VideoInputDevices = new FilterCollection(new Filter("Test pattern camera", @"@device:lavfi\testsrc"));
        public FilterCollection AudioInputDevices = new FilterCollection(new Filter("Test tone microphone", @"@device:lavfi\sine"));
    }

    public class AsfFormat
    {
        public int CurrentAsfItem { get; set; }
    }

    public class Capture : IDisposable
    {
        private readonly Stopwatch _clock = new Stopwatch();

        public Capture(Filter videoDevice, Filter audioDevice, bool frameCompression)
        {
            if (videoDevice == null && audioDevice == null)
                throw new ArgumentException("No video and no audio device given");
            AsfFormat = new AsfFormat();
        }

        public Control PreviewWindow { get; set; }
        public AsfFormat AsfFormat { get; private set; }
        public string Filename { get; set; }
        public bool Capturing { get { return _clock.IsRunning; } }

        public void Cue() { }

        public void Start()
        {
            _clock.Restart();
        }

        /// <summary>
        /// Writes the take to Filename, whose Windows separators ffmpeg is given as '/'; without a
        /// Start before it, nothing is written.
        /// </summary>
        public void Stop()
        {
            if (!_clock.IsRunning) return;
            _clock.Stop();
            string seconds = _clock.Elapsed.TotalSeconds.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
            ProcessStartInfo psi = new ProcessStartInfo("ffmpeg", string.Format(
                "-nostdin -y -v error -f lavfi -i testsrc=size=320x240:rate=30 -f lavfi -i sine=frequency=440 " +
                "-t {0} -c:v wmv2 -c:a wmav2 -f asf \"{1}\"", seconds, Filename.Replace('\\', '/')));
            psi.UseShellExecute = false;
            using (Process p = Process.Start(psi))
                p.WaitForExit();
        }

        public void Dispose()
        {
            _clock.Stop();
        }
    }
}
