/*
 * Drives slide navigation on the main form through the harness: the next button, arrow and page
 * keys sent to the form's key handler, the strip's left and right buttons, and clicks on the
 * thumbnail and current-slide boxes. After each group of steps it checks ImageDir's ImageIndex,
 * which is the shown slide, and its ThumbIndex, which is the first thumbnail in the strip.
 */
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void ButtonsKeysAndStripMoveThroughTheSlides()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                // key_Down is called by name with the form as sender, the way a key press on the
                // form would call it.
                System.Action<Keys> key = k => h.Call("key_Down", h.Form, new KeyEventArgs(k));
                // Without slides the keys do nothing.
                key(Keys.Right);
                key(Keys.Left);
                h.LoadSlides(5);
                ImageDir iDir = h.Get<ImageDir>("iDir");

                h.Click("buNext");
                key(Keys.Right);
                key(Keys.PageDown);
                // buNext, Right and PageDown each move one slide forward, so the index goes 0 → 1
                // → 2 → 3.
                Assert.Equal(3, iDir.ImageIndex);
                // The strip follows while three thumbnails still fit.
                Assert.Equal(2, iDir.ThumbIndex);
                key(Keys.Down);
                key(Keys.Down);
                // Five slides end at index 4, so the second Down leaves it there rather than
                // wrapping.
                Assert.Equal(4, iDir.ImageIndex);
                key(Keys.PageUp);
                key(Keys.Left);
                Assert.Equal(2, iDir.ImageIndex);
                // The picture box must show the same Image object that ImageDir hands out for the
                // current slide.
                Assert.Same(h.Get<PictureBox>("pbSlide").Image, iDir.Img());

                h.Click("buLeft");
                Assert.Equal(1, iDir.ThumbIndex);
                h.Click("buRight");
                h.Click("buRight");
                h.Click("buRight");
                // Three clicks on buRight move the strip from 1 only as far as 2, where the last
                // three of the five thumbnails fill it.
                Assert.Equal(2, iDir.ThumbIndex);
                h.Click("buLeft");
                h.Click("pbn1");
                Assert.Equal(2, iDir.ImageIndex);
                h.Click("pbCurr");
                Assert.Equal(2, iDir.ImageIndex);
            }
        }
    }
}
