/*
 * Drives the main window's menus and the settings and About windows through Harness, one scenario
 * per test: saving settings, registering in demo mode, switching the log on and off, the
 * full-screen view, choosing a language, deleting slides and takes, and leaving with unsaved work.
 * Each test starts from a fresh Harness folder, so the settings, log and language files it checks
 * are the ones the test itself made. Message boxes are answered from Answers in the order queued,
 * and their captions and texts are compared in Messages.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class MenuTests
    {
        [Fact]
        public void SettingsSaveOnlyMatchingPasswordsAndANumericPort()
        {
            // The settings window is used here without the main window, and the harness timer
            // still answers its message boxes.
            using (Harness h = new Harness())
            using (UserSettings us = new UserSettings(h.Lang.Labels(), h.Settings, false))
            {
                us.Show();
                Harness.Part<TextBox>(us, "txServer").Text = "ftp.example.org";
                Harness.Part<TextBox>(us, "txPassword1").Text = "one";
                Harness.Part<TextBox>(us, "txPassword2").Text = "two";
                // The first save has passwords that differ and the second a port that is not a
                // number; each is refused with its own message, and only the second box has a
                // caption.
                Harness.Part<Button>(us, "buSave").PerformClick();
                Harness.Pump();
                Harness.Part<TextBox>(us, "txPassword2").Text = "one";
                Harness.Part<TextBox>(us, "txPort").Text = "twenty-one";
                Harness.Part<Button>(us, "buSave").PerformClick();
                Harness.Pump();
                Assert.Equal(new[] { "|Passwords do not match. Please retype them.", "Settings Error|Port must be numerical" }, h.Messages);
                // Neither refused save has stored anything.
                Assert.False(h.Settings.isSaved);

                Harness.Part<TextBox>(us, "txPort").Text = "21";
                // The checks that follow read the file back through a new apSettings with no pump
                // in between, so the save has to be written within PerformClick.
                Harness.Part<Button>(us, "buSave").PerformClick();
                apSettings stored = new apSettings(Path.Combine(h.Dir, "settings"));
                Assert.Equal("ftp.example.org", stored.Server);
                Assert.Equal("21", stored.Port);
                Assert.Equal("one", stored.Password);
                // The password is read back intact, yet its plain text does not appear in the
                // file.
                Assert.DoesNotContain("one", File.ReadAllText(Path.Combine(h.Dir, "settings")));
            }
        }

        [Fact]
        public void RegisterKeepsDemoModeWithTheDemoKeyAndAboutShowsTheAssembly()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                // Settings are disabled in demo mode.
                Assert.False(h.Enabled("tsmiSettings"));
                // The harness accepts the licence dialog with its prefilled key, which is the demo
                // serial stored by Start, so the window stays in demo mode.
                h.Click("tsmiRegister");
                Assert.True(h.Form.DEMO);
                Assert.Contains("[DEMO]", h.Form.Text);

                using (About about = new About(h.Lang.Labels()))
                {
                    Assert.Equal("About", about.Text);
                    Assert.Equal("NorlaRex", about.Controls.Find("value0", true)[0].Text);
                    Assert.Equal(new Assembly_info().Version, about.Controls.Find("value4", true)[0].Text);
                }
            }
        }

        [Fact]
        public void LoggingSwitchWritesTheHeaderAndIsStored()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                string log = Path.Combine(h.Dir, "NorlaRex.log");
                // No log file exists until logging is switched on.
                Assert.False(File.Exists(log));
                h.Click("tsmiLog");
                Assert.True(h.Settings.Logging);
                Assert.Contains("Version:" + h.Log.Version, File.ReadAllText(log));
                h.Click("tsmiLog");
                Assert.False(h.Settings.Logging);
                long size = new FileInfo(log).Length;
                h.Click("tsmiAbout");
                // With logging off, opening About adds nothing to the log.
                Assert.Equal(size, new FileInfo(log).Length);
            }
        }

        [Fact]
        public void FullscreenHandsKeysToTheMainWindowAndHidesOnEscape()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                h.LoadSlides(3);
                h.Click("tsmiFullscreen");
                FullScreen full = h.Get<FullScreen>("_FullscreenForm");
                Assert.True(full.Visible);
                // OnKeyDown is protected, so it is called by reflection to feed keys to the
                // full-screen form as if they were pressed.
                MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                keyDown.Invoke(full, new object[] { new KeyEventArgs(Keys.Right) });
                // Right in full screen moves the main window from the first slide to the second.
                Assert.Equal(1, h.Get<ImageDir>("iDir").ImageIndex);
                keyDown.Invoke(full, new object[] { new KeyEventArgs(Keys.Escape) });
                Assert.False(full.Visible);
                h.Click("tsmiFullscreen");
                // Closing the shown window must leave the same form undisposed, so the menu can
                // show it again.
                full.Close();
                Assert.False(full.IsDisposed);
            }
        }

        [Fact]
        public void SecondLanguageRelabelsTheWindowAndIsRememberedOnExit()
        {
            using (Harness h = new Harness())
            {
                string file = Path.Combine(h.Dir, "langfile.csv");
                string english = File.ReadAllLines(file)[0];
                // Builds a second language line from the first: its first two fields are replaced
                // by an empty one and a menulabel giving the menu text, and in the rest ';Record;'
                // becomes ';Rec;', so the record button shows the new label.
                File.AppendAllText(file, "\n<>;<menulabel=Test Lang>;" + english.Split(new[] { ';' }, 3)[2].Replace(";Record;", ";Rec;"));
                h.Lang = new LanguageFile(file, h.Log);
                h.Start(true);

                ToolStripMenuItem languages = h.Get<ToolStripMenuItem>("tsmiLanguage");
                Assert.Equal(new[] { "English", "Test Lang" }, languages.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                languages.DropDownItems[1].PerformClick();
                Assert.Equal("Rec", h.Get<Button>("buStart").Text);

                // The chosen index is written on exit and read back by a new LanguageFile.
                h.Form.DoBeforeExit();
                Assert.Equal(1, new LanguageFile(file, h.Log).SelectedIndex);
            }
        }

        [Fact]
        public void EditDeletesUnusedSlidesAndTheTakes()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                h.LoadSlides(3);
                RecordTests.Record(h, 800);
                ImageDir iDir = h.Get<ImageDir>("iDir");

                h.Click("tsmiDeleteCurrentSlide");
                // The first slide is used by the take, so deleting it is refused; after Next, the
                // second slide is not in use and is deleted along with its JPEG.
                Assert.Equal("|Slide is used in presentation, cannot delete.", Assert.Single(h.Messages));
                Assert.Equal(3, iDir.ImageCount);
                h.Click("buNext");
                h.Click("tsmiDeleteCurrentSlide");
                Assert.Equal(2, iDir.ImageCount);
                Assert.False(File.Exists(h.WorkPath + "0Slide002.jpeg"));

                h.Click("tsmiDeleteVideo");
                // Deleting the takes removes both the .wmv and the .tnf files, resets the time to
                // zero and disables Preview.
                Assert.Empty(Directory.GetFiles(h.WorkPath, "*.wmv").Concat(Directory.GetFiles(h.WorkPath, "*.tnf")));
                Assert.Equal("00:00:00", h.Get<Label>("timetext").Text);
                Assert.False(h.Enabled("buPreview"));
            }
        }

        [Fact]
        public void ExitOffersToSaveUnsavedSlidesAndRemovesTheWorkspace()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                h.LoadSlides(2);
                string work = h.Form.Workspace.directory;
                string saved = Path.Combine(h.Dir, "exit.ap2");

                // No keeps the window open.
                h.Answers.Enqueue(DialogResult.No);
                h.Click("tsmiExit");
                Assert.True(h.Form.Visible);

                h.Answers.Enqueue(DialogResult.Yes);
                h.Answers.Enqueue(saved);
                // The exit handler is called directly: Yes answers its question about saving, and
                // the file name answers the save dialog that follows; afterwards the workspace
                // folder must be gone.
                new ApplicationEventHandlerClass(work, h.Form).OnApplicationExit(null, EventArgs.Empty);
                Assert.Equal(new[] { "Presentation Not Saved|You have not saved. Really Exit?", "Presentation Not Saved|You have not saved your work. Do you want to save now?" }, h.Messages);
                Assert.True(File.Exists(saved));
                Assert.False(Directory.Exists(work));
            }
        }
    }
}
