/*
 * Checks the Flash movie that Preview builds and Export copies, reading the uncompressed SWF
 * header straight from the file with Header and comparing its frame count with ExpectedFrames,
 * which derives the count from the window's timing data. Both tests drive the main window through
 * Harness: they click controls, pump the message loop until the worker that makes the movie is
 * idle, and read the message boxes the harness answered. One test covers a preview, export and
 * overwrite with one and then two takes; the other replaces a take with text and checks the
 * reported errors.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace NorlaRex.Tests
{
    public class FlashTests
    {
        /// <summary>
        /// Width and height in pixels, frames a second and frame count from an uncompressed SWF header.
        /// </summary>
        internal static int[] Header(string swf)
        {
            byte[] b = File.ReadAllBytes(swf);
            Assert.Equal("FWS", System.Text.Encoding.ASCII.GetString(b, 0, 3));
            // Bytes 4 to 7 hold the whole file length, little-endian, so an equal length also
            // shows that the file is neither compressed nor cut short.
            Assert.Equal(b.Length, BitConverter.ToInt32(b, 4));
            // The frame rectangle starts at byte 8; its top five bits give nbits, the width in
            // bits of each of its four fields Xmin, Xmax, Ymin and Ymax.
            int nbits = b[8] >> 3;
            Func<int, int> field = index =>
            {
                int v = 0;
                // Bit positions count from the top bit of byte 8 and skip the five nbits bits;
                // each field is read most significant bit first, as an unsigned value.
                for (int bit = 5 + index * nbits; bit < 5 + (index + 1) * nbits; bit++)
                    v = (v << 1) | ((b[8 + bit / 8] >> (7 - bit % 8)) & 1);
                return v;
            };
            // Bytes the rectangle takes, rounded up: with nbits 15 that is (5 + 60 + 7) / 8 = 9.
            int rect = (5 + 4 * nbits + 7) / 8;
            // Xmax and Ymax are read as the size, which holds when Xmin and Ymin are zero, and are
            // divided by 20 to turn twips into pixels; after the rectangle comes the frame rate as
            // 8.8 fixed point, whose second byte is the whole part, and then the 16-bit frame
            // count.
            return new[] { field(1) / 20, field(3) / 20, b[8 + rect + 1], BitConverter.ToUInt16(b, 8 + rect + 2) };
        }

        private static int ExpectedFrames(Harness h)
        {
            TimingData timing = h.Get<TimingData>("timingData");
            // Each timing entry adds its Duration times 15 frames a second, rounded to even at
            // halves, so a Duration of 1.5 gives 22 and not 23; 2 more frames are added to the
            // sum.
            return 2 + Enumerable.Range(0, timing.Count).Sum(i => (int)Math.Round(timing.Select(i).Duration * 15, 0));
        }

        [Fact]
        public void PreviewBuildsTheMovieAndExportCopiesIt()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                h.LoadSlides(3);
                string swf = h.WorkPath + "guyhiopwauodf2.swf";
                string copy = Path.Combine(h.Dir, "export.swf");

                RecordTests.Record(h, 1000, 1000, 1000);
                // A take but no movie yet: nothing to export.
                h.Click("tsmiExportFlash");
                Assert.Equal("No flash file found.|Please use the Preview to generate the flash file.", Assert.Single(h.Messages));

                h.Click("buPreview");
                // The worker must be idle as well, so that Header reads the finished file and not
                // one still being written.
                Harness.Pump(() => File.Exists(swf) && !h.Get<System.ComponentModel.BackgroundWorker>("bwGenerateFlashFile").IsBusy);
                // 910 by 520 pixels at 15 frames a second, with the frame count worked out from
                // the timing data.
                Assert.Equal(new[] { 910, 520, 15, ExpectedFrames(h) }, Header(swf));
                Harness.Pump(() => File.Exists(h.Get<string>("_htmlPreviewFileName")));
                // The HTML preview page is written as well and refers to the movie by its file
                // name.
                Assert.Contains("guyhiopwauodf2.swf", File.ReadAllText(h.Get<string>("_htmlPreviewFileName")));

                // The file name answers the save dialog that Export opens.
                h.Answers.Enqueue(copy);
                h.Click("tsmiExportFlash");
                Assert.Equal(File.ReadAllBytes(swf), File.ReadAllBytes(copy));

                // A second take: the movie is built from both, joined first.
                RecordTests.Record(h, 1000);
                // Recording again removes the built movie, so the next Preview has to make it
                // anew.
                Assert.False(File.Exists(swf));
                h.Click("buPreview");
                Harness.Pump(() => File.Exists(swf) && !h.Get<System.ComponentModel.BackgroundWorker>("bwGenerateFlashFile").IsBusy);
                Assert.Equal(ExpectedFrames(h), Header(swf)[3]);
                // The joined takes leave this file in the work folder.
                Assert.True(File.Exists(h.WorkPath + "000guyhiopwauodf.wmv.tot.mpg"));

                // Exporting again replaces the earlier copy once the dialog's question is answered.
                h.Answers.Enqueue(copy);
                // Queued after the name: the name answers the save dialog, and OK answers the
                // question it then asks about the existing file, which the harness only sees once
                // the dialog's button press has been handled.
                h.Answers.Enqueue(System.Windows.Forms.DialogResult.OK);
                h.Click("tsmiExportFlash");
                Assert.Equal(File.ReadAllBytes(swf), File.ReadAllBytes(copy));
            }
        }

        [Fact]
        public void AMovieThatCannotBeMadeIsReportedAndOpensNothing()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                h.LoadSlides(3);
                RecordTests.Record(h, 1000);
                // Overwrites the take with text, so that making a movie from it fails.
                File.WriteAllText(h.WorkPath + "000guyhiopwauodf.wmv", "not a movie");
                System.ComponentModel.BackgroundWorker worker = h.Get<System.ComponentModel.BackgroundWorker>("bwGenerateFlashFile");

                // Save / Publish twice and Preview while the movie is being made.
                h.Get<System.Windows.Forms.Button>("buSavePub").PerformClick();
                h.Get<System.Windows.Forms.Button>("buSavePub").PerformClick();
                h.Get<System.Windows.Forms.Button>("buPreview").PerformClick();
                Harness.Pump(() => !worker.IsBusy && h.Messages.Count > 0);
                Assert.StartsWith("Error|Could not read the video", Assert.Single(h.Messages));
                Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<Publish>());
                // The Preview button is usable again after the failure.
                Assert.True(h.Enabled("buPreview"));

                // With two takes, a take that cannot be converted ends the joining.
                RecordTests.Record(h, 1000);
                h.Messages.Clear();
                h.Click("buPreview");
                Harness.Pump(() => !worker.IsBusy && h.Messages.Count > 0);
                Assert.StartsWith("Error|Could not convert", Assert.Single(h.Messages));
            }
        }
    }
}
