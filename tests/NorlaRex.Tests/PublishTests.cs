/*
 * Publishes a recorded take over FTP to a local pyftpdlib server that python3 starts with a free
 * port and one writable user. The first publish uses a password the server refuses and must leave
 * both the upload folder and the window as they were; the second must upload the movie and a
 * details file and set the form's URL. A last test builds the Publish window directly with demo
 * metadata and expects its Publish button to be disabled.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace NorlaRex.Tests
{
    public class PublishTests
    {
        /// <summary>
        /// Debian's pyftpdlib on 127.0.0.1, with one user writing to folder.
        /// </summary>
        private static Process FtpServer(string folder, out int port)
        {
            // Listening on port 0 makes the OS pick a free loopback port; the listener is stopped
            // again so the server can bind that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // pyftpdlib flags: -i and -p set the address and port, -u and -P the one user and its
            // password, -d the served folder, and -w allows writes.
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -u speaker -P secret -d \"{1}\" -w", port, folder))
                { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is redirected and read asynchronously with an empty handler, which
            // drains the server's log output so the pipe cannot fill up and stall it.
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            int p = port;
            // Pumps until a TCP connection to the port succeeds, with a limit of 10000, so
            // publishing does not start before the server accepts connections.
            Harness.Pump(() => { try { new TcpClient("127.0.0.1", p).Close(); return true; } catch (SocketException) { return false; } }, 10000);
            return server;
        }

        /// <summary>
        /// The form opens Publish on its own, so the window is found among Application.OpenForms
        /// once it appears; Single fails if more than one is open.
        /// </summary>
        private static Publish Window(Harness h)
        {
            Harness.Pump(() => Application.OpenForms.OfType<Publish>().Any());
            return Application.OpenForms.OfType<Publish>().Single();
        }

        [Fact]
        public void PublishUploadsMovieAndDetailsAndSetsTheUrl()
        {
            using (Harness h = new Harness())
            {
                string served = Path.Combine(h.Dir, "served");
                Directory.CreateDirectory(served);
                int port;
                using (Process server = FtpServer(served, out port))
                {
                    try
                    {
                        // These settings are set before Start. The FTP password "wrong" differs
                        // from the server's "secret", so the first upload has to fail.
                        h.Settings.Server = "127.0.0.1";
                        h.Settings.Port = port.ToString();
                        h.Settings.FtpUser = "speaker";
                        h.Settings.Password = "wrong";
                        h.Settings.WebUsername = "web";
                        h.Settings.Speaker = "Ann";
                        h.Start(false);
                        h.LoadSlides(3);
                        RecordTests.Record(h, 1000);
                        h.Click("buSavePub");

                        Publish publish = Window(h);
                        Assert.Equal("Ann", Harness.Part<TextBox>(publish, "txSpeaker").Text);
                        // The one-second take shows as "0:00:01".
                        Assert.Equal("0:00:01", Harness.Part<TextBox>(publish, "txLength").Text);
                        Harness.Part<TextBox>(publish, "txName").Text = "talk";
                        Harness.Part<TextBox>(publish, "txDescription").Text = "First talk";
                        // The viewer password box stays disabled until cbPassword is checked.
                        Assert.False(Harness.Part<TextBox>(publish, "txPassword").Enabled);
                        Harness.Part<CheckBox>(publish, "cbPassword").Checked = true;
                        Harness.Part<TextBox>(publish, "txPassword").Text = "viewers";

                        // A wrong password uploads nothing and keeps the window.
                        Harness.Part<Button>(publish, "buPublish").PerformClick();
                        Harness.Pump(() => h.Messages.Count > 0);
                        Assert.EndsWith("Please check your server settings.", h.Messages.Single());
                        Assert.Empty(Directory.GetFiles(served));
                        Assert.True(publish.Visible);

                        // Changing the shared settings object is enough for the retry, so the
                        // still-open window reads the password when Publish is clicked.
                        h.Settings.Password = "secret";
                        Harness.Part<Button>(publish, "buPublish").PerformClick();
                        Harness.Pump(() => !publish.Visible);
                        Assert.Equal("Publish|Upload OK", h.Messages.Last());
                        // The movie uploaded as talk.swf must match the take's guyhiopwauodf2.swf
                        // byte for byte, under the name typed into txName.
                        Assert.Equal(File.ReadAllBytes(h.WorkPath + "guyhiopwauodf2.swf"), File.ReadAllBytes(Path.Combine(served, "talk.swf")));
                        string[] details = File.ReadAllLines(Path.Combine(served, "talk.txt"));
                        Assert.Contains("name=talk", details);
                        Assert.Contains("speaker=Ann", details);
                        Assert.Contains("description=First talk", details);
                        Assert.Contains("password=viewers", details);
                        // The details file holds key=value lines, and available_from is a time
                        // that ends in " UTC".
                        Assert.Contains(details, l => l.StartsWith("available_from=") && l.EndsWith(" UTC"));

                        Assert.Equal("http://127.0.0.1/web/talk.swf", h.Form.URL);
                        h.Click("buCopyUrl");
                        Assert.Equal(h.Form.URL, Clipboard.GetText());
                    }
                    finally
                    {
                        // Killed in finally so the server process does not outlive a failing
                        // assertion.
                        server.Kill();
                    }
                }
            }
        }

        [Fact]
        public void DemoModeOffersNoUpload()
        {
            using (Harness h = new Harness())
            {
                h.Start(true);
                // The smallest metadata this window is given here: no movie, zero length, the
                // harness folder as workspace directory, and demo set.
                Hashtable meta = new Hashtable { { "movie", "" }, { "movielength", 0 }, { "_wsdir", h.Dir }, { "demo", true } };
                using (Publish publish = new Publish(h.Settings, h.Lang.Labels(), meta, h.Form, h.Log, h.Form.Workspace))
                    Assert.False(Harness.Part<Button>(publish, "buPublish").Enabled);
            }
        }
    }
}
