/*
 * Records takes by clicking Start, Next and Stop with real waits in between, then checks the
 * timing file, the movie length that ffprobe reports, the Resume label and the number of the next
 * take. Other tests check that Record is not offered when Filters.Unplugged hides the devices, and
 * that the device menus check the saved devices, switch the capture's filters and write the choice
 * back to the settings file.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DirectX.Capture;
using Xunit;

namespace NorlaRex.Tests
{
    public class RecordTests
    {
        /// <summary>
        /// Each entry is one slide's time in ms. For example, Record(h, 1000, 1000, 1000) waits
        /// 1000, clicks Next, waits 1000, clicks Next, then waits 1000 and clicks Stop. Timing
        /// starts only after timer1 is enabled.
        /// </summary>
        internal static void Record(Harness h, params int[] slideMs)
        {
            h.Click("buStart");
            Harness.Pump(() => h.Get<Timer>("timer1").Enabled);
            for (int i = 0; i < slideMs.Length; i++)
            {
                Harness.PumpFor(slideMs[i]);
                h.Click(i < slideMs.Length - 1 ? "buNext" : "buStop");
            }
        }

        internal static double Seconds(string movie)
        {
            // ffprobe prints only the container duration as a bare number, which is parsed with
            // the invariant culture. Backslashes in the path become forward slashes.
            ProcessStartInfo psi = new ProcessStartInfo("ffprobe", "-v error -show_entries format=duration -of csv=p=0 \"" + movie.Replace('\\', '/') + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
                return double.Parse(p.StandardOutput.ReadToEnd().Trim(), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void TakesAreTimedPerSlideAndResumeStartsANewTake()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                h.LoadSlides(3);
                string timing = h.WorkPath + "guyhiopwauodf1.tnf";

                // Stop during the countdown only cancels it.
                h.Click("buStart");
                h.Click("buStop");
                Assert.True(h.Enabled("buStart"));
                // A cancelled countdown writes no movie file.
                Assert.Empty(Directory.GetFiles(h.WorkPath, "*.wmv"));

                Record(h, 1000, 1000, 1000);
                string[] lines = File.ReadAllLines(timing);
                Assert.Equal(3, lines.Length);
                // Each line starts with the slide's path and the seconds before the next ';', and
                // ends with the movie of its take.
                Assert.Equal(new[] { "0Slide001.jpeg", "0Slide002.jpeg", "0Slide003.jpeg" }, lines.Select(l => Path.GetFileName(l.Split(';')[0])));
                Assert.All(lines, l => Assert.EndsWith("000guyhiopwauodf.wmv", l));
                double recorded = lines.Sum(l => double.Parse(l.Split(';')[1]));
                // Three slides of 1000 ms each must add up to between 2.9 and 4.0 seconds.
                Assert.InRange(recorded, 2.9, 4.0);
                // Capture.Start returns once ffmpeg reads the devices; the margin allows for ffmpeg's
                // start-up and for closing the file, which the last slide's time includes.
                Assert.InRange(Seconds(h.WorkPath + "000guyhiopwauodf.wmv") - recorded, -1.0, 0.5);
                Assert.Equal("Resume", h.Get<Button>("buStart").Text);

                // Resuming adds one slide line, which points at the new take 001.
                Record(h, 1000);
                lines = File.ReadAllLines(timing);
                Assert.Equal(4, lines.Length);
                Assert.EndsWith("001guyhiopwauodf.wmv", lines[3]);
                Assert.True(File.Exists(h.WorkPath + "001guyhiopwauodf.wmv"));
            }
        }

        [Fact]
        public void WithoutCameraAndMicrophoneRecordIsNotOffered()
        {
            // Unplugged is static, so it is reset in finally, or later tests would also find no
            // devices.
            Filters.Unplugged = true;
            try
            {
                using (Harness h = new Harness())
                {
                    h.Start(true);
                    // Start shows exactly one message, the missing-device warning.
                    Assert.StartsWith("No Audio and/or Video input device(s) found.|", Assert.Single(h.Messages));
                    h.LoadSlides(2);
                    Assert.False(h.Enabled("buStart"));
                }
            }
            finally
            {
                Filters.Unplugged = false;
            }
        }

        [Fact]
        public void DeviceMenusSelectTheSavedDevicesAndSwitchTheCapture()
        {
            using (Harness h = new Harness())
            {
                // The saved device names are set before Start, and each one must be the first of
                // the two items in its menu to be checked.
                h.Settings.CamName = "Test pattern camera";
                h.Settings.MicName = "440 Hz tone microphone";
                h.Start(true);
                ToolStripMenuItem[] mics = h.Get<ToolStripMenuItem>("tsmiAudio").DropDownItems.Cast<ToolStripMenuItem>().ToArray();
                ToolStripMenuItem[] cameras = h.Get<ToolStripMenuItem>("tsmiVideo").DropDownItems.Cast<ToolStripMenuItem>().ToArray();
                Assert.Equal(new[] { true, false }, mics.Select(m => m.Checked));
                Assert.Equal(new[] { true, false }, cameras.Select(c => c.Checked));

                cameras[1].PerformClick();
                Assert.Equal(new[] { false, true }, cameras.Select(c => c.Checked));
                object capture = h.Get<object>("capture");
                // Reads the capture's private _video and _audio filters by reflection to get the
                // devices it actually uses.
                Func<string, string> device = field => ((Filter)capture.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(capture)).Name;
                Assert.Equal("Colour bars camera", device("_video"));
                Assert.Equal("440 Hz tone microphone", device("_audio"));

                // DoBeforeExit writes the chosen camera to the settings file, and a fresh
                // apSettings reads it back from there.
                h.Form.DoBeforeExit();
                Assert.Equal("Colour bars camera", new apSettings(Path.Combine(h.Dir, "settings")).CamName);
            }
        }
    }
}
