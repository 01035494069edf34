// Plain stand-in for DirectX.Capture (the webcam and microphone). It offers two cameras and two
// microphones, each one of ffmpeg's test sources; a take is a Windows Media file that the
// system's ffmpeg records in real time from the chosen pair between Start and Stop.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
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
        /// <summary>
        /// Set by a test for a machine with no camera and no microphone.
        /// </summary>
        public static bool Unplugged;

        // A device's moniker names the ffmpeg source that it records.
        public FilterCollection VideoInputDevices = Unplugged ? new FilterCollection() : new FilterCollection(
            new Filter("Test pattern camera", @"@device:lavfi\testsrc=size=320x240:rate=30"),
            new Filter("Colour bars camera", @"@device:lavfi\smptebars=size=320x240:rate=30"));
        public FilterCollection AudioInputDevices = Unplugged ? new FilterCollection() : new FilterCollection(
            new Filter("440 Hz tone microphone", @"@device:lavfi\sine=frequency=440"),
            new Filter("880 Hz tone microphone", @"@device:lavfi\sine=frequency=880"));
    }

    public class AsfFormat
    {
        public int CurrentAsfItem { get; set; }
    }

    public class Capture : IDisposable
    {
        private readonly Filter _video;
        private readonly Filter _audio;
        private Process _ffmpeg;

        public Capture(Filter videoDevice, Filter audioDevice, bool frameCompression)
        {
            if (videoDevice == null && audioDevice == null)
                throw new ArgumentException("No video and no audio device given");
            _video = videoDevice;
            _audio = audioDevice;
            AsfFormat = new AsfFormat();
        }

        public Control PreviewWindow { get; set; }
        public AsfFormat AsfFormat { get; private set; }
        public string Filename { get; set; }
        public bool Capturing { get { return _ffmpeg != null; } }

        public void Cue() { }

        /// <summary>
        /// Starts ffmpeg recording the devices (a null one leaves its stream out) into Filename,
        /// whose Windows separators it is given as '/', and returns once ffmpeg reads them.
        /// </summary>
        public void Start()
        {
            string args = "-y -hide_banner -nostats";
            foreach (Filter device in new[] { _video, _audio })
                if (device != null)
                    args += " -re -f lavfi -i " + device.MonikerString.Substring(device.MonikerString.IndexOf('\\') + 1);
            ProcessStartInfo psi = new ProcessStartInfo("ffmpeg", string.Format(
                "{0} -c:v wmv2 -c:a wmav2 -f asf \"{1}\"", args, Filename.Replace('\\', '/')));
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardError = true;
            // ffmpeg starts its clock just before it tells how to stop it.
            ManualResetEvent reading = new ManualResetEvent(false);
            _ffmpeg = Process.Start(psi);
            _ffmpeg.ErrorDataReceived += (sender, e) =>
            {
                if (e.Data == null || e.Data.StartsWith("Press [q] to stop")) reading.Set();
            };
            _ffmpeg.BeginErrorReadLine();
            reading.WaitOne();
        }

        /// <summary>
        /// Ends the take and waits until ffmpeg has closed the file; without a Start before it,
        /// nothing is written.
        /// </summary>
        public void Stop()
        {
            if (_ffmpeg == null) return;
            _ffmpeg.StandardInput.Write('q');
            _ffmpeg.StandardInput.Close();
            _ffmpeg.WaitForExit();
            _ffmpeg.Dispose();
            _ffmpeg = null;
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
