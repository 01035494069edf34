using System.Drawing;
using System.Windows.Forms;

namespace NorlaRex
{
    /// <summary>
    /// Borderless, maximized view of the current slide with the recording countdown. Every key
    /// is handed on through FSKeyPressed; Escape and closing only hide it, so it can be shown again.
    /// </summary>
    public class FullScreen : Form
    {
        public delegate void FullScreenHandler(object sender, FullScreenEventArgs e);
        public event FullScreenHandler FSKeyPressed;

        private Label lbCountDown;

        public FullScreen()
        {
            lbCountDown = new Label();
            lbCountDown.AutoSize = true;
            lbCountDown.Font = new Font("Microsoft Sans Serif", 72F, FontStyle.Bold);
            lbCountDown.BackColor = Color.Transparent;
            lbCountDown.Location = new Point(40, 40);
            lbCountDown.Visible = false;
            Controls.Add(lbCountDown);

            FormBorderStyle = FormBorderStyle.None;
            // The screen's bounds as well, for a desktop without a window manager to maximize it.
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            WindowState = FormWindowState.Maximized;
            BackColor = Color.Black;
            BackgroundImageLayout = ImageLayout.Zoom;
            KeyPreview = true;
            Text = "Fullscreen";
        }

        public string countDownSet
        {
            set { lbCountDown.Text = value; }
        }

        public bool countDownVisible
        {
            set { lbCountDown.Visible = value; }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (FSKeyPressed != null)
                FSKeyPressed(this, new FullScreenEventArgs(e.KeyValue));
            if (e.KeyCode == Keys.Escape)
                Hide();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
