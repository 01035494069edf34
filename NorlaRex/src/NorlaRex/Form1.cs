using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

using PPTDump;
using DirectX.Capture;


namespace NorlaRex
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fixed file names inside the workspace directory for the recorded movie, the timing file
        /// and the generated Flash movie; each is used with workpath in front of it, and the movie
        /// of each take also gets a three-digit take number in front of its name.
        /// </summary>
        private static string wmvmovie = "guyhiopwauodf.wmv";
        private static string timingfile = "guyhiopwauodf1.tnf";
        private static string presentationfile = "guyhiopwauodf2.swf";
        /// <summary>
        /// Video size handed to the Flash generator through VidSize: 240 by 180, a 4:3 frame.
        /// </summary>
        private const int vidWidth = 240;
        private const int vidHeight = 180;

        /// <summary>
        /// Empty until something outside this class sets it; buCopyUrl_Click does nothing while it
        /// is empty, and buView_Click passes it to the shell to open.
        /// </summary>
        public string URL = "";
        /// <summary>
        /// Application folder with a trailing backslash, passed to the Flash generator.
        /// </summary>
        private string _app_dir = Application.StartupPath + "\\";

        /// <summary>
        /// When on, the title gets a demo suffix, the Settings menu is disabled, publishing is
        /// allowed without server settings, and the flag is passed to the PowerPoint dump and to
        /// the Flash generator.
        /// </summary>
        public bool DEMO;  
        private string _pathToPPt;
        private string savepub_text;
        /// <summary>
        /// Passed unchanged to the PowerPoint dump; this class never assigns it, so it keeps its
        /// default of 0.
        /// </summary>
        private int namePrefixS;
        /// <summary>
        /// Take number: formatted as "{0:000}", so 2 becomes "002" in front of the movie name;
        /// stop_recording increments it after each take, and do_open restores it from the last
        /// timing entry.
        /// </summary>
        private int namePrefixM;
        /// <summary>
        /// Project file path; StartProject sets it before loading, and the open and save handlers
        /// replace it.
        /// </summary>
        private string current_ap2_file;
        /// <summary>
        /// Tells the Flash generation completion handler whether to open the publish window next.
        /// </summary>
        private bool publishing;
        /// <summary>
        /// Cleared by an import and by each recording, set by open and save; askExit and
        /// SaveIfNeededBeforeExit act only when it is false and slides exist.
        /// </summary>
        private bool saved_presentation;
        /// <summary>
        /// Set when a preview asked for a Flash movie that did not exist yet, so the completion
        /// handler opens the preview once generation ends.
        /// </summary>
        private bool preview_flag;
        /// <summary>
        /// Keep the device menu items so reset_checked can uncheck every one before the picked item
        /// is checked.
        /// </summary>
        private System.Collections.ArrayList audioChoices = new System.Collections.ArrayList();
        private System.Collections.ArrayList videoChoices = new System.Collections.ArrayList();
        /// <summary>
        /// Current capture graph for the selected devices; getCap replaces it on a device change,
        /// and it stays null when no devices were found, so calls that may see it null go through
        /// SafeCapturingTest.
        /// </summary>
        private Capture capture;
        private Filter videoDevice;
        private Filter audioDevice;
        private Filters filters;
        /// <summary>
        /// True only when at least one audio and one video input were listed; state 2 enables
        /// Record only then.
        /// </summary>
        private bool AudioVideoOK;
        /// <summary>
        /// Measures how long each slide stays up; start_recording creates a new one per take,
        /// timer2_Tick starts it when capture starts, and doSlideSave stops, reads and restarts it.
        /// </summary>
        private HiPerfTimer _hiPerfTimer;
        /// <summary>
        /// Last measured span as read from the timer's Duration.
        /// </summary>
        private double duration;
        /// <summary>
        /// Grows by one "000.000" line per timed slide, so 12.5 becomes "012.500"; nothing here
        /// reads it back.
        /// </summary>
        private string timeinfo;
        /// <summary>
        /// Both count whole one-second timer1 ticks; second is the clock shown as hh:mm:ss, so 75
        /// shows "00:01:15".
        /// </summary>
        private long tick ;
        /// <summary>
        /// Ordered list of slide timings for the takes; myNew, Delete video and do_open replace it
        /// with a new empty list.
        /// </summary>
        private TimingData timingData;
        /// <summary>
        /// Seconds shown on the recording clock; do_open sets it to the stored movie length so a
        /// new take keeps counting from there.
        /// </summary>
        private int second;
        /// <summary>
        /// Second window that mirrors the current slide; its key presses come back through
        /// Fullscreen_KeyPressed.
        /// </summary>
        private FullScreen _FullscreenForm;
        /// <summary>
        /// Primary screen size, read once in the constructor.
        /// </summary>
        private int S_width;
        private int S_height;
        /// <summary>
        /// Owns the project directory and file; do_open replaces it only after the new project
        /// opened.
        /// </summary>
        private WorkSpace _worksp;
        /// <summary>
        /// Temporary HTML page that _preview writes and the browser opens; DoBeforeExit deletes it.
        /// </summary>
        private string _htmlPreviewFileName;
        /// <summary>
        /// Workspace directory; file names are appended to it directly, with no separator added
        /// here.
        /// </summary>
        private string workpath;
        private Logger _logger;
        private LanguageFile _langFile;
        private LabelText _labelText;
        private apSettings _settings;
        /// <summary>
        /// Slide images of the project; myNew sets it to null, so code that may run before an
        /// import wraps its use in try/catch.
        /// </summary>
        private ImageDir iDir;
        /// <summary>
        /// Countdown seconds before capture starts; counts from 4 to 0 and is set back to 4 when it
        /// ends or is cancelled.
        /// </summary>
        private int t2counter = 4;
        private Size vidSize = new System.Drawing.Size(vidWidth, vidHeight);
        /// <summary>
        /// Passed to the license key dialog.
        /// </summary>
        private SerialValidation _serialValidator;
        /// <summary>
        /// Title as it was after Load's demo suffix; myNew restores it and do_open shows the
        /// project path after it.
        /// </summary>
        private string WindowDefaultText;
        /// <summary>
        /// KeyPreview with key_Down lets Space, arrows and page keys reach the form before a
        /// focused control can use them; the primary screen size is recorded here.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            KeyPreview = true;
            this.KeyDown += new KeyEventHandler(key_Down);
            Screen Sc = Screen.PrimaryScreen;
            S_width = Sc.Bounds.Width;
            S_height = Sc.Bounds.Height;
        }

        /// <summary>
        /// The order of steps matters: labels are loaded before myNew needs them, devices are found
        /// before capture is built, and the project opens only after capture exists, so its state
        /// is set over the empty one.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Added before the title is stored as WindowDefaultText, so the suffix stays when
            // myNew resets the title.
            if (DEMO) this.Text = string.Format("{0} [DEMO]", Text);

            ToolStripMenuItem thisLang;
            // One menu item per language; its Name holds the index as text so lang_sel_Click can
            // parse it back.
            foreach (LabelText lt in _langFile)
            {
              //this is defining the constructor for ToolStripMenuItem 
              //giving the constructor the image, text and the LanguageFile
              //index as the name

                thisLang = new ToolStripMenuItem(lt.MenuLabel, null, new EventHandler(lang_sel_Click));                
                thisLang.Name = String.Format("{0}",lt.Index);

                // Adding it to the language menu
                tsmiLanguage.DropDownItems.Add(thisLang);
            }
            // Applies the current language to every menu and button text.
            changeMenuLang(_langFile.Labels());
            // _labelText must be set before myNew, because SetMenusAndButtons(1) reads a label word
            // from it.
            _labelText = _langFile.Labels();

            // Logger state and the Logging menu check follow the saved setting.
            if (_settings.Logging)
            {
                _logger.ON();
                tsmiLog.Checked = true;
            }
            else
            {
                tsmiLog.Checked = false;
            }

            WindowDefaultText = this.Text;
            workpath = _worksp.directory;
            myNew();

            _htmlPreviewFileName = Path.GetTempFileName() + ".html";

            savepub_text = buSavePub.Text;
            bool okAudio = false;
            bool okVideo = false;
            // Any failure while listing devices leaves both flags false, which leads to the stop
            // message below. AudioVideoOK becomes true only when both kinds of device were found.
            try
            {
                filters = new Filters();
                if (filters.AudioInputDevices.Count > 0) okAudio = true;
                if (filters.VideoInputDevices.Count > 0) okVideo = true;
                AudioVideoOK = okAudio && okVideo;
            }
            catch
            {
            }

            if (okAudio && okVideo)
            {
                // The first device of each kind is the default; setupAudioVideo may then pick
                // other devices by the names saved in settings.
                videoDevice = filters.VideoInputDevices[0];
                audioDevice = filters.AudioInputDevices[0];

                // Fills the Audio and Video submenus before the capture graph is built from the
                // chosen devices.
                setupAudioVideo(filters, tsmiAudio, tsmiVideo);
                try
                {
                    // If building fails, capture stays null; start_recording sets the
                    // take-numbered file name later.
                    capture = getCap(audioDevice, videoDevice, videopanel);
                    capture.Filename = workpath + wmvmovie;
                }
                catch
                {
                }
            }
            else
            {
                // Word 23 is the message and word 22 the caption; the form still loads with no
                // capture.
                MessageBox.Show(this, _labelText.Word(23), _labelText.Word(22), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                _logger.Log("NoCameraOrMicExit");
            }


           // A project named through StartProject opens without a dialog.
           if (File.Exists(current_ap2_file))
            {
                do_open(false);
            }

            if (DEMO)
            {
                // In demo mode settings are saved and cannot be edited; otherwise the settings
                // window opens once while settings were never saved.
                _settings.Save();
                tsmiSettings.Enabled = false;
 
            }
            else
            {
                if (!_settings.isSaved)
                {
                    UserSettings us = new UserSettings(_labelText, _settings, DEMO);
                    // Show is modeless, so loading goes on while the window is open.
                    us.Show();
                }
            }
            
            // Initialize Fullscreen mode

            _FullscreenForm = new FullScreen();
            // Keys from the fullscreen window use the same handling as keys on this form.
            _FullscreenForm.FSKeyPressed += new FullScreen.FullScreenHandler(Fullscreen_KeyPressed);

            this.Focus();

                        
        }


        #region "public methods"
        /// <summary>
        /// Logger used by nearly every handler; it must be set before the form loads.
        /// </summary>
        public Logger Log
        {
            get { return _logger; }
            set { _logger = value; }
        }
        public SerialValidation SerialValidator
        {
            get { return _serialValidator; }
            set { _serialValidator = value; }
        }
        public WorkSpace Workspace
        {
            get { return _worksp; }
            set { _worksp = value; }
        }
        /// <summary>
        /// Source of all menu and message texts; Load builds the language menu from it.
        /// </summary>
        public LanguageFile LangFile
        {
            get { return _langFile; } set { _langFile = value; }
        }
        public apSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }
        /// <summary>
        /// Set before loading to start in demo mode; tsmiRegister_Click can change it later.
        /// </summary>
        public bool Demo
        {
            get { return DEMO; }
            set { DEMO = value; }
        }
        /// <summary>
        /// Goes through buNext, so the same handler and logging run as for a click.
        /// </summary>
        public void NextSlide()
        {
            buNext.PerformClick();
        }
        /// <summary>
        /// With no slides, or with iDir still null, so that reading ImageCount throws, the count is
        /// 0 and nothing more happens; otherwise an Exit object is made for unsaved work.
        /// </summary>
        public void SaveIfNeededBeforeExit()
        {
            _logger.Log("Save if needed before exit");
            int images;
            try
            {
                images = iDir.ImageCount;
            }
            catch // iDir may not be initialized
            {
                images = 0; 
            }
            if (images > 0 && !saved_presentation)
            {
                _logger.Log(" Need to save");
                Exit ex = new Exit(_worksp, _labelText);
            }
        }
        #endregion

        /// <summary>
        /// States: 1 no slides, only import and open; 2 slides loaded, no recording; 3 recording; 4
        /// a recording exists and Start gets word 34; 5 as 4 but with View and Copy Url enabled;
        /// any other value changes nothing.
        /// </summary>
        public void SetMenusAndButtons(int state)
        {
            switch (state)
            {
                case 1:
                    {
                        tsmiOpen.Enabled = true;
                        tsmiSaveAs.Enabled = false;
                        tsmiSave.Enabled = false;
                        tsmiExportFlash.Enabled = false;
                        tsmiExit.Enabled = true;
                        tsmiAudioVideo.Enabled = true;
                        tsmiAudio.Enabled = true;
                        tsmiVideo.Enabled = true;
                        tsmiEdit.Enabled = false;
                        tsmiDeleteCurrentSlide.Enabled = false;
                        tsmiDeleteVideo.Enabled = false;
                        tsmiFullscreen.Enabled = false;

                        buImpPpt.Enabled = true;
                        buStart.Enabled = false;
                        buStop.Enabled = false;
                        pbCurr.Enabled = false;
                        pbn1.Enabled = false;
                        pbn2.Enabled = false;

                        buLeft.Enabled = false;
                        buRight.Enabled = false;
                        buNext.Enabled = false;
                        buSavePub.Enabled = false;
                        tsmiPreview.Enabled = false;
                        tsmiFullscreen.Enabled = false;
                        tsmiView.Enabled = true;
                        buPreview.Enabled = false;
                        buCopyUrl.Enabled = false;
                        buView.Enabled = false;
                        buStart.Text = _labelText.Word(9);

                        break;
                    }
                case 2:
                    {
                        tsmiOpen.Enabled = true;
                        tsmiSaveAs.Enabled = true;
                        tsmiSave.Enabled = true;
                        tsmiExportFlash.Enabled = false;
                        tsmiExit.Enabled = true;
                        tsmiAudioVideo.Enabled = true;
                        tsmiAudio.Enabled = true;
                        tsmiVideo.Enabled = true;
                        tsmiEdit.Enabled = true;
                        tsmiDeleteCurrentSlide.Enabled = true;
                        tsmiDeleteVideo.Enabled = false;

                        buImpPpt.Enabled = true;
                        // Record and Stop are left as they were when no devices were found.
                        if (AudioVideoOK)
                        {
                            buStart.Enabled = true;
                            buStop.Enabled = false;
                        }
                        buStart.Text = _labelText.Word(9);

                        pbCurr.Enabled = true;
                        pbn1.Enabled = true;
                        pbn2.Enabled = true;

                        buLeft.Enabled = true;
                        buRight.Enabled = true;
                        buNext.Enabled = true;
                        buSavePub.Enabled = false;
                        buPreview.Enabled = false;
                        tsmiView.Enabled = true; ;
                        tsmiPreview.Enabled = false;
                        tsmiFullscreen.Enabled = true;
                        buCopyUrl.Enabled = false;
                        buView.Enabled = false;
                        break;
                    }
                case 3:
                    {
                        tsmiOpen.Enabled = false;
                        tsmiSaveAs.Enabled = false;
                        tsmiSave.Enabled = false;
                        tsmiExit.Enabled = true;
                        tsmiExportFlash.Enabled = true;

                        tsmiAudioVideo.Enabled = false;
                        tsmiAudio.Enabled = false;
                        tsmiVideo.Enabled = false;
                        tsmiEdit.Enabled = false;
                        tsmiDeleteCurrentSlide.Enabled = false;
                        tsmiDeleteVideo.Enabled = false;

                        buImpPpt.Enabled = false;
                        buStart.Enabled = false;
                        buStop.Enabled = true;
                        pbCurr.Enabled = true;
                        pbn1.Enabled = true;
                        pbn2.Enabled = true;

                        buLeft.Enabled = true;
                        buRight.Enabled = true;
                        buNext.Enabled = true;
                        buSavePub.Enabled = false;
                        buPreview.Enabled = false;
                        tsmiFullscreen.Enabled = true;
                        tsmiView.Enabled = true;
                        tsmiPreview.Enabled = true; 
                        buCopyUrl.Enabled = false;
                        buView.Enabled = false;
                        break;
                    }
                case 4:
                    {
                        tsmiOpen.Enabled = true;
                        tsmiSaveAs.Enabled = true;
                        tsmiSave.Enabled = true;
                        tsmiExportFlash.Enabled = true;
                        tsmiExit.Enabled = true;

                        tsmiAudioVideo.Enabled = true;
                        tsmiAudio.Enabled = true;
                        tsmiVideo.Enabled = true;
                        tsmiEdit.Enabled = true;
                        tsmiDeleteCurrentSlide.Enabled = true;
                        tsmiDeleteVideo.Enabled = true;

                        buImpPpt.Enabled = true;
                        buStart.Enabled = true;
                        buStart.Text = _labelText.Word(34);
                        buStop.Enabled = false;
                        pbCurr.Enabled = true;
                        pbn1.Enabled = true;
                        pbn2.Enabled = true;

                        buLeft.Enabled = true;
                        buRight.Enabled = true;
                        buNext.Enabled = true;
                        buSavePub.Enabled = true;
                        buPreview.Enabled = true; 
                        tsmiFullscreen.Enabled = true;
                        tsmiView.Enabled = true;
                        tsmiPreview.Enabled = true; 
                        buCopyUrl.Enabled = false;
                        buView.Enabled = false;
                        break;
                    }
                case 5:
                    {
                        tsmiOpen.Enabled = true;
                        tsmiSaveAs.Enabled = true;
                        tsmiSave.Enabled = true;
                        tsmiExportFlash.Enabled = true;
                        tsmiExit.Enabled = true;

                        // State 5 leaves the Start label and the AudioVideo and View top menus as
                        // they were.
                        tsmiAudio.Enabled = true;
                        tsmiVideo.Enabled = true;
                        tsmiEdit.Enabled = true;
                        tsmiDeleteCurrentSlide.Enabled = true;
                        tsmiDeleteVideo.Enabled = true;

                        buImpPpt.Enabled = true;
                        buStart.Enabled = true;
                        buStop.Enabled = false;
                        pbCurr.Enabled = true;
                        pbn1.Enabled = true;
                        pbn2.Enabled = true;

                        buLeft.Enabled = true;
                        buRight.Enabled = true;
                        buNext.Enabled = true;
                        buSavePub.Enabled = true;
                        buPreview.Enabled = true; 
                        tsmiFullscreen.Enabled = true;
                        tsmiPreview.Enabled = true; 
                        buCopyUrl.Enabled = true;
                        buView.Enabled = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// Stores the chosen device names in settings, or empty names when no device is set and
        /// reading Name throws, then saves, resets the workspace, deletes the preview page and
        /// stops a running capture.
        /// </summary>
        public void DoBeforeExit()
        {
            _langFile.Write();
            try
            {
                _settings.MicName = audioDevice.Name;
            }
            catch
            {
                _settings.MicName = "";
            }
            try
            {
                _settings.CamName = videoDevice.Name;
            }
            catch
            {
                _settings.CamName = "";
            }
            _settings.Save();
            _worksp.Reset();
            // File.Delete does nothing when the file is not there.
            File.Delete(_htmlPreviewFileName);
            // The empty file that GetTempFileName made for the name.
            File.Delete(Path.ChangeExtension(_htmlPreviewFileName, null));
            if (SafeCapturingTest(capture))
            {
                capture.Stop();
            }
        }

        /// <summary>
        /// Only stores the path; Form1_Load opens it when the file exists, so it must be called
        /// before the form loads.
        /// </summary>
        public void StartProject(string ap2)
        {
            current_ap2_file = ap2;
        }
        public Size VidSize
        {
            get { return vidSize; } 
        }
        /// <summary>
        /// Offers to save work that exists and is unsaved, then clears the project.
        /// </summary>
        private void tsmiNew_Click(object sender, EventArgs e)
        {
            SaveIfNeededBeforeExit();
            myNew();
        }

        private void tsmiOpen_Click(object sender, EventArgs e)
        {
            do_open(true); // interactive success
        }

        /// <summary>
        /// When the project already has a file it is saved in place, and success is reported only
        /// if the returned path exists; otherwise Save As runs, a null result means cancel and the
        /// old path is put back, and on success the project is opened again from the new file.
        /// </summary>
        public void tsmiSave_Click(object sender, EventArgs e)
        {
            if (File.Exists(_worksp.ap2FileName))
            {
                string saved = _worksp.Save();
                if (File.Exists(saved))
                {
                    saved_presentation = true;
                    MessageBox.Show("Save OK");
                }
            }
            else
            {
                string tmp = current_ap2_file;
                current_ap2_file = _worksp.SaveAsInteractive();
                if (current_ap2_file != null)
                {
                    saved_presentation = true;
                    do_open(false); // open nytt workspace
                }
                else
                {
                    current_ap2_file = tmp;
                }
            }
        }

        /// <summary>
        /// A saved copy is opened again so the workspace, slides and timings come from the new
        /// file.
        /// </summary>
        private void tsmiSaveAs_Click(object sender, EventArgs e)
        {
            string saved = _worksp.SaveAsInteractive();
            if (saved == null) return; // cancelled: the previous path stays
            current_ap2_file = saved;
            saved_presentation = true;
            do_open(false); // open nytt workspace
        }

        /// <summary>
        /// Copies the Flash movie made by an earlier Save / Publish or preview; with no movie yet
        /// it shows words 88 and 89.
        /// </summary>
        private void tsmiExportFlash_Click(object sender, EventArgs e)
        {
            string pto_swf = workpath + presentationfile;

            if (File.Exists(pto_swf))
            {
                // dialog
                SaveFileDialog sf = new SaveFileDialog();
                sf.Title = _labelText.Word(32);

                sf.Filter = "Adobe Flash files (*.swf)|*.swf|All files (*.*)|*.*";

                if (sf.ShowDialog() == DialogResult.OK)
                {
                    // The dialog has already asked before an existing file is replaced.
                    File.Copy(pto_swf, sf.FileName, true);
                }
            }
            else
            {
                MessageBox.Show(_labelText.Word(88), _labelText.Word(89));
            }
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            askExit();
        }

        /// <summary>
        /// The item's Name holds the device index set in setupAudioVideo; a new capture is built
        /// first, and only when that works are the other items unchecked and the new capture kept;
        /// on failure the previous device is chosen again.
        /// </summary>
        private void AudioMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;

            int i = int.Parse(item.Name);

            Filter prev = audioDevice;
            // A negative index selects no device.
            audioDevice = i >= 0 ? filters.AudioInputDevices[i] : null;
            _logger.Log("AudioMenu_Click1");
            try
            {
                Capture c = getCap(audioDevice, videoDevice, videopanel);
                c.Filename = workpath + wmvmovie;
                // reset menu
                reset_checked(audioChoices);
                item.Checked = true;

                capture = c;
            }
            catch
            {
                audioDevice = prev;
            }

    
            _logger.Log("AudioMenu_Click2");
        }

        /// <summary>
        /// Same steps as AudioMenu_Click, for the camera.
        /// </summary>
        private void VideoMenu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            int i = int.Parse(item.Name);
            Filter prev = videoDevice;
            videoDevice = i >= 0 ? filters.VideoInputDevices[i] : null;
            _logger.Log("VideoMenu_Click1");
            // now create a capture with the selected values
            try
            {
                
                Capture c = getCap(audioDevice, videoDevice, videopanel);
                c.Filename = workpath + wmvmovie;
                // reset menu
                reset_checked(videoChoices);
                item.Checked = true;
                capture = c;
            }
            catch
            {
                // change back
                videoDevice = prev;
            }
            _logger.Log("VideoMenu_Click2");
        }
       
        private void tsmiPreview_Click(object sender, EventArgs e)
        {
            _preview();
           } 

        private void fullscreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _FullscreenForm.Show();
        }

        private void tsmiSettings_Click(object sender, EventArgs e)
        {
            UserSettings us = new UserSettings(_labelText, _settings, DEMO);
            us.Show();
        }

        /// <summary>
        /// Applies the picked language to the controls, stores it as the selection, then reloads
        /// _labelText so later messages use it too.
        /// </summary>
        private void lang_sel_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            int i = int.Parse(item.Name);
            changeMenuLang(_langFile.Labels(i));
            _langFile.SelectedIndex = i;
            _labelText = _langFile.Labels();
        }
        /// <summary>
        /// Only in demo mode: an accepted key is stored in settings; a key equal to the literal in
        /// the test leaves demo on, any other turns it off, and the title suffix is added or
        /// removed to match; outside demo mode word 49 is shown.
        /// </summary>
        private void tsmiRegister_Click(object sender, EventArgs e)
        {
            if (DEMO)
            {
                EnterLicenseKey ek = new EnterLicenseKey(_labelText, _logger, _serialValidator);
                if (ek.ShowDialog() == DialogResult.OK)
                {
                    _settings.License = ek.LicenceKey;
                    if (ek.LicenceKey == "123-1234")
                    {
                        DEMO = true;
                    }
                    else
                    {
                        DEMO = false;
                    }
                }
                string demotext = _labelText.Word(48).ToUpper();
                if (DEMO)
                {
                    
                    this.Text = string.Format("{0} [{1}]",Text, demotext);

                }
                else
                {
                    
                    // The suffix is built from word 48 in upper case, so removal matches only that
                    // text.
                    this.Text = this.Text.Replace(" [" + demotext + "]", "");
                    tsmiSettings.Enabled = true;
                }

            }
            else
            {
                MessageBox.Show(_labelText.Word(49));
            }

        }
        private void tsmi_aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About us = new About(_labelText);
            us.Show();
        }

        /// <summary>
        /// Flips the check, the saved setting and the logger together.
        /// </summary>
        private void tsmiLog_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item.Checked)
            {
                item.Checked = false;
                _settings.Logging = false;
                _logger.OFF();
            }
            else
            {
                item.Checked = true;
                _settings.Logging = true;
                _logger.ON();
            }
        }
        /// <summary>
        /// After the video is deleted the timings are emptied, the project goes back to state 2 and
        /// the clock to zero.
        /// </summary>
        private void tsmiDeleteVideo_Click(object sender, EventArgs e)
        {
            _worksp.deleteVideo();
            timingData = new TimingData();
            SetMenusAndButtons(2);
            second = 0;
            timetext.Text = TimeSpan.FromSeconds(second).ToString();
        }
        /// <summary>
        /// Slides named in a timing entry cannot be deleted (word 50); after deleting, the main
        /// slide and the strip are drawn again.
        /// </summary>
        private void tsmi_deleteCurrentSlideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // if slide is used in a timing, can't delete
            string name = iDir.ImgName(iDir.ImageIndex);
            if (timingData.isUsed(name))
            {
                MessageBox.Show(_labelText.Word(50));
                return;
            }
            iDir.Delete(iDir.ImageIndex);
            updateSlide();
            updateScroll();
        }


        #region eventhandlers

        //	Common update main slide
        private void _update_main_slide(bool forward)
        {
            // The timing for the slide being left is closed before the index moves, so the
            // measured time is stored with that slide.
            if (SafeCapturingTest(capture))
            {
                doSlideSave(); 
            }
            if (forward)
            {
                // Moving forward stops at the last slide.
                if (iDir.ImageIndex < iDir.MaxIndex)
                {
                    pbSlide.Image = iDir.Next();
                }
                // The strip follows only while two more thumbnails fit after the new slide; with
                // MaxIndex 9, moving to 7 shows 7, 8 and 9, and moving to 8 leaves the strip at 7.
                if (iDir.ImageIndex + 2 <= iDir.MaxIndex)
                {
                    iDir.ThumbIndex = iDir.ImageIndex;
                    updateScroll();
                }
            }
            else
            {
                // Moving back stops at the first slide; the strip then starts at the new slide.
                if (iDir.ImageIndex > 0)
                {
                    pbSlide.Image = iDir.Previous();
                    iDir.ThumbIndex = iDir.ImageIndex;
                    updateScroll();
                }
            }
            // Keeps the fullscreen window on the current slide.
            _FullscreenForm.BackgroundImage = iDir.Img();
        }

        /// <summary>
        /// Moves the strip one slide back, never below 0.
        /// </summary>
        private void buLeft_Click(object sender, EventArgs e)
        {
            _logger.Log("buleftclick");
            if (iDir.ThumbIndex > 0) 
            {
                iDir.ThumbIndex -= 1;
                updateScroll();
            }
        }

        private void buRight_Click(object sender, EventArgs e)
        {
            _logger.Log("burightclick");
            // The strip's last start is MaxIndex - 2, so three thumbnails stay filled; with
            // MaxIndex 9 it stops at 7.
            if (iDir.ThumbIndex + 2 < iDir.MaxIndex)
            {
                iDir.ThumbIndex += 1;
                updateScroll();
            }

        }

        /// <summary>
        /// Shows the first thumbnail as the main slide; if the strip started at the last or
        /// second-to-last slide, its start is moved back to MaxIndex - 2.
        /// </summary>
        private void pbCurr_Click(object sender, EventArgs e)
        {
            iDir.ImageIndex = iDir.ThumbIndex;
            if (iDir.ThumbIndex == iDir.MaxIndex || iDir.ThumbIndex == iDir.MaxIndex - 1)
            {
                iDir.ThumbIndex = iDir.MaxIndex - 2;
            }
            updateSlide();
        }

        /// <summary>
        /// Shows the second thumbnail; the strip moves to start at it while two more follow, so
        /// with ThumbIndex 3 and MaxIndex 9 it shows 4, 5 and 6.
        /// </summary>
        private void pbn1_Click(object sender, EventArgs e)
        {
            int s = iDir.ThumbIndex;
            s++;
            iDir.ImageIndex = s;
            updateSlide();
            if (s + 2 <= iDir.MaxIndex)
            {
                iDir.ThumbIndex = s;
                updateScroll();
            }
        }

        /// <summary>
        /// Shows the third thumbnail; near the end the strip moves by one only, so with ThumbIndex
        /// 6 and MaxIndex 9 the slide is 8 and the strip shows 7, 8 and 9.
        /// </summary>
        private void pbn2_Click(object sender, EventArgs e)
        {
            int s = iDir.ThumbIndex;
            s+=2;
            iDir.ImageIndex = s;
            updateSlide();
            if (s + 2 <= iDir.MaxIndex)
            {
                iDir.ThumbIndex = s;
                updateScroll();
            }
            else
            {
                if (iDir.ThumbIndex == iDir.MaxIndex - 3)
                {
                    iDir.ThumbIndex = iDir.ThumbIndex + 1;
                    updateScroll();
                }
            }
        }
        /// <summary>
        /// Shows the image at the current index; any failure, including a null iDir, shows the
        /// error words 46 and 47 and does not throw.
        /// </summary>
        private void updateSlide()
        {
            _logger.Log("updateslide");
            try
            {
                pbSlide.Image = iDir.Img();
                this.Invalidate();
                // Callers have already moved the index, so during recording the entry is stored
                // for the slide now shown.
                if (SafeCapturingTest(capture))
                {
                    doSlideSave();
                }
            }
            catch
            {
                MessageBox.Show(this, _labelText.Word(46), _labelText.Word(47), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Draws three thumbnails starting at ThumbIndex.
        /// </summary>
        private void updateScroll()
        {
            _logger.Log("updatescroll");
            int s = iDir.ThumbIndex;
            pbCurr.Image = iDir.Thumb(s);
            pbn1.Image = iDir.Thumb(s + 1);
            pbn2.Image = iDir.Thumb(s + 2);
        }

        /// <summary>
        /// Stops the timer and reads its span; when slides exist it restarts the timer and appends
        /// the current slide's path, the take movie name, the span and the slide index.
        /// </summary>
        private void doSlideSave()
        {
            _logger.Log("doslidesave");
            bool folderHasFiles = false;

            _hiPerfTimer.Stop();
            duration = _hiPerfTimer.Duration;
            try
            {
                // With iDir null this throws; then nothing is recorded and the timer stays
                // stopped.
                if (iDir.ImageCount > 0) folderHasFiles = true;
            }
            catch
            {
            }
            if (folderHasFiles)
            {
                _hiPerfTimer.Start();
                // The movie name is built the same way as capture.Filename in start_recording, so
                // take 2 gives workpath + "002" + the movie name.
                timingData.Add(new Slide(iDir.ImgPath, workpath + string.Format("{0:000}", namePrefixM) + wmvmovie, duration, iDir.ImageIndex));
                timeinfo += string.Format("{0:000.000}\r\n", duration);
            }
        }
        // 
        //	ImportPPT
        //

        private void ImpPpt_Click(object sender, EventArgs e)
        {
            // The button is disabled so a second import can't start while the worker is busy. It
            // is turned on again on cancel, on a missing file or folder, or through
            // SetMenusAndButtons(2) when the import completes.
            _logger.Log("Clicked Import Powerpoint");
            Button button = sender as Button;
            button.Enabled = false;
            OpenFileDialog opf = new OpenFileDialog();
            opf.Title = _labelText.Word(27);

            opf.Filter = "PowerPoint Files (*.ppt)|*.ppt";

            if (opf.ShowDialog() == DialogResult.OK)
            {
                _logger.Log("ImportPPT ShowDialog OK");
                _pathToPPt = opf.FileName;
                // Both the chosen file and the workspace directory must exist before the worker
                // starts.
                if (File.Exists(_pathToPPt) && Directory.Exists(workpath)) // directorys måste existera
                {
                    _logger.Log("Do the PPT Import");
                    // Word 35 is shown and the window minimized while the import runs; the
                    // completion handler restores it.
                    MessageBox.Show(_labelText.Word(35), "", MessageBoxButtons.OK);
                    WindowState = FormWindowState.Minimized;
                    bwImportPPT.RunWorkerAsync();
                }
                else
                {
                    button.Enabled = true;
                }
            }
            else
            {
                button.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on the worker thread, so it does not touch controls.
        /// </summary>
        private void bwImportPPT_DoWork(object sender, DoWorkEventArgs e)
        {
            _logger.Log("bwImportPPT_DoWork");
            doPPTDump(sender as BackgroundWorker, e);
        }

        /// <summary>
        /// Runs back on the UI thread; the slide images are reloaded from workpath at the sizes of
        /// the main picture and the thumbnail boxes, and the project is marked unsaved.
        /// </summary>
        private void bwImportPPT_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _logger.Log("PPTimport done");
            WindowState = FormWindowState.Normal;
            Activate();
            _logger.Log("Populate SlideView Area");
            iDir = new ImageDir(workpath, ImageFormat.Jpeg,true,pbSlide.Width,pbSlide.Height, pbCurr.Width, pbCurr.Height);
            _logger.Log("Done reading in images");
            updateSlide();
            updateScroll();
            saved_presentation = false;
            SetMenusAndButtons(2);

        }
        private void doPPTDump(BackgroundWorker instance, DoWorkEventArgs e)
        {
            // Slides are written into workpath at 640 by 480 and at the primary screen size.
            PowerPointDump.Instance.Dump(_pathToPPt, workpath, 640, 480, Screen.PrimaryScreen.Bounds.Width,Screen.PrimaryScreen.Bounds.Height,
                                         namePrefixS,DEMO); 
        }


        //
        // video
        //
        private DirectX.Capture.Capture getCap(Filter audioDevice, Filter videoDevice, Panel panelVideo)
        {
            // The previous capture is disposed before a new one is built; on the first call
            // capture is null and the exception is ignored.
            try
            {
                capture.Dispose();
            }
            catch
            {
            }
            _logger.Log("BeforeGetCap");
            bool framecompression = false; 
            // Frame compression is off.
            DirectX.Capture.Capture c = new DirectX.Capture.Capture(videoDevice, audioDevice, framecompression);
            c.PreviewWindow = panelVideo;
            c.AsfFormat.CurrentAsfItem = 17;
            return c;
        }


        /// <summary>
        /// Fills both device submenus and picks one device of each kind: the first is checked by
        /// default, any later device whose name contains the saved name takes the check, and a
        /// device with the fixed name in the test is taken only while no saved-name match was
        /// found; returns true only when both kinds were found.
        /// </summary>
        private bool setupAudioVideo(Filters fs, ToolStripMenuItem mic, ToolStripMenuItem cam)
        {
            Filter d;
            ToolStripMenuItem item;
            bool audio_found = false;
            bool video_found = false;
            string preferredMicName = _settings.MicName;
            string preferredCamName = _settings.CamName;
            bool setFirst = true;
            bool setFirstC = true;
            ToolStripMenuItem oldItem = new ToolStripMenuItem();

            string s = "AUDIO\r\n";
            string sv = "Video\r\n";

            int i = 0;
            // For devices A, B and C where B holds the saved name, A is checked first, then B, and
            // the fixed-name rule is off after B.
            for (i = 0; i < filters.AudioInputDevices.Count; i++)
            {
                d = fs.AudioInputDevices[i];
                item = new ToolStripMenuItem(d.Name, null, new EventHandler(AudioMenu_Click));
                item.Name = i.ToString();
                // Names and monikers go to the log for each device.
                s += string.Format("Name:<{0}> Moniker:<{1}>\r\n", d.Name, d.MonikerString);
                mic.DropDownItems.Add(item);
                audioChoices.Add(item);
                audio_found = true;
                if (i == 0)
                {
                    item.Checked = true;
                    oldItem = item;
                    audioDevice = d; 
                }
                if (d.Name.Contains(preferredMicName)) // om name innehåller preferred så select
                {
                    oldItem.Checked = false;
                    item.Checked = true;
                    oldItem = item;
                    audioDevice = d;
                    setFirst = false;
                }
                if (d.Name.Contains("Notebooks Pro") && setFirst)
                {
                    oldItem.Checked = false;
                    item.Checked = true;
                    oldItem = item;
                    audioDevice = d;
                }

            }
            _logger.Log(s);
            for (i = 0; i < fs.VideoInputDevices.Count; i++)
            {
                d = fs.VideoInputDevices[i];
                item = new ToolStripMenuItem(d.Name, null, new EventHandler(VideoMenu_Click));
                item.Name = i.ToString();
                cam.DropDownItems.Add(item);
                videoChoices.Add(item);
                video_found = true;
                //
                sv += string.Format("Name:<{0}> Moniker:<{1}>\r\n", d.Name, d.MonikerString);
                // oldItem is set again here, so unchecking stays within the video items.
                if (i == 0)
                {
                    item.Checked = true;
                    oldItem = item;
                    videoDevice = d;
                }
                if (d.Name.Contains(preferredCamName)) // om name innehåller preferred så select
                {
                    oldItem.Checked = false;
                    item.Checked = true;
                    oldItem = item;
                    videoDevice = d;
                    setFirstC = false;
                }
                if (d.Name.Contains("Notebooks Pro") && setFirstC)
                {
                    oldItem.Checked = false;
                    item.Checked = true;
                    oldItem = item;
                    videoDevice = d;

                }

            }
            _logger.Log(sv);
            if (!video_found)
            {
                return false;
            }
            else
            {
                return audio_found;
            }
        }

        //
        //	Record
        //
        private void buNext_Click(object sender, EventArgs e)
        {
            _logger.Log("bunextclick");
            _update_main_slide(true);
        }

        private void buStart_Click(object sender, EventArgs e)
        {
            _logger.Log("Clicked Start Recording");
            start_recording();
        }

        /// <summary>
        /// During the countdown Stop only cancels it: the counter and label reset, Start is enabled
        /// and the cued capture stops, with no timing written; otherwise the recording ends.
        /// </summary>
        private void buStop_Click(object sender, EventArgs e)
        {
            _logger.Log("Clicked Stop Recording");
            if (timer2.Enabled)
            {
                timer2.Stop();
                t2counter = 4;
                lbCountDown.Visible = false;
                buStart.Enabled = true;
                capture.Stop();
            }
            else
            {                
                stop_recording();
            }
        }
        //
        //	Save / Publish 
        //
        private void buSavePub_Click(object sender, EventArgs e)
        {
            _logger.Log("Save/Published Clicked");

            // Publishing needs a password, server, FTP user and port, all non-empty, unless in
            // demo mode.
            if ((_settings.Password.Length > 0 && _settings.Server.Length > 0 && _settings.FtpUser.Length > 0 && _settings.Port.Length > 0) || DEMO)
            {
                // If the Flash file already exists, the publish window opens at once. Otherwise it
                // is generated first, and the completion handler opens the window; a generation
                // already running is left to finish.
                if (File.Exists(_worksp.directory + presentationfile))
                {
                    // Keys that the publish window reads: movie path, movie length, workspace
                    // directory and demo flag.
                    Hashtable meta = new Hashtable();
                    meta.Add("movie", _worksp.directory + presentationfile);
                    meta.Add("movielength", timingData.MovieLength);
                    meta.Add("_wsdir", _worksp.directory);
                    meta.Add("demo", DEMO);
                    Publish pb = new Publish(_settings, _labelText, meta, this, _logger, _worksp);
                    pb.Show();
                    pb.Activate();
                }
                else
                {
                    publishing = true;
                    pbSavePub.Visible = true;

                    if (!bwGenerateFlashFile.IsBusy)
                        bwGenerateFlashFile.RunWorkerAsync();
                }
            }
            else
            {
                // This message is fixed English, not a language word.
                MessageBox.Show("Can't publish without server settings\nPlease fill out settings to proceed.", "ERROR: Missing Settings");
            }
        }
        private void buPreview_Click(object sender, EventArgs e)
        {
            _preview();
        }
        /// <summary>
        /// Word 78 is shown before the URL is handed to the shell.
        /// </summary>
        private void buView_Click(object sender, EventArgs e)
        {
            MessageBox.Show(_labelText.Word(78));
            System.Diagnostics.Process.Start(URL);
        }
        private void buCopyUrl_Click(object sender, EventArgs e)
        {
            if (URL != "")
            {
                Clipboard.SetDataObject(URL, true);
            }
        }
  
        /// <summary>
        /// Runs on the worker thread; the old movie is deleted and a new one built from the last
        /// take's movie file, the slides and the timings; an exception ends up in e.Error.
        /// </summary>
        private void bwGenerateFlashFile_DoWork(object sender, DoWorkEventArgs e)
        {
            File.Delete(workpath + presentationfile);
            FlashGen.SwfGen sf = new FlashGen.SwfGen(workpath + presentationfile, capture.Filename, iDir, timingData, _app_dir, VidSize, DEMO, _logger);
            sf.Go();
           
        }
        /// <summary>
        /// Runs on the UI thread; the busy images hide and the buttons come back in every case.
        /// </summary>
        private void bwGenerateFlashFile_WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buSavePub.Enabled = true;
            tsmiPreview.Enabled = true;
            pbSavePub.Visible = false;
            pbPreview.Visible = false;
            buPreview.Enabled = true;
            if (e.Error != null)
            {
                // No movie was made, so neither the publish window nor the preview opens.
                publishing = false;
                preview_flag = false;
                MessageBox.Show(e.Error.Message, "Error");
            }
            else if (publishing)
            {
                Hashtable meta = new Hashtable();
                meta.Add("movie", _worksp.directory + presentationfile);
                meta.Add("movielength", timingData.MovieLength);
                meta.Add("_wsdir", _worksp.directory);
                meta.Add("demo", DEMO);

                // Puts back the button text stored in Load.
                buSavePub.Text = savepub_text;
                Publish pb = new Publish(_settings, _labelText, meta, this, _logger, _worksp);
                pb.Show();
                pb.Activate();
                preview_flag = false;
                publishing = false;
            }
            else
            {
                publishing = false;
                if (preview_flag)
                {
                    _preview();
                    preview_flag = false;
                }
            }
        }

        // KEY PRESSED ACTIONS
        #region KeyPressedActions
        private void key_Down(Object o, KeyEventArgs e)
        {
            // Only Space, page and arrow keys are marked handled, so a focused control does not
            // also act on them; Home, End and all others pass through.
            switch (e.KeyValue)
            {
                case (int)Keys.Space:
                case (int)Keys.PageUp:
                case (int)Keys.PageDown:
                case (int)Keys.Left:
                case (int)Keys.Up:
                case (int)Keys.Right:
                case (int)Keys.Down:
                    e.Handled = true;
                    parse_key_click(e.KeyValue);
                    break;
                case (int)Keys.Home:
                case (int)Keys.End:
                default:
                    break;
            }
        }

        /// <summary>
        /// Shared by this form and the fullscreen window.
        /// </summary>
        private void parse_key_click(int KeyPressedVal)
        {
            switch (KeyPressedVal)
            {
                case (int)Keys.Space:
                    // Space starts a recording when Record is enabled and otherwise acts as Stop.
                    if (buStart.Enabled)
                    {
                        buStart.PerformClick();
                    }
                    else
                    {
                        buStop.PerformClick();
                    }
                    break;
                case (int)Keys.PageDown:
                case (int)Keys.Down:
                case (int)Keys.Right:
                    // next slide (4); like the disabled Next button, nothing without slides
                    _logger.Log("next slide");
                    if (buNext.Enabled) _update_main_slide(true);
                    break;
                case (int)Keys.PageUp:
                case (int)Keys.Up:
                case (int)Keys.Left:
                    // previous slide (3)
                    _logger.Log("previous slide");
                    if (buNext.Enabled) _update_main_slide(false);
                    break;
                case (int)Keys.Home:
                case (int)Keys.End:
                default:
                    break;
            }
        }
        private void Fullscreen_KeyPressed(object sender, FullScreenEventArgs e)
        {
            parse_key_click(e.KeyPressedVal);
        }
#endregion
        /// <summary>
        /// Each one-second tick moves the recording clock on.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            tick++;
            second++;
            timetext.Text = TimeSpan.FromSeconds(second).ToString();
            
        }

        /// <summary>
        /// Starting from 4 the ticks show 3, 2, 1 and 0 here and in fullscreen, so capture starts
        /// about four seconds after Record; at 0 the video frame turns red and capture, the slide
        /// timer and the clock start together.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            t2counter--;
            lbCountDown.Text = t2counter.ToString();
            _FullscreenForm.countDownSet = lbCountDown.Text;
            _FullscreenForm.BackgroundImage = iDir.FImg();
            this.Invalidate();
            if (t2counter == 0)
            {
                panel6.BackColor = Color.Red;
                timer2.Stop();
                _logger.Log("capstart1");
                capture.Start();
                _logger.Log("capstart2");
                _hiPerfTimer.Start();
                timer1.Start();
                t2counter = 4;
                lbCountDown.Visible = false;
                _FullscreenForm.countDownVisible = false;
            }
        }

        //
        // start and stop recording based  
        //
        private void start_recording()
        {
            // Sets state 3, names the take file, marks the project unsaved and deletes the old
            // Flash movie so it is built again with this take.
            buStart.Enabled = false;
            SetMenusAndButtons(3);
            capture.Filename = workpath + string.Format("{0:000}", namePrefixM) + wmvmovie;
            saved_presentation = false;
            try
            {
                File.Delete(workpath + presentationfile);
            }
            catch
            {
            }
            _hiPerfTimer = new HiPerfTimer();
            lbCountDown.Visible = true;
            _FullscreenForm.countDownSet = "4";
            _FullscreenForm.countDownVisible = true;
            timer2.Start();
            _logger.Log("timer2 started");
            // The capture is cued now so it is ready when the countdown reaches zero.
            capture.Cue();
            _logger.Log("after cue");

        }
        private void stop_recording()
        {
            // The last slide is timed before the timing file is written, and the take number goes
            // up only after that, so the last entry keeps this take's movie name.
            panel6.BackColor = Color.White;
            capture.Stop();
            timer1.Stop();
            SetMenusAndButtons(4);
            doSlideSave();
            timingData.Write(workpath + timingfile);
            namePrefixM++;

        }


        //
        // preview in browser.
        //
        private void _preview()
        {
            // Builds a page that embeds the local Flash movie at 910 by 520 and opens it in
            // Internet Explorer; with no movie yet it sets preview_flag and starts generation, and
            // the completion handler calls this again.
            _logger.Log("Preview");
            string previewpath = workpath + presentationfile;
            StringBuilder html = new StringBuilder();
            html.AppendLine(@"<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.01 Transitional//EN"">");
            html.AppendLine("<html>");
            html.AppendLine("<head>");
            html.AppendLine("<title>Namnl&ouml;st dokument</title>");
            html.AppendLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=iso-8859-1\">");
            html.AppendLine("</head>");
            html.AppendLine("<body>");
            // Puts the time and the logger's version into the page as an HTML comment.
            html.AppendLine("<!--" + _timestamp() + " "+ _logger.Version + " -->");
            html.AppendLine("<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" " +
                            "codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" " +
                            "width=\"910\" height=\"520\">");
            html.AppendLine("<param name=\"movie\" value=\"file:///" + previewpath.Normalize() + "\">");
            html.AppendLine("<param name=\"quality\" value=\"high\">");
            html.AppendLine("<embed src=\"file:///" + previewpath.Normalize() + "\" quality=\"high\" " + 
                             "pluginspage=\"http://www.macromedia.com/go/getflashplayer\" " + 
                             "type=\"application/x-shockwave-flash\" width=\"910\" height=\"520\">" + 
                          "</embed>" +
                          "</object>");
            html.AppendLine("</body>");
            html.AppendLine("</html>");
            string htmlstring = html.ToString();

            if (File.Exists(previewpath))
            {
                File.WriteAllText(_htmlPreviewFileName, htmlstring, Encoding.UTF8); //spara en ny html fil
                _logger.Log("Html written. Show preview");
                System.Diagnostics.Process.Start("IExplore.exe", _htmlPreviewFileName); //skicka filen till browsern
            }
            else
            {
                _logger.Log("No preview possible, swf not yet generated. Generate swf.");
                preview_flag = true;
                pbPreview.Visible = true;
                buPreview.Enabled = false;

                // A generation already running for Save / Publish is left to finish.
                if (!bwGenerateFlashFile.IsBusy)
                    bwGenerateFlashFile.RunWorkerAsync();
            }
        }
        #endregion
        #region toolstrip
        /// <summary>
        /// Non-interactive opening reads current_ap2_file, and an error is shown while the open
        /// project stays; interactive opening counts only when the chosen file exists.
        /// </summary>
        private void do_open(bool interactive)
        {
            _logger.Log("doopen");
            // The new workspace replaces the open one only once the project is in it.
            WorkSpace ws = new WorkSpace(_labelText,_logger);

            bool do_check = false;
            string fileToOpen = "";
            // open a ws. 
            if (interactive)
            {
                // ws ska initialiseras med fil först, sedan save ws.
                fileToOpen = ws.OpenInteractive();
                current_ap2_file = fileToOpen;
                if (File.Exists(current_ap2_file))
                {
                    do_check = true;
                }
            }
            else
            {
                // init with file
                try
                {
                    ws.Open(current_ap2_file);
                    do_check = true;
                }
                catch (Exception ex)
                {
                    ws.showErr(ex);
                    do_check = false;
                }
            }
            
            if (do_check)
            {
                _worksp = ws;
                this.Text = WindowDefaultText + ": " + current_ap2_file;
                workpath = _worksp.directory;

                // On success the slides are reloaded from the new directory, the project counts as
                // saved and starts in state 2.
                iDir = new ImageDir(workpath, ImageFormat.Jpeg, true, pbSlide.Width, pbSlide.Height, pbCurr.Width, pbCurr.Height); // initialize ImageDir
                updateSlide();
                updateScroll();
                saved_presentation = true;
                SetMenusAndButtons(2); // menu;
                timingData = new TimingData();
                if (File.Exists(workpath + timingfile))
                {
                    // A last timing entry whose movie file starts with "004" makes the next take
                    // 5.
                    timingData.Read(workpath + timingfile);
                    // The next take gets the number after the last take's "000" prefix.
                    if (timingData.Count > 0)
                        namePrefixM = int.Parse(Path.GetFileName(timingData.Select(timingData.Count - 1).MoviePath).Substring(0, 3)) + 1;
                    int x = timingData.MovieLength;
                    // A stored movie length moves the project to state 4 and the clock continues
                    // from it.
                    if (x > 0)
                    {
                        timetext.Text = TimeSpan.FromSeconds(x).ToString();
                        SetMenusAndButtons(4); // menu;
                        second = x;
                    }
                }
                
            }
        }
        /// <summary>
        /// Closes at once when there are no slides, iDir is null or the work is saved; otherwise it
        /// asks with words 24 and 25, No being the default, and only Yes marks the work saved and
        /// closes.
        /// </summary>
        private void askExit()
        {
            int images;
            try
            {
                images = iDir.ImageCount;

            }
            catch // iDir may not be initialized
            {
                images = 0;
            }

            _logger.Log("askexit");
            if (images > 0)
            {
                if (!saved_presentation)
                {
                    DialogResult result = MessageBox.Show(this, _labelText.Word(24), _labelText.Word(25), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (result == DialogResult.Yes)
                    {
                        saved_presentation = true;
                        Close();
                    }
                }
                else
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
        }
        /// <summary>
        /// Any exception, including one from a null capture, counts as not capturing.
        /// </summary>
        private bool SafeCapturingTest(Capture cap)
        {
            bool capturingCheck = false;
            try
            {
                if (cap.Capturing)
                {
                    capturingCheck = true;
                }
            }
            catch
            {
                capturingCheck = false;
            }
            return capturingCheck;
        }

        /// <summary>
        /// Each control takes a fixed word index, so the language files must keep their words in
        /// the same order.
        /// </summary>
        private void changeMenuLang(LabelText lt)
        {
            //this is top menu and the the sub
            tsmiLanguage.Text = lt.Word(19);
            tsmiFile.Text = lt.Word(4);
            tsmiOpen.Text = lt.Word(7);
            tsmiSaveAs.Text = lt.Word(12);
            tsmiSave.Text = lt.Word(11);
            tsmiExit.Text = lt.Word(3);
            tsmiNew.Text = lt.Word(72);
            tsmiAudioVideo.Text = lt.Word(1);
            tsmiAudio.Text = lt.Word(0);
            tsmiVideo.Text = lt.Word(14);

            tsmiSettingsTopMenu.Text = lt.Word(51);

            tsmiSettings.Text = lt.Word(51);
            tsmiRegister.Text = lt.Word(73);           

            tsmiAbout.Text = lt.Word(42);

            tsmiLog.Text = lt.Word(75);

            tsmiEdit.Text = lt.Word(84);
            tsmiDeleteVideo.Text = lt.Word(85);
            tsmiDeleteCurrentSlide.Text = lt.Word(86);

            tsmiFullscreen.Text = lt.Word(83);

            //and then the buttons
            buImpPpt.Text = lt.Word(5);

            buStart.Text = lt.Word(9);
            buStop.Text = lt.Word(17);

            buNext.Text = lt.Word(6);

            buSavePub.Text = lt.Word(10);
            buPreview.Text = lt.Word(8);

            tsmiView.Text = lt.Word(16);
            tsmiPreview.Text = lt.Word(8);
            tsmiFullscreen.Text = lt.Word(83);
            
            buCopyUrl.Text = lt.Word(2);
            buView.Text = lt.Word(15);
        }

        /// <summary>
        /// Clears the project: no slides, empty timings, clock at zero, state 1, default title, a
        /// reset workspace and empty picture boxes.
        /// </summary>
        private void myNew() // reset for new ws
        {
            _logger.Log("myNew");
            iDir = null;
            timingData = new TimingData();
            second = 0;
            timetext.Text = TimeSpan.FromSeconds(second).ToString();
            SetMenusAndButtons(1);
            this.Text = WindowDefaultText;
            _worksp.Reset(); // init new tmpdir
            pbSlide.Image = null;
            pbCurr.Image = null;
            pbn1.Image = null;
            pbn2.Image = null;

        }

        /// <summary>
        /// Unchecks every item in the list.
        /// </summary>
        private void reset_checked(ArrayList al)
        {
            int i = 0;
            for (i = 0; i < al.Count; i++)
            {
                ToolStripMenuItem ai = (ToolStripMenuItem)al[i];
                ai.Checked = false;
            }
        }

        /// <summary>
        /// Short date, then hour, minute, second and millisecond without padding, so 9:05:03.007
        /// gives " 9:5:3:7 ".
        /// </summary>
        private string _timestamp()
        {
            DateTime dt = DateTime.Now;
            return dt.ToShortDateString() + String.Format(" {0}:{1}:{2}:{3} ", dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
        }

        #endregion

    }
}
