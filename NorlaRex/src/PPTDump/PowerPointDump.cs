/*
 * Drives PowerPoint through COM interop to run a .ppt as a slide show and capture each slide by
 * screenshotting the show window. Dump opens the file and starts the show. It works out two window
 * sizes that keep the slide's aspect ratio: one filling the current show window and one scaled to
 * the requested width and height. For each slide it resizes the window to each size, captures it,
 * stamps watermarks and writes a JPEG of the scaled capture and a PNG of the full-size one. The
 * class is reached through a lazily created single instance.
 */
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
	public class PowerPointDump
	{
		#region Constructors

		private static PowerPointDump instance;
		private PowerPointDump()
		{
		}

		/// <summary>
		/// Creates the single instance on the first read and returns that same object afterwards.
		/// </summary>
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
		/// Returns the slide count. outpath is joined by plain concatenation, so it needs its own
		/// trailing separator. With outpath "out/", prefix 2 and slide 7, the files are
		/// out/2Slide007.jpeg and out/2Slide007.png.
		/// </summary>
		public int Dump (string path, string outpath, 
			int width, int height, 
			int screenwidth, int screenheight, int filenameprefix, bool DEMO)
		{
			// The comparison ignores case, so ".PPT" passes and ".pptx" is rejected.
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
				// With animations off, each capture shows the finished slide, and Next moves a
				// whole slide.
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
			
				double showWidth = presentation.SlideShowWindow.Width;
				double showHeight = presentation.SlideShowWindow.Height;

				double scaledWidth = presentation.SlideShowWindow.Width*scale;
				double scaledHeight = presentation.SlideShowWindow.Height*scale;
			
				// s is the slide's width-to-height ratio.
				double s = presentation.PageSetup.SlideWidth / presentation.PageSetup.SlideHeight;
			
				// Shrinks one side to match the slide ratio. A 1600x900 window with a 4:3 slide (s
				// = 1.333) gives 900 * 1.333 = 1200 < 1600, so the width becomes 1200 and the size
				// 1200x900.
				if ((showHeight * s) > showWidth) {
					showHeight = showWidth / s;
				}
				else if ((showHeight * s) < showWidth) {
					showWidth = showHeight * s;
				}
			
				// The same fit for the scaled size: with scale 0.5, 1600x900 becomes 800x450 and
				// then 600x450.
				if ((scaledHeight * s) > scaledWidth) {
					scaledHeight = scaledWidth / s;
				}
				else if ((scaledHeight * s) < scaledWidth) {
					scaledWidth = scaledHeight * s;
				}
				// Read once and reused for every capture, because only the window's size changes
				// in the loop.
				int hwnd = presentation.SlideShowWindow.HWND;
				// Both watermarks are built once, outside the loop, and applied to each slide's
				// images.
				NorlaRex.Watermark.WaterMarkProperties demoMarkProperties =  new NorlaRex.Watermark.WaterMarkProperties("DEMO \"Tordafen Webpresenter®\" DEMO");
				NorlaRex.Watermark.WaterMark   demoMark = new NorlaRex.Watermark.WaterMark(demoMarkProperties.Text, demoMarkProperties.Font.Name, (int)demoMarkProperties.Font.Size, demoMarkProperties.Font.Style, demoMarkProperties.Color, demoMarkProperties.Alpha);

				NorlaRex.Watermark.WaterMarkProperties previewMarkProperties =  new NorlaRex.Watermark.WaterMarkProperties("Preview \"Tordafen Webpresenter®\" Preview");
				NorlaRex.Watermark.WaterMark   previewMark = new NorlaRex.Watermark.WaterMark(previewMarkProperties.Text, previewMarkProperties.Font.Name, (int)previewMarkProperties.Font.Size, previewMarkProperties.Font.Style, previewMarkProperties.Color, previewMarkProperties.Alpha);

				// Starts at the first slide so that loop index x matches the slide number in the
				// file names.
				presentation.SlideShowWindow.View.First();

				int slideCount = presentation.Slides.Count;				
				for (int x = 1; x <= slideCount; x++) 
				{
					presentation.SlideShowWindow.Width = Convert.ToSingle(showWidth);
					presentation.SlideShowWindow.Height = Convert.ToSingle(showHeight);
					// The pause gives the window time to repaint at the new size before it is
					// captured.
					System.Threading.Thread.Sleep(50);
					Bitmap largeImage = ScreenCapturing.GetWindowCaptureAsBitmap(hwnd);

					presentation.SlideShowWindow.Width = Convert.ToSingle(scaledWidth);
					presentation.SlideShowWindow.Height = Convert.ToSingle(scaledHeight);
					System.Threading.Thread.Sleep(50);
					Bitmap scaledImage = ScreenCapturing.GetWindowCaptureAsBitmap(hwnd);
					Bitmap previewImage = ScreenCapturing.GetWindowCaptureAsBitmap(hwnd);
	

					// In DEMO mode, both saved images carry the demo mark, and the preview mark is
					// applied in either mode.
					if(DEMO){
						scaledImage = demoMark.Apply(scaledImage);
						largeImage = demoMark.Apply(largeImage);
						previewImage = previewMark.Apply(previewImage);
					}else{
						previewImage = previewMark.Apply(previewImage);
					}

					// {3} is the prefix, {1:000} pads the slide number to three digits and {2} is
					// the lowercased format name, "jpeg".
					string filename = string.Format ("{0}{3}Slide{1:000}.{2}", outpath, x, ImageFormat.Jpeg.ToString().ToLower (),filenameprefix);
					// FileMode.Create overwrites an existing file with the same name.
					FileStream stream1 = new FileStream (filename, FileMode.Create);
					scaledImage.Save (stream1, ImageFormat.Jpeg);
					stream1.Close ();

					scaledImage.Dispose ();
					previewImage.Dispose ();

					filename = string.Format ("{0}{3}Slide{1:000}.{2}", outpath, x, ImageFormat.Png.ToString().ToLower (),filenameprefix);
					FileStream stream = new FileStream (filename, FileMode.Create);
					largeImage.Save (stream, ImageFormat.Png);
					stream.Close ();
				
					largeImage.Dispose ();

					// Advances only after both files are written, so the next pass captures the
					// following slide.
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
