using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class RecordTests
    {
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
                Assert.Empty(Directory.GetFiles(h.WorkPath, "*.wmv"));

                Record(h, 1000, 1000, 1000);
                string[] lines = File.ReadAllLines(timing);
                Assert.Equal(3, lines.Length);
                Assert.Equal(new[] { "0Slide001.jpeg", "0Slide002.jpeg", "0Slide003.jpeg" }, lines.Select(l => Path.GetFileName(l.Split(';')[0])));
                Assert.All(lines, l => Assert.EndsWith("000guyhiopwauodf.wmv", l));
                double recorded = lines.Sum(l => double.Parse(l.Split(';')[1]));
                Assert.InRange(recorded, 2.9, 4.0);
                Assert.InRange(Seconds(h.WorkPath + "000guyhiopwauodf.wmv") - recorded, -0.3, 0.3);
                Assert.Equal("Resume", h.Get<Button>("buStart").Text);

                Record(h, 1000);
                lines = File.ReadAllLines(timing);
                Assert.Equal(4, lines.Length);
                Assert.EndsWith("001guyhiopwauodf.wmv", lines[3]);
                Assert.True(File.Exists(h.WorkPath + "001guyhiopwauodf.wmv"));
            }
        }

        [Fact]
        public void DeviceMenusListTheDevicesAndSwitchTheCapture()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                ToolStripMenuItem audio = h.Get<ToolStripMenuItem>("tsmiAudio");
                ToolStripMenuItem video = h.Get<ToolStripMenuItem>("tsmiVideo");
                Assert.True(((ToolStripMenuItem)Assert.Single(audio.DropDownItems)).Checked);
                ToolStripMenuItem camera = (ToolStripMenuItem)Assert.Single(video.DropDownItems);
                Assert.True(camera.Checked);

                object before = h.Get<object>("capture");
                camera.PerformClick();
                Assert.NotSame(before, h.Get<object>("capture"));
                Assert.True(camera.Checked);
            }
        }
    }
}
