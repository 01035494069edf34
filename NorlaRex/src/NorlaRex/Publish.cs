using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace NorlaRex
{
    /// <summary>
    /// Takes the presentation's details and uploads the movie and a text file with the details by
    /// FTP to the server in the settings. meta holds "movie", "movielength" (seconds), "_wsdir" and
    /// "demo"; in demo mode there are no server settings, so Publish stays disabled.
    /// </summary>
    public class Publish : Form
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm";
        private apSettings _settings;
        private LabelText _lt;
        private Hashtable _meta;
        private Form1 _main;
        private Logger _log;

        private TextBox txName = new TextBox { Name = "txName", Width = 270 };
        private TextBox txSpeaker = new TextBox { Name = "txSpeaker", Width = 270 };
        private TextBox txDescription = new TextBox { Name = "txDescription", Width = 270 };
        private TextBox txLength = new TextBox { Name = "txLength", ReadOnly = true };
        private CheckBox cbPassword = new CheckBox { Name = "cbPassword", AutoSize = true };
        private TextBox txPassword = new TextBox { Name = "txPassword", Enabled = false };
        private DateTimePicker dtFrom = new DateTimePicker { Name = "dtFrom", Format = DateTimePickerFormat.Custom, CustomFormat = DateFormat, Width = 130 };
        private DateTimePicker dtTo = new DateTimePicker { Name = "dtTo", Format = DateTimePickerFormat.Custom, CustomFormat = DateFormat, Width = 130 };
        private Button buPublish = new Button { Name = "buPublish", Width = 100 };
        private Button buClose = new Button { Name = "buClose", Width = 100 };

        public Publish(apSettings settings, LabelText lt, Hashtable meta, Form1 main, Logger log, WorkSpace worksp)
        {
            _settings = settings;
            _lt = lt;
            _meta = meta;
            _main = main;
            _log = log;

            int length = Convert.ToInt32(meta["movielength"]);
            txLength.Text = string.Format("{0}:{1:00}:{2:00}", length / 3600, length / 60 % 60, length % 60);
            txSpeaker.Text = settings.Speaker;
            dtFrom.Value = DateTime.UtcNow;
            dtTo.Value = DateTime.UtcNow.AddYears(1);
            cbPassword.Text = lt.Word(64);
            cbPassword.CheckedChanged += (s, e) => txPassword.Enabled = cbPassword.Checked;
            buPublish.Text = lt.Word(70);
            buPublish.Enabled = !(bool)meta["demo"];
            buPublish.Click += buPublish_Click;
            buClose.Text = lt.Word(71);
            buClose.Click += (s, e) => Close();

            Place(this, Caption(59), 12, 15); Place(this, txName, 190, 12);
            Place(this, Caption(60), 12, 41); Place(this, txSpeaker, 190, 38);
            Place(this, Caption(61), 12, 67); Place(this, txDescription, 190, 64);
            Place(this, Caption(62), 12, 93); Place(this, txLength, 190, 90);
            GroupBox security = Place(this, new GroupBox { Text = lt.Word(63), Size = new Size(450, 78) }, 12, 120);
            Place(security, cbPassword, 10, 20);
            Place(security, Caption(65), 10, 50); Place(security, txPassword, 260, 47);
            GroupBox viewing = Place(this, new GroupBox { Text = lt.Word(66), Size = new Size(450, 78) }, 12, 206);
            Place(viewing, Caption(67), 10, 23); Place(viewing, dtFrom, 260, 20); Place(viewing, Caption(69), 400, 23);
            Place(viewing, Caption(68), 10, 50); Place(viewing, dtTo, 260, 47); Place(viewing, Caption(69), 400, 50);
            Place(this, buPublish, 12, 296); Place(this, buClose, 120, 296);

            Text = lt.Word(70);
            ClientSize = new Size(475, 332);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
        }

        private Label Caption(int word)
        {
            return new Label { Text = _lt.Word(word), AutoSize = true };
        }

        private static T Place<T>(Control parent, T control, int x, int y) where T : Control
        {
            control.Location = new Point(x, y);
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// The details file is written into the workspace first, then both files are uploaded
        /// under the presentation name. Any failure shows word 79 and keeps the window open.
        /// </summary>
        private void buPublish_Click(object sender, EventArgs e)
        {
            string name = txName.Text.Trim();
            string details = Path.Combine((string)_meta["_wsdir"], name + ".txt");
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("name=" + name);
            sb.AppendLine("speaker=" + txSpeaker.Text.Trim());
            sb.AppendLine("description=" + txDescription.Text.Trim());
            sb.AppendLine("length=" + txLength.Text);
            sb.AppendLine("password=" + (cbPassword.Checked ? txPassword.Text : ""));
            sb.AppendLine("available_from=" + dtFrom.Value.ToString(DateFormat) + " UTC");
            sb.AppendLine("available_until=" + dtTo.Value.ToString(DateFormat) + " UTC");
            try
            {
                File.WriteAllText(details, sb.ToString(), Encoding.UTF8);
                Upload((string)_meta["movie"], name + ".swf");
                Upload(details, name + ".txt");
            }
            catch (Exception ex)
            {
                _log.Log("Publish failed: " + ex.Message, true);
                MessageBox.Show(this, _lt.Word(79), _lt.Word(70), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _log.Log("Published " + name);
            MessageBox.Show(this, _lt.Word(82), _lt.Word(70));
            _main.URL = string.Format("http://{0}/{1}/{2}.swf", _settings.Server, _settings.WebUsername, name);
            _main.SetMenusAndButtons(5);
            Close();
        }

        private void Upload(string file, string remoteName)
        {
            Uri uri = new Uri(string.Format("ftp://{0}:{1}/{2}", _settings.Server, _settings.Port, Uri.EscapeDataString(remoteName)));
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.Credentials = new NetworkCredential(_settings.FtpUser, _settings.Password);
            request.UseBinary = true;
            byte[] data = File.ReadAllBytes(file);
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            using (request.GetResponse()) { }
        }
    }
}
