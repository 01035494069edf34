/*
 * Imports a three-slide deck made by LibreOffice through the main window's import button and
 * checks the slide images written to the workspace: a large PNG at the screen's size, a small JPEG
 * scaled into a 640 by 480 box, and a red DEMO watermark counted by RedPixels. It then calls the
 * dump directly with a box of another shape and checks that the small image fits inside it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportFillsTheWorkspaceViewAndStripWithWatermarkedSlides()
        {
            using (Harness h = new Harness())
            {
                string deck = Harness.Deck(h.Dir);
                h.Start(true);
                // The program ends on ApplicationExit; the import must not raise it.
                bool exited = false;
                // Counts any ApplicationExit raised while the import runs; the handler is removed
                // again once the import is done.
                EventHandler onExit = (s, e) => exited = true;
                Application.ApplicationExit += onExit;

                // A cancelled file dialog leaves the button usable.
                h.Click("buImpPpt");
                Assert.True(h.Enabled("buImpPpt"));

                // The queued path is now typed into the file dialog; the pump waits for the slide
                // list to exist and the record button to be enabled.
                h.Answers.Enqueue(deck);
                h.Click("buImpPpt");
                Harness.Pump(() => h.Get<object>("iDir") != null && h.Enabled("buStart"));
                Application.ApplicationExit -= onExit;
                Assert.False(exited);

                // GDI+ opens files without Mono's mapping of '\\'.
                string work = h.WorkPath.Replace('\\', '/');
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                // Factor that fits the screen into 640 by 480: for a 1920 by 1080 screen it is
                // min(0.333, 0.444) = 0.333, so the JPEG is about a third of the PNG's width.
                double scale = Math.Min(640.0 / screen.Width, 480.0 / screen.Height);
                for (int i = 1; i <= 3; i++)
                {
                    using (Bitmap jpeg = new Bitmap(string.Format("{0}0Slide{1:000}.jpeg", work, i)))
                    using (Bitmap png = new Bitmap(string.Format("{0}0Slide{1:000}.png", work, i)))
                    {
                        // The large image fills the screen at the slide's 16:9 ratio, the small one is scaled.
                        Assert.True(png.Width == screen.Width || png.Height == screen.Height);
                        // The PNG is within one pixel of 16:9 either way, which allows for
                        // rounding.
                        Assert.InRange(png.Width * 9.0 / 16 - png.Height, -1, 1);
                        Assert.InRange(jpeg.Width - png.Width * scale, -1, 1);
                        // More than 100 of the sampled pixels must be strong red.
                        Assert.True(RedPixels(jpeg) > 100, "DEMO watermark missing");
                    }
                }
                Assert.Equal(3, Directory.GetFiles(work, "*.jpeg").Length);
                Assert.NotNull(h.Get<PictureBox>("pbSlide").Image);
                Assert.NotNull(h.Get<PictureBox>("pbn2").Image);

                // A box wider than the screen: the small image still fits in it.
                string wide = Path.Combine(h.Dir, "wide") + "/";
                Directory.CreateDirectory(wide);
                // A 640 by 200 box is flatter than 16:9, so its height is what limits the small
                // image.
                PPTDump.PowerPointDump.Instance.Dump(deck, wide, 640, 200, screen.Width, screen.Height, 0, false);
                using (Bitmap jpeg = new Bitmap(wide + "0Slide001.jpeg"))
                    Assert.True(jpeg.Width <= 640 && jpeg.Height <= 200, jpeg.Size.ToString());
            }
        }

        private static int RedPixels(Bitmap b)
        {
            int n = 0;
            // Samples every second pixel in each direction, a quarter of the image; a pixel counts
            // as red when R is over 200 and both G and B are under 170.
            for (int x = 0; x < b.Width; x += 2)
                for (int y = 0; y < b.Height; y += 2)
                {
                    Color c = b.GetPixel(x, y);
                    if (c.R > 200 && c.G < 170 && c.B < 170) n++;
                }
            return n;
        }
    }
}
