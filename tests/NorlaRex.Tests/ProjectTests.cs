using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class ProjectTests
    {
        private static void AssertOpened(Harness h, string recorded)
        {
            Assert.Equal(3, h.Get<ImageDir>("iDir").ImageCount);
            Assert.NotNull(h.Get<PictureBox>("pbn2").Image);
            Assert.Equal(recorded, h.Get<Label>("timetext").Text);
            Assert.True(h.Enabled("buPreview"));
        }

        [Fact]
        public void SavedProjectOpensFromTheMenuAndTheCommandLine()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                h.LoadSlides(3);
                RecordTests.Record(h, 1200);
                string recorded = TimeSpan.FromSeconds(h.Get<TimingData>("timingData").FilmTajm).ToString();
                string talk = Path.Combine(h.Dir, "talk.ap2");
                h.Answers.Enqueue(talk);
                h.Click("tsmiSave");
                Assert.NotEqual((byte)'P', File.ReadAllBytes(talk)[0]);

                h.Click("tsmiNew");
                Assert.Null(h.Get<PictureBox>("pbSlide").Image);
                h.Answers.Enqueue(talk);
                h.Click("tsmiOpen");
                AssertOpened(h, recorded);

                // A file that is not a project is refused and the open project stays.
                WorkSpace open = h.Form.Workspace;
                string bad = Path.Combine(h.Dir, "bad.ap2");
                File.WriteAllText(bad, "not a project");
                h.Messages.Clear();
                h.Answers.Enqueue(bad);
                h.Click("tsmiOpen");
                Assert.Single(h.Messages);
                Assert.Same(open, h.Form.Workspace);
                AssertOpened(h, recorded);

                using (Harness second = new Harness())
                {
                    second.Start(true, talk);
                    AssertOpened(second, recorded);
                    Assert.EndsWith(": " + talk, second.Form.Text);
                }
            }
        }
    }
}
