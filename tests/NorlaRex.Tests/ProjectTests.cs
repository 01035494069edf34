/*
 * Saves a recorded project and opens it again from the menu and from the command line. It also
 * checks that a file which is not a project is refused, that cancelling Save As keeps a new take
 * unsaved, and that a take recorded after opening gets the next file number. Dialog replies come
 * from the harness's Answers queue, and message boxes are logged to Messages as "title|text".
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// Checks that a three-slide project is loaded: the slide count, a thumbnail in pbn2, the
        /// recorded length in the timetext label, and the enabled Preview button.
        /// </summary>
        private static void AssertOpened(Harness h, string recorded)
        {
            Assert.Equal(3, h.Get<ImageDir>("iDir").ImageCount);
            Assert.NotNull(h.Get<PictureBox>("pbn2").Image);
            Assert.Equal(recorded, h.Get<Label>("timetext").Text);
            Assert.True(h.Enabled("buPreview"));
        }

        /// <summary>
        /// Three slides and a take of 1.2 s, saved as talk.ap2 in the harness's folder.
        /// </summary>
        private static string SaveTalk(Harness h)
        {
            h.LoadSlides(3);
            RecordTests.Record(h, 1200);
            string talk = Path.Combine(h.Dir, "talk.ap2");
            // Queued as the file-dialog reply that tsmiSave takes as its target path.
            h.Answers.Enqueue(talk);
            h.Click("tsmiSave");
            return talk;
        }

        [Fact]
        public void SavedProjectOpensFromTheMenuAndTheCommandLine()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                string talk = SaveTalk(h);
                // The label is compared with the movie length formatted as a TimeSpan, so a length
                // of 1.5 would read "00:00:01.5000000".
                string recorded = TimeSpan.FromSeconds(h.Get<TimingData>("timingData").MovieLength).ToString();
                Assert.NotEqual((byte)'P', File.ReadAllBytes(talk)[0]);

                h.Click("tsmiNew");
                // New clears the shown slide, so the next assertions only pass if Open loads it
                // again.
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
                // The refusal shows exactly one message.
                Assert.Single(h.Messages);
                Assert.Same(open, h.Form.Workspace);
                AssertOpened(h, recorded);

                using (Harness second = new Harness())
                {
                    // The saved path is passed to Start as the command-line file, and the form's
                    // title then ends with it.
                    second.Start(true, talk);
                    AssertOpened(second, recorded);
                    Assert.EndsWith(": " + talk, second.Form.Text);
                }
            }
        }

        [Fact]
        public void CancellingSaveAsKeepsANewTakeUnsaved()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                string talk = SaveTalk(h);
                RecordTests.Record(h, 800);
                string title = h.Form.Text;
                h.Messages.Clear();
                // Nothing is queued for the Save As dialog, so it counts as cancelled: no message,
                // the title is unchanged, and current_ap2_file still names the earlier save.
                h.Click("tsmiSaveAs");
                Assert.Empty(h.Messages);
                Assert.Equal(title, h.Form.Text);
                Assert.Equal(talk, h.Get<string>("current_ap2_file"));

                h.Answers.Enqueue(DialogResult.No);
                h.Click("tsmiExit");
                // The new take is unsaved, so Exit asks first; answering No keeps the form from
                // closing.
                Assert.Equal(new[] { "Presentation Not Saved|You have not saved. Really Exit?" }, h.Messages);
            }
        }

        [Fact]
        public void ATakeRecordedInAnOpenedProjectGetsTheNextNumber()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                string talk = SaveTalk(h);
                // The first take's bytes are kept to show that opening the project in a second
                // harness restores that movie unchanged.
                byte[] firstTake = File.ReadAllBytes(h.WorkPath + "000guyhiopwauodf.wmv");

                using (Harness second = new Harness())
                {
                    second.Start(true, talk);
                    RecordTests.Record(second, 800);
                    Assert.Equal(firstTake, File.ReadAllBytes(second.WorkPath + "000guyhiopwauodf.wmv"));
                    // The timing file gets one line per timed slide across takes, and each line
                    // ends with its take's movie, so the first take's one slide is followed by the
                    // new take 001.
                    string[] lines = File.ReadAllLines(second.WorkPath + "guyhiopwauodf1.tnf");
                    Assert.Equal(2, lines.Length);
                    Assert.EndsWith("000guyhiopwauodf.wmv", lines[0]);
                    Assert.EndsWith("001guyhiopwauodf.wmv", lines[1]);
                    Assert.True(File.Exists(second.WorkPath + "001guyhiopwauodf.wmv"));
                }
            }
        }
    }
}
