using System;
using System.Collections;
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
        private WorkSpace _worksp;

        private TextBox txName = new TextBox { Name = "txName", Width = 250 };
        private TextBox txSpeaker = new TextBox { Name = "txSpeaker", Width = 250 };
        private TextBox txDescription = new TextBox { Name = "txDescription", Width = 250 };
        private TextBox txLength = new TextBox { Name = "txLength", ReadOnly = true };
        private CheckBox cbPassword = new CheckBox { Name = "cbPassword", AutoSize = true };
        private TextBox txPassword = new TextBox { Name = "txPassword", Enabled = false };
        private DateTimePicker dtFrom = new DateTimePicker { Name = "dtFrom", Format = DateTimePickerFormat.Custom, CustomFormat = DateFormat };
        private DateTimePicker dtTo = new DateTimePicker { Name = "dtTo", Format = DateTimePickerFormat.Custom, CustomFormat = DateFormat };
        private Button buPublish = new Button { Name = "buPublish", AutoSize = true };
        private Button buClose = new Button { Name = "buClose", AutoSize = true };

        public Publish(apSettings settings, LabelText lt, Hashtable meta, Form1 main, Logger log, WorkSpace worksp)
        {
            _settings = settings;
            _lt = lt;
            _meta = meta;
            _main = main;
            _log = log;
            _worksp = worksp;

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

            TableLayoutPanel security = Table(Row(cbPassword), Row(Caption(65), txPassword));
            TableLayoutPanel viewing = Table(Row(Caption(67), dtFrom, Caption(69)), Row(Caption(68), dtTo, Caption(69)));
            Controls.Add(Table(
                Row(Caption(59), txName),
                Row(Caption(60), txSpeaker),
                Row(Caption(61), txDescription),
                Row(Caption(62), txLength),
                Row(Group(63, security)),
                Row(Group(66, viewing)),
                Row(buPublish, buClose)));

            Text = lt.Word(70);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
        }

        private Label Caption(int word)
        {
            return new Label { Text = _lt.Word(word), AutoSize = true, Anchor = AnchorStyles.Left };
        }

        private static Control[] Row(params Control[] cells)
        {
            return cells;
        }

        private static TableLayoutPanel Table(params Control[][] rows)
        {
            TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, Dock = DockStyle.Fill, ColumnCount = 3 };
            for (int r = 0; r < rows.Length; r++)
            {
                for (int c = 0; c < rows[r].Length; c++)
                    table.Controls.Add(rows[r][c], c, r);
                // A row of one cell, such as a group, spans the table.
                if (rows[r].Length == 1) table.SetColumnSpan(rows[r][0], 3);
            }
            return table;
        }

        private GroupBox Group(int word, Control content)
        {
            GroupBox group = new GroupBox { Text = _lt.Word(word), AutoSize = true, Dock = DockStyle.Fill };
            group.Controls.Add(content);
            return group;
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
            _main.mbu(5);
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
