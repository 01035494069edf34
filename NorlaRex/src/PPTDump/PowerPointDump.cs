using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using MsoTriState = Microsoft.Office.Core.MsoTriState;

namespace PPTDump
{
	#region PowerPointDump Class
	/// <summary>
	/// Single shared instance, created on first read of Instance.
	/// </summary>
	public class PowerPointDump
	{
		#region Constructors

		private static PowerPointDump instance;
		private PowerPointDump()
		{
		}

		public static PowerPointDump Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PowerPointDump();
				}
				return instance;
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Opens the .ppt in a visible PowerPoint, runs the slide show and writes two files per
		/// slide: a JPEG at the scaled size and a PNG at the slide-show window size. Returns the
		/// slide count. outpath is joined to the file name with no separator added, so it must end
		/// with one.
		/// </summary>
		public int Dump (string path, string outpath, 
			int width, int height, 
			int screenwidth, int screenheight, int filenameprefix, bool DEMO)
		{
			// Only a ".ppt" extension is accepted, in any letter case; ".pptx" is rejected.
			if(!string.Equals(Path.GetExtension(path), ".ppt", StringComparison.OrdinalIgnoreCase)) {
				throw new ArgumentException("Input file must be a PowerPoint (.ppt) file", "path");
			}
			// Create an instance of PowerPoint.  This starts PowerPoint
			//

			PowerPoint.Application pptApplication = new PowerPoint.Application ();
			// Open the presentation.  Microsoft.Office.Core.MsoTriState.msoFalse tells PowerPoint that the file is
			// not being opened by as a read only, does not have an associated title and
			// is visible.
			//
			pptApplication.Visible = Microsoft.Office.Core.MsoTriState.msoTrue;
			pptApplication.Activate ();

			PowerPoint.Presentation presentation = pptApplication.Presentations.Open (
				path,  
				Microsoft.Office.Core.MsoTriState.msoFalse,
				Microsoft.Office.Core.MsoTriState.msoTrue,
				Microsoft.Office.Core.MsoTriState.msoTrue);
			// The show and PowerPoint are closed also when the dump fails.
			try
			{

				// The SlideShow settings are setup next.
				//
				presentation.SlideShowSettings.AdvanceMode = PowerPoint.PpSlideShowAdvanceMode.ppSlideShowManualAdvance;
				presentation.SlideShowSettings.ShowWithAnimation = Microsoft.Office.Core.MsoTriState.msoFalse;

				// Run the show.
				//
				pptApplication.ActivePresentation.SlideShowSettings.Run ();
			
				//get fit calculation
				double scale1 = (double)width/screenwidth;
				double scale2 = (double)height/screenheight;
				// Example: width 800 on a 1600 screen gives 0.5, height 600 on a 900 screen gives
				// 0.667, and the smaller value, 0.5, is used so the image fits in both.
				double scale=Math.Min(scale1 , scale2);
			
				double width11 = presentation.SlideShowWindow.Width;
				double height11 = presentation.SlideShowWindow.Height;

				double width22 = presentation.SlideShowWindow.Width*scale;
				double height22 = presentation.SlideShowWindow.Height*scale;
			
				// Slide aspect ratio. For example, 720 by 540 gives 1.333.
				double s = (double)(presentation.PageSetup.SlideWidth / presentation.PageSetup.SlideHeight);
			
				// Shrinks one side so the window matches the slide ratio. For example, a 1600x900
				// window with s 1.333 gives 900*1.333=1200, which is less than 1600, so the width
				// becomes 1200.
				if ((height11 * s) > width11) {
					height11 = width11 / s;
				}
				else if ((height11 * s) < width11) {
					width11 = height11 * s;
				}
			
				if ((height22 * s) > width22) {
					height22 = width22 / s;
				}
				else if ((height22 * s) < width22) {
					width22 = height22 * s;
				}
				// The handle is read once and reused for every capture, even though the window is
				// resized between captures.
				int hwnd = presentation.SlideShowWindow.HWND;
				NorlaRex.Watermark.WaterMarkProperties wmprop =  new NorlaRex.Watermark.WaterMarkProperties("DEMO \"Tordafen Webpresenter®\" DEMO");
				NorlaRex.Watermark.WaterMark   wm = new NorlaRex.Watermark.WaterMark(wmprop.Text, wmprop.Font.Name, (int)wmprop.Font.Size, wmprop.Font.Style, wmprop.Color, wmprop.Alpha);

				NorlaRex.Watermark.WaterMarkProperties wmprop2 =  new NorlaRex.Watermark.WaterMarkProperties("Preview \"Tordafen Webpresenter®\" Preview");
				NorlaRex.Watermark.WaterMark   wm2 = new NorlaRex.Watermark.WaterMark(wmprop2.Text, wmprop2.Font.Name, (int)wmprop2.Font.Size, wmprop2.Font.Style, wmprop2.Color, wmprop2.Alpha);

				// Start at the first slide so that x matches the slide on screen.
				presentation.SlideShowWindow.View.First();

				int slideCount = presentation.Slides.Count;				
				for (int x = 1; x <= slideCount; x++) 
				{
					presentation.SlideShowWindow.Width = Convert.ToSingle(width11);
					presentation.SlideShowWindow.Height = Convert.ToSingle(height11);
					// Pause after each resize so the window repaints at its new size before it is
					// captured.
					System.Threading.Thread.Sleep(50);
					Bitmap bmImage2 = ScreenCapturing.GetWindowCaptureAsBitmap(hwnd);

					presentation.SlideShowWindow.Width = Convert.ToSingle(width22);
					presentation.SlideShowWindow.Height = Convert.ToSingle(height22);
					System.Threading.Thread.Sleep(50);
					Bitmap bmImage = ScreenCapturing.GetWindowCaptureAsBitmap(hwnd);
					Bitmap bmp = ScreenCapturing.GetWindowCaptureAsBitmap(hwnd);
	

					if(DEMO){
						bmImage = wm.Apply(bmImage);
						bmImage2 = wm.Apply(bmImage2);
						bmp = wm2.Apply(bmp);
					}else{
						bmp = wm2.Apply(bmp);
					}

					// Example: outpath "C:\out\", prefix 7 and x 3 give "C:\out\7Slide003.jpeg". The
					// number is padded to three digits.
					string filename = string.Format ("{0}{3}Slide{1:000}.{2}", outpath, x, ImageFormat.Jpeg.ToString().ToLower (),filenameprefix);
					FileStream stream1 = new FileStream (filename, FileMode.Create);
					bmImage.Save (stream1, ImageFormat.Jpeg);
					stream1.Close ();

					bmImage.Dispose ();
					bmp.Dispose ();

					filename = string.Format ("{0}{3}Slide{1:000}.{2}", outpath, x, ImageFormat.Png.ToString().ToLower (),filenameprefix);
					FileStream stream = new FileStream (filename, FileMode.Create);
					bmImage2.Save (stream, ImageFormat.Png);
					stream.Close ();
				
					bmImage2.Dispose ();

					// Advance only after both files are written. The loop runs Slides.Count times,
					// whatever the show does.
					presentation.SlideShowWindow.View.Next();

				}

				return slideCount;
			}
			finally
			{
				presentation.Close();
				pptApplication.Quit();
			}
		}
		
		
		private Bitmap ResizeBitmap(Bitmap b, int nWidth, int nHeight)
		{
            Bitmap result = new Bitmap(nWidth, nHeight);
            using (Graphics g = Graphics.FromImage(result)) {
                g.DrawImage(b, 0, 0, nWidth, nHeight);
            }
            return result;
        }
		
		#endregion
		
	}
	#endregion
}
