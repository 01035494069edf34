/*
 * Builds a Flash SWF that plays a recorded video beside a timed slide show, with a preloader, a
 * navigation bar and playback buttons. The constructor copies each slide's duration, bitmap and
 * movie path out of TimingData into three parallel arrays. Go then joins the videos into one FLV
 * through FlvGen and opens a movie through the SWFScout wrapper. It adds the loader script, the
 * video, the controls and then each slide image for as many frames as its duration, and saves the
 * result to destination_swf. Go reads lib files under appdir, so appdir must end with a path
 * separator.
 */
using System;

using SWFScout;
using SWFWrapper;
using System.Drawing;
using System.IO;
using NorlaRex;


using System.Collections;

using SWFScoutImgAddon;

namespace FlashGen
{
    class SwfGen
    {
        /// <summary>
        /// The slide bitmaps, fetched from iDir in slide order; imagelist, durationarray and
        /// videoname are parallel arrays of length slidecount.
        /// </summary>
        private Bitmap[] imagelist;
        private int slidecount;
        private double[] durationarray;
        private string destination_swf;
        private string camsource;
        private string flvname;
        private string appdir;
        private string[] videoname;
        /// <summary>
        /// Base depth for every placed object; each element uses a fixed offset from it, and a
        /// higher depth draws above a lower one.
        /// </summary>
        private int MaxDepth = 65000;
        private ImageDir iDir;
        private int vidWidth;
        private int vidHeight;
        private bool DEMO;
        Size vidsize;
        private Logger _log;

        #region placement

        /// <summary>
        /// Layout in pixels. The stage is 3 * vertBorderW plus the video and slide widths wide, and
        /// two horizBorderW bands plus slideHeight high.
        /// </summary>
        private static int buttonDimension = 20; //Size of buttons
        private static int vertBorderW = 10;     //space between vid and slide
        private static int horizBorderW = 20;    //top boorder
        private static int slideWidth = 640;     //should be taken from image
        private static int slideHeight = 480;    //should be taken from image
        private static int buttsep = 5;          //space between buttons

        //cordinates for buttons, y stays constant
        private static int bu1_x1 = vertBorderW;                         private static int bu1_x2 = bu1_x1 + buttonDimension;
        /// <summary>
        /// With a 20 pixel button and a 5 pixel gap, the buttons span x 10-30, 35-55, 60-80, 85-105
        /// and 110-130.
        /// </summary>
        private static int bu2_x1 = bu1_x2 + buttsep;                    private static int bu2_x2 = bu2_x1 + buttonDimension; 
        private static int bu3_x1 = bu2_x2 + buttsep;                    private static int bu3_x2 = bu3_x1 + buttonDimension; 
        private static int bu4_x1 = bu3_x2 + buttsep;                    private static int bu4_x2 = bu4_x1 + buttonDimension; 
        private static int bu5_x1 = bu4_x2 + buttsep;                    private static int bu5_x2 = bu5_x1 + buttonDimension; 
        /// <summary>
        /// Every button shares the row y 220-240, and the duration text uses the same row.
        /// </summary>
        private static int bu_y1 = 220;                                  private static int bu_y2 = bu_y1 + buttonDimension;
        #endregion

        /// <summary>
        /// Used both to open the movie and as the frame rate for turning slide seconds into frame
        /// counts.
        /// </summary>
        private const float _framerate = 15; // hard
        private const int seeklength = 0x1e;

        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap allocates for each slide.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Stores the output path and sizes, and reads every slide from slides by index. For each
        /// slide it keeps the duration, the bitmap chosen from iDir by its ImageIndex, and its
        /// movie path. flvname is camsource with ".flv" appended.
        /// </summary>
        public SwfGen(string destinationswf, string camsource, ImageDir iDir,  TimingData slides, string apppath, 
            Size vidsize, bool demo, Logger log)
		{
            _log = log;

            this.destination_swf = destinationswf;
            this.flvname = camsource + ".flv";
            this.camsource = camsource;
            slidecount = slides.Count;
            imagelist = new Bitmap[slidecount];
            durationarray = new double[slidecount];
            videoname = new string[slidecount];
            this.appdir = apppath;
            this.vidWidth = vidsize.Width;
            this.vidHeight = vidsize.Height;
            this.vidsize = vidsize;
            this.iDir = iDir;
            this.DEMO = demo;

            for (int i = 0; i < slidecount; i++)
            {
                Slide sd = slides.Select(i);

                durationarray[i] = sd.Duration;

                // The bitmap is kept as returned by iDir; it is only turned into a GDI handle
                // later, in Go.
                imagelist[i] = iDir.Img(sd.ImageIndex);

                videoname[i] = sd.MoviePath;
            }
            _log.Log("SwfGen().");
		}

        /// <summary>
        /// Produces the SWF file in one pass. The order of the SWFScout calls matters, because
        /// definitions, placements and ShowFrame calls are written to the movie in the order they
        /// are made. Throws if the video cannot be read or if no file exists at destination_swf
        /// after saving.
        /// </summary>
        public void Go()
        {
            _log.Log("SwfGen.Go()");
            ArrayList vids = new ArrayList(); //keep unique video files

            string prevname = null;             //assuming subsequent containig same video
            string firstVideo = videoname[0];   //end up with complete video files vids

            // Only neighbouring equal names collapse. For example, slides with videos a, a, b, a
            // give vids a, b, a, so a video that comes back after another is listed again.
            foreach (string vname in videoname)
            {
                if (vname != prevname)
                {
                    //new file:
                    prevname = vname;
                    vids.Add(vname);
                }
            }

            _log.Log("SwfGen.Go() before FlvGen()");

            //Combine all flv files into one flv file
            FlvGen flvg = new FlvGen((string)vids[0] + ".flv", vids, appdir, vidsize);
            // The merged FLV is named after the first distinct video. That is the same name as
            // firstVideo + ".flv", which AddVideoFromFileName loads below.
            flvg.CreateFlv();
            
            //create the decorated swf
            Wrapper wrapper = new Wrapper();
            FlashMovie fm = wrapper.GetFlashMovie;

            //swf declarations
            ImageLoader iml = new ImageLoaderClass();
            // For a 320 pixel wide video the stage is 320 + 640 + 30 = 990 by 20 + 480 + 20 = 520
            // pixels.
            fm.BeginMovie(0, 0,
                vidWidth + slideWidth + 3 * vertBorderW,
                horizBorderW + slideHeight + horizBorderW,
                SWFScout.SWFSystemCoord.SWFSystemCoord_PIXELS, _framerate, 8);
            fm.Compressed = true;
            fm.SetBackgroundColor(255, 255, 255); //Rect bac white
            
            #region Loader

            // Preloader script. It sets loaded = 100 * getBytesLoaded / getBytesTotal and stores
            // the raw byte count in loadedb. It scales pBar to loaded percent and sets prText. For
            // example, 5,000,000 of 20,000,000 bytes gives 25 and "Loading <25% completed>...".
            fm.AddScript();
            
            fm.SCRIPT_ConstantPool("loaded, _root, loadedb, getBytesLoaded, getBytesTotal, pBar,_xscale, prText, gotoAndPlay");
            
            fm.SCRIPT_Push("loaded");
            // 100 stays on the stack for the MULTIPLY further down. The 0 is the argument count
            // for the getBytesLoaded call on _root.
            fm.SCRIPT_Push(100); fm.SCRIPT_Push(0); fm.SCRIPT_Push("_root");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GETVARIABLE);
                                                                            
            fm.SCRIPT_Push("getBytesLoaded" );
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_CALLMETHOD);
            // The byte count is duplicated: one copy goes into loadedb, the other stays for the
            // division.
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_PUSHDUPLICATE);

            fm.SCRIPT_Push("loadedb");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_STACKSWAP);
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_SETVARIABLE);

            fm.SCRIPT_Push(0); fm.SCRIPT_Push("_root");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GETVARIABLE);
            fm.SCRIPT_Push("getBytesTotal");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_CALLMETHOD);
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_DIVIDE);

            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_MULTIPLY);
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_TONUMBER);
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_SETVARIABLE);

            fm.SCRIPT_Push("pBar");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GETVARIABLE);
            fm.SCRIPT_Push("_xscale");
            fm.SCRIPT_Push("loaded");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GETVARIABLE);
            // SETPROPERTY takes target, property name and value from the stack, so this sets
            // pBar._xscale to the computed percentage.
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_SETPROPERTY);


            fm.SCRIPT_Push("prText");
            fm.SCRIPT_Push("Loading <");
            fm.SCRIPT_Push("loaded");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GETVARIABLE);
            // ADD2 joins the strings, giving "Loading <" + loaded + "% completed>...".
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_ADD2);
            fm.SCRIPT_Push("% completed>...");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_ADD2);
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_SETVARIABLE);

            fm.SCRIPT_GetVariable("loadedb");
            fm.SCRIPT_Push(20000000);
            // Compares the loaded byte count with 20,000,000; the raw bytecode on the next line is
            // written immediately after this comparison.
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GREATER);

            fm.SCRIPT_AddCompiledBytecode("9d02002700");
            
            // Calls _root.gotoAndPlay(2): 2 is the frame, 1 the argument count, and the POP drops
            // the call's return value.
            fm.SCRIPT_Push(2); fm.SCRIPT_Push(1); fm.SCRIPT_GetVariable("_root");
            fm.SCRIPT_Push("gotoAndPlay");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_CALLMETHOD);
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_POP);

            #endregion
            
            //Add font
            int fid = fm.AddFont("Arial", 10, false, false, true, true, 0x000000);
            
            //add flv file to movie, force flash to write a file resource 
            int vid = -1;
            // FlvGen has finished the file, so one that cannot be read ends the generation with
            // that error.
            try
            {
                // A failure here is rethrown with the file name, and the library's exception kept
                // as the inner exception.
                vid = fm.AddVideoFromFileName(firstVideo + ".flv");
            }
            catch (Exception ex)
            {
                throw new Exception("Could not read the video " + firstVideo + ".flv", ex);
            }
            _log.Log("SwfGen.Go() after AddVideoFromFileName" + firstVideo);
          

            fm.FramesPerSecond = _framerate;


            // Video length in whole seconds, truncated. The frame rate comes from the video
            // itself, not from _framerate.
            int dur = (int)((double)fm.VIDEO_FrameCount/(double)fm.VIDEO_FramesPerSecond);
            int h = dur/3600;


            //place video
            fm.PlaceVideo(vid, MaxDepth + 3);
            // The video's top-left corner sits at (10, 20), and the slide area starts 10 pixels to
            // the right of the video.
            fm.PLACE_SetTranslate(vertBorderW, horizBorderW); 

            //decoration stuff
            {
                //playbar include
                int sw = fm.AddExternalSWF(appdir + "lib\\NavigationBar.swf", SWFExtIncludeMode.SWFEXT_INCLUDE, false);
                fm.PlaceSprite(sw, MaxDepth + 5);
                // The navigation bar is scaled to 60% by 50% and placed 5 pixels below the video.
                fm.PLACE_SetScale(0.6f, 0.5f);
                fm.PLACE_SetTranslate(vertBorderW, horizBorderW + vidsize.Height + 5);

                // For example, dur = 3725 gives h = 1, minutes (3725/60)%60 = 2 and seconds 5, so
                // the text reads "Duration: 1:02:05".
                string s_dur = String.Format("Duration: {0:D1}:{1:D2}:{2:D2}", h, (dur/60)%60, dur%60);
                int dura = fm.AddText(s_dur, 0, 0, 0, 100, fid, 150, bu_y1, 240, bu_y2);
                fm.PlaceText(dura, MaxDepth + 75);

            

                //playbar images
                int play_img = fm.AddImageFromFilename(appdir + "lib\\play.bmp");
                int pause_img = fm.AddImageFromFilename(appdir + "lib\\pause.bmp");
                int tostart_img = fm.AddImageFromFilename(appdir + "lib\\tostart.bmp");
                int ff_img = fm.AddImageFromFilename(appdir + "lib\\ff.bmp");
                int rew_img = fm.AddImageFromFilename(appdir + "lib\\rew.bmp");

                // 450 frames at 15 frames per second is a 30 second jump.
                int skipframes = 450; //frames to skip on rewind and fast forward

                //decorate
                int rrect_tostart = fm.AddShape();
                fm.SHAPE_RoundRect(bu1_x1, bu_y1, bu1_x2, bu_y2, 5);
                fm.SHAPE_SetImageFill(tostart_img, SWFFillImageMode.SWFFILL_STRETCHED_IMAGE); //rrect fill type
                int toStartButton = fm.AddButton(false, true);
                fm.BUTTON_AddShape(rrect_tostart, SWFButtonState.SWFBUTTON_HITTEST); //rrect button state
                fm.BUTTON_AddShape(rrect_tostart, SWFButtonState.SWFBUTTON_UP);
                fm.BUTTON_AddShape(rrect_tostart, SWFButtonState.SWFBUTTON_OVER);
                fm.BUTTON_AddShape(rrect_tostart, SWFButtonState.SWFBUTTON_DOWN);
                fm.PlaceShape(rrect_tostart, MaxDepth + 10);
                int toStartScript = fm.AddScript();
                // The to-start button stops at frame 2 and sets playing to 0.
                fm.SCRIPT_GotoAndStop2(2);
                fm.SCRIPT_SetVar("playing", 0); //set playing false
                fm.BUTTON_SetScriptOnEvent(SWFButtonEvent.SWFBUTTONEVENT_MOUSE_UP, toStartScript);
                fm.PlaceButton(toStartButton, MaxDepth + 12);


                int rrect_rw = fm.AddShape();
                fm.SHAPE_RoundRect(bu2_x1, bu_y1, bu2_x2, bu_y2, 5);
                fm.SHAPE_SetImageFill(rew_img, SWFFillImageMode.SWFFILL_STRETCHED_IMAGE); //rrect fill type
                int rewindButton = fm.AddButton(false, true);
                fm.BUTTON_AddShape(rrect_rw, SWFButtonState.SWFBUTTON_HITTEST);
                fm.BUTTON_AddShape(rrect_rw, SWFButtonState.SWFBUTTON_UP);
                fm.BUTTON_AddShape(rrect_rw, SWFButtonState.SWFBUTTON_OVER);
                fm.BUTTON_AddShape(rrect_rw, SWFButtonState.SWFBUTTON_DOWN);
                fm.PlaceShape(rrect_rw, MaxDepth + 14);
                // Builds _root.gotoAndPlay(_root._currentframe - 450). The two swaps around the
                // pushed 1 reorder the stack to new frame, 1 argument, _root, as CALLMETHOD
                // expects. From frame 1000 this goes to frame 550.
                int rewindScript = fm.AddScript();
                fm.SCRIPT_GetVariable("_root");
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_PUSHDUPLICATE);
                fm.SCRIPT_Push("_currentframe");
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GETMEMBER);
                fm.SCRIPT_Push(skipframes);
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_SUBTRACT);

                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_STACKSWAP);
                fm.SCRIPT_Push(1);
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_STACKSWAP);

                fm.SCRIPT_Push("gotoAndPlay");

                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_CALLMETHOD);
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_POP);
                fm.BUTTON_SetScriptOnEvent(SWFButtonEvent.SWFBUTTONEVENT_MOUSE_UP, rewindScript);
                fm.PlaceButton(rewindButton, MaxDepth + 16);


                int rrect_pause = fm.AddShape();
                fm.SHAPE_RoundRect(bu3_x1, bu_y1, bu3_x2, bu_y2, 5);
                fm.SHAPE_SetImageFill(pause_img, SWFFillImageMode.SWFFILL_STRETCHED_IMAGE); //rrect fill type
                int pauseButton = fm.AddButton(false, true);
                fm.BUTTON_AddShape(rrect_pause, SWFButtonState.SWFBUTTON_HITTEST);
                fm.BUTTON_AddShape(rrect_pause, SWFButtonState.SWFBUTTON_UP);
                fm.BUTTON_AddShape(rrect_pause, SWFButtonState.SWFBUTTON_OVER);
                fm.BUTTON_AddShape(rrect_pause, SWFButtonState.SWFBUTTON_DOWN);
                fm.PlaceShape(rrect_pause, MaxDepth + 18);
                int pauseScript = fm.AddScript();
                
                // Pause just stops the timeline, and with it the video frames.
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_STOP);

                fm.BUTTON_SetScriptOnEvent(SWFButtonEvent.SWFBUTTONEVENT_MOUSE_UP, pauseScript);
                fm.PlaceButton(pauseButton, MaxDepth + 20);

                int rrect_play = fm.AddShape();
                fm.SHAPE_RoundRect(bu4_x1, bu_y1, bu4_x2, bu_y2, 5);
                fm.SHAPE_SetImageFill(play_img, SWFFillImageMode.SWFFILL_STRETCHED_IMAGE); //rrect fill type
                int playButton = fm.AddButton(false, true);
                fm.BUTTON_AddShape(rrect_play, SWFButtonState.SWFBUTTON_HITTEST);
                fm.BUTTON_AddShape(rrect_play, SWFButtonState.SWFBUTTON_UP);
                fm.BUTTON_AddShape(rrect_play, SWFButtonState.SWFBUTTON_OVER);
                fm.BUTTON_AddShape(rrect_play, SWFButtonState.SWFBUTTON_DOWN);
                fm.PlaceShape(rrect_play, MaxDepth + 22);
                int playScript = fm.AddScript();
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_PLAY);

                // Unlike the other buttons, play reacts on mouse down.
                fm.BUTTON_SetScriptOnEvent(SWFButtonEvent.SWFBUTTONEVENT_MOUSE_DOWN, playScript);
                fm.PlaceButton(playButton, MaxDepth + 24);

                int rrect_ff = fm.AddShape();
                fm.SHAPE_RoundRect(bu5_x1, bu_y1, bu5_x2, bu_y2, 5);
                fm.SHAPE_SetImageFill(ff_img, SWFFillImageMode.SWFFILL_STRETCHED_IMAGE); //rrect fill type
                int fastForwardButton = fm.AddButton(false, true);
                fm.BUTTON_AddShape(rrect_ff, SWFButtonState.SWFBUTTON_HITTEST);
                fm.BUTTON_AddShape(rrect_ff, SWFButtonState.SWFBUTTON_UP);
                fm.BUTTON_AddShape(rrect_ff, SWFButtonState.SWFBUTTON_OVER);
                fm.BUTTON_AddShape(rrect_ff, SWFButtonState.SWFBUTTON_DOWN);

                fm.PlaceShape(rrect_ff, MaxDepth + 26);
                int fastForwardScript = fm.AddScript();

                fm.SCRIPT_GetVariable("_root");
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_PUSHDUPLICATE);
                fm.SCRIPT_Push("_currentframe");
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_GETMEMBER);
                fm.SCRIPT_Push(skipframes);
                // The same stack sequence as rewind, but adding 450 frames; from frame 1000 this
                // goes to frame 1450.
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_ADD2); //calc new frame


                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_STACKSWAP);
                fm.SCRIPT_Push(1);
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_STACKSWAP);

                fm.SCRIPT_Push("gotoAndPlay");

                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_CALLMETHOD);
                fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_POP);
                fm.BUTTON_SetScriptOnEvent(SWFButtonEvent.SWFBUTTONEVENT_MOUSE_UP, fastForwardScript);
                fm.PlaceButton(fastForwardButton, MaxDepth + 28);
            }


            #region masking out
            //mask slideshow first
            int mx1 = vertBorderW + vidsize.Width + vertBorderW;
            
           
            //grey slide background
            int back_rect = fm.AddShape();
            // The grey frame extends one pixel left, right and up past the slide area and ends at
            // y 491, just under the slide's bottom edge at 490.
            fm.SHAPE_Rectangle(mx1 - 1, horizBorderW - 1, mx1 + slideWidth + 1, horizBorderW + slideHeight - 9);
            fm.SHAPE_SetSolidColor(220, 220, 220, false, 100);
            fm.PlaceShape(back_rect, MaxDepth + 33);

            #endregion
            // The image loader stays connected while the slide images are loaded into the movie,
            // and is disconnected after the loop.
            iml.ConnectToSWFLibrary(fm);
                

            // Every slide is placed at this single depth, so each new slide takes the place of the
            // one removed before it.
            int d = MaxDepth + 35;
            int remainframes = fm.VIDEO_FrameCount;

            fm.AddFont("Arial", 14, true, false, true, true, 0);

            //show images
            _log.Log("SwfGen.Go before loading of images.");
            for (int i = 0; i < slidecount; ++i)
            {


                // Each call creates a new GDI bitmap handle, released once the image is loaded.
                IntPtr hbitmap = imagelist[i].GetHbitmap();
                int emptyimg = fm.AddEmptyImage();

                // The image data goes into the empty image just added, and the handle is released
                // right after the load.
                fm.IMAGE_LoadFromHandle((uint)hbitmap);
                DeleteObject(hbitmap);

                _log.Log("loaded image from: " + ((uint)hbitmap).ToString());

                int rrect_img = fm.AddShape();
                // The bottom edge uses vertBorderW, so the slide spans y 20 to 490.
                fm.SHAPE_Rectangle(mx1, horizBorderW, mx1 + slideWidth, vertBorderW + slideHeight);
                fm.SHAPE_SetImageFill(emptyimg, SWFFillImageMode.SWFFILL_STRETCHED_IMAGE); //rrect fill type
                fm.PlaceShape(rrect_img, d);

                // Seconds become frames at the movie rate; a 4.2 second slide gives 4.2 * 15 = 63
                // frames.
                int frc = (int)System.Math.Round(durationarray[i] * fm.FramesPerSecond, 0);

                fm.ShowFrame(frc);
                remainframes -= frc;

                //deplace object from previous frames
                if( i < slidecount-1 )
                    fm.RemoveObject(d);
            }
            _log.Log("SwfGen.Go end of loading images.");

            int remframes =  fm.FramesCount;

            //loading ends

            iml.DisconnectFromSWFLibrary();

            //initial listener
            int listenerScript = fm.AddScript();            


            // Sets Stage.scaleMode to noScale so the player keeps pixel sizes when the window is
            // resized.
            fm.SCRIPT_GetVariable("Stage");
            fm.SCRIPT_Push("scaleMode");
            fm.SCRIPT_Push("noScale");
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_SETMEMBER);

            fm.SetFrameActions(listenerScript);
            fm.ShowFrame(1);

            //stop first slide                        
            int stopScript = fm.AddScript(); 
            fm.SCRIPT_AddAction(SWFScout.SWFActionType.SWFACTION_STOP);


            // A stop action in the final frame keeps playback from looping back to the start.
            fm.SetFrameActions(stopScript);
            fm.ShowFrame(1);
            
            //end movie
            fm.EndMovie();
            fm.SaveToFile(destination_swf);
            // The file is checked on disk after saving. If it is missing, the error is logged and
            // an exception is thrown.
            if (File.Exists(destination_swf))
            {
                _log.Log("Swf created:<" + destination_swf + ">");
                return;
            }
            _log.Log("Could not write swf", true);
            {
                throw new Exception("Could not create swf file.\n" +
                    "Make sure you have read/write privileges in windows temp directory.");
            }
        }
	}
}
