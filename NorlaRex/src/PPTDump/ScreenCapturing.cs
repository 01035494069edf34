using System;
using System.Drawing;
using System.Windows.Forms;

namespace PPTDump
{
	/// <summary>
	/// Copies a window as it shows on the screen.
	/// </summary>
	public static class ScreenCapturing
	{
		/// <summary>
		/// The window may belong to another thread, so its screen rectangle is read on that thread.
		/// </summary>
		public static Bitmap GetWindowCaptureAsBitmap(int hwnd)
		{
			Control window = Control.FromHandle(new IntPtr(hwnd));
			Rectangle r = (Rectangle)window.Invoke(new Func<Rectangle>(() => window.RectangleToScreen(window.ClientRectangle)));
			Bitmap bitmap = new Bitmap(r.Width, r.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.CopyFromScreen(r.Location, Point.Empty, r.Size);
			}
			return bitmap;
		}
	}
}
