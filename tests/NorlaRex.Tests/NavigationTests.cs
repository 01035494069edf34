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
                h.LoadSlides(5);
                object iDir = h.Get<object>("iDir");
                System.Func<string, int> index = name => (int)iDir.GetType().GetProperty(name).GetValue(iDir);
                System.Action<Keys> key = k => h.Call("key_Down", h.Form, new KeyEventArgs(k));

                h.Click("buNext");
                key(Keys.Right);
                key(Keys.PageDown);
                Assert.Equal(3, index("ImageIndex"));
                // The strip follows while three thumbnails still fit.
                Assert.Equal(2, index("ThumbIndex"));
                key(Keys.Down);
                key(Keys.Down);
                Assert.Equal(4, index("ImageIndex"));
                key(Keys.PageUp);
                key(Keys.Left);
                Assert.Equal(2, index("ImageIndex"));
                Assert.Same(h.Get<PictureBox>("pbSlide").Image, iDir.GetType().GetMethod("Img", new System.Type[0]).Invoke(iDir, null));

                h.Click("buLeft");
                Assert.Equal(1, index("ThumbIndex"));
                h.Click("buRight");
                h.Click("buRight");
                h.Click("buRight");
                Assert.Equal(2, index("ThumbIndex"));
                h.Click("buLeft");
                h.Click("pbn1");
                Assert.Equal(2, index("ImageIndex"));
                h.Click("pbCurr");
                Assert.Equal(2, index("ImageIndex"));
            }
        }
    }
}
