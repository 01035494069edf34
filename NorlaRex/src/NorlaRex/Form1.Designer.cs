namespace NorlaRex
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.pbSlide = new System.Windows.Forms.PictureBox();
            this.pbCurr = new System.Windows.Forms.PictureBox();
            this.pbn1 = new System.Windows.Forms.PictureBox();
            this.pbn2 = new System.Windows.Forms.PictureBox();
            this.buLeft = new NorlaRex.MyButton();
            this.buRight = new NorlaRex.MyButton();
            this.buNext = new NorlaRex.MyButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportFlash = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAudioVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFullscreen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeleteCurrentSlide = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSettingsTopMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.panel6 = new System.Windows.Forms.Panel();
            this.videopanel = new System.Windows.Forms.Panel();
            this.timetext = new System.Windows.Forms.Label();
            this.bwImportPPT = new System.ComponentModel.BackgroundWorker();
            this.buImpPpt = new NorlaRex.MyButton();
            this.audioVideoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.audioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.videoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bwGenerateFlashFile = new System.ComponentModel.BackgroundWorker();
            this.pbSavePub = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.lbCountDown = new System.Windows.Forms.Label();
            this.buStop = new NorlaRex.MyButton();
            this.buStart = new NorlaRex.MyButton();
            this.buSavePub = new NorlaRex.MyButton();
            this.buView = new NorlaRex.MyButton();
            this.buCopyUrl = new NorlaRex.MyButton();
            this.buPreview = new NorlaRex.MyButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbSlide)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCurr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbn1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbn2)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSavePub)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // pbSlide
            // 
            this.pbSlide.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbSlide.Location = new System.Drawing.Point(363, 50);
            this.pbSlide.Name = "pbSlide";
            this.pbSlide.Size = new System.Drawing.Size(640, 480);
            this.pbSlide.TabIndex = 0;
            this.pbSlide.TabStop = false;
            // 
            // pbCurr
            // 
            this.pbCurr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbCurr.Location = new System.Drawing.Point(3, 3);
            this.pbCurr.Name = "pbCurr";
            this.pbCurr.Size = new System.Drawing.Size(128, 96);
            this.pbCurr.TabIndex = 1;
            this.pbCurr.TabStop = false;
            this.pbCurr.Click += new System.EventHandler(this.pbCurr_Click);
            // 
            // pbn1
            // 
            this.pbn1.BackColor = System.Drawing.Color.White;
            this.pbn1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbn1.Location = new System.Drawing.Point(3, 3);
            this.pbn1.Name = "pbn1";
            this.pbn1.Size = new System.Drawing.Size(128, 96);
            this.pbn1.TabIndex = 2;
            this.pbn1.TabStop = false;
            this.pbn1.Click += new System.EventHandler(this.pbn1_Click);
            // 
            // pbn2
            // 
            this.pbn2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbn2.Location = new System.Drawing.Point(3, 3);
            this.pbn2.Name = "pbn2";
            this.pbn2.Size = new System.Drawing.Size(128, 96);
            this.pbn2.TabIndex = 3;
            this.pbn2.TabStop = false;
            this.pbn2.Click += new System.EventHandler(this.pbn2_Click);
            // 
            // buLeft
            // 
            this.buLeft.BackColor = System.Drawing.Color.White;
            this.buLeft.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buLeft.BackgroundImage")));
            this.buLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buLeft.Location = new System.Drawing.Point(3, 10);
            this.buLeft.Name = "buLeft";
            this.buLeft.Size = new System.Drawing.Size(45, 108);
            this.buLeft.TabIndex = 4;
            this.buLeft.TabStop = false;
            this.buLeft.UseVisualStyleBackColor = false;
            this.buLeft.Click += new System.EventHandler(this.buLeft_Click);
            // 
            // buRight
            // 
            this.buRight.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buRight.BackgroundImage")));
            this.buRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buRight.Location = new System.Drawing.Point(462, 10);
            this.buRight.Name = "buRight";
            this.buRight.Size = new System.Drawing.Size(47, 108);
            this.buRight.TabIndex = 5;
            this.buRight.TabStop = false;
            this.buRight.UseVisualStyleBackColor = true;
            this.buRight.Click += new System.EventHandler(this.buRight_Click);
            // 
            // buNext
            // 
            this.buNext.Location = new System.Drawing.Point(20, 425);
            this.buNext.Name = "buNext";
            this.buNext.Size = new System.Drawing.Size(320, 50);
            this.buNext.TabIndex = 4;
            this.buNext.Text = "Next Slide";
            this.buNext.UseVisualStyleBackColor = true;
            this.buNext.Click += new System.EventHandler(this.buNext_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.buLeft);
            this.groupBox1.Controls.Add(this.buRight);
            this.groupBox1.Location = new System.Drawing.Point(427, 555);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(512, 123);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Location = new System.Drawing.Point(51, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(408, 108);
            this.panel1.TabIndex = 9;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.pbn2);
            this.panel4.Location = new System.Drawing.Point(271, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(134, 102);
            this.panel4.TabIndex = 2;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.pbn1);
            this.panel3.Location = new System.Drawing.Point(137, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(134, 102);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pbCurr);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(134, 102);
            this.panel2.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiAudioVideo,
            this.tsmiView,
            this.tsmiEdit,
            this.tsmiSettingsTopMenu});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1018, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew,
            this.tsmiOpen,
            this.tsmiSave,
            this.tsmiSaveAs,
            this.tsmiExportFlash,
            this.toolStripSeparator1,
            this.tsmiExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(35, 20);
            this.tsmiFile.Text = "File";
            // 
            // tsmiNew
            // 
            this.tsmiNew.Name = "tsmiNew";
            this.tsmiNew.Size = new System.Drawing.Size(143, 22);
            this.tsmiNew.Text = "New";
            this.tsmiNew.Click += new System.EventHandler(this.tsmiNew_Click);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.Size = new System.Drawing.Size(143, 22);
            this.tsmiOpen.Text = "Open";
            this.tsmiOpen.Click += new System.EventHandler(this.tsmiOpen_Click);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.Size = new System.Drawing.Size(143, 22);
            this.tsmiSave.Text = "Save";
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.Size = new System.Drawing.Size(143, 22);
            this.tsmiSaveAs.Text = "SaveAs";
            this.tsmiSaveAs.Click += new System.EventHandler(this.tsmiSaveAs_Click);
            // 
            // tsmiExportFlash
            // 
            this.tsmiExportFlash.Name = "tsmiExportFlash";
            this.tsmiExportFlash.Size = new System.Drawing.Size(143, 22);
            this.tsmiExportFlash.Text = "Export flash";
            this.tsmiExportFlash.Click += new System.EventHandler(this.tsmiExportFlash_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(140, 6);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(143, 22);
            this.tsmiExit.Text = "Exit";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // tsmiAudioVideo
            // 
            this.tsmiAudioVideo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiVideo,
            this.tsmiAudio});
            this.tsmiAudioVideo.Name = "tsmiAudioVideo";
            this.tsmiAudioVideo.Size = new System.Drawing.Size(72, 20);
            this.tsmiAudioVideo.Text = "AudioVideo";
            // 
            // tsmiVideo
            // 
            this.tsmiVideo.Name = "tsmiVideo";
            this.tsmiVideo.Size = new System.Drawing.Size(112, 22);
            this.tsmiVideo.Text = "Video";
            // 
            // tsmiAudio
            // 
            this.tsmiAudio.Name = "tsmiAudio";
            this.tsmiAudio.Size = new System.Drawing.Size(112, 22);
            this.tsmiAudio.Text = "Audio";
            // 
            // tsmiView
            // 
            this.tsmiView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPreview,
            this.tsmiFullscreen});
            this.tsmiView.Name = "tsmiView";
            this.tsmiView.Size = new System.Drawing.Size(41, 20);
            this.tsmiView.Text = "View";
            // 
            // tsmiPreview
            // 
            this.tsmiPreview.Name = "tsmiPreview";
            this.tsmiPreview.Size = new System.Drawing.Size(133, 22);
            this.tsmiPreview.Text = "Preview";
            this.tsmiPreview.Click += new System.EventHandler(this.tsmiPreview_Click);
            // 
            // tsmiFullscreen
            // 
            this.tsmiFullscreen.Name = "tsmiFullscreen";
            this.tsmiFullscreen.Size = new System.Drawing.Size(133, 22);
            this.tsmiFullscreen.Text = "Fullscreen";
            this.tsmiFullscreen.Click += new System.EventHandler(this.fullscreenToolStripMenuItem_Click);
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDeleteVideo,
            this.tsmiDeleteCurrentSlide});
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Size = new System.Drawing.Size(37, 20);
            this.tsmiEdit.Text = "Edit";
            // 
            // tsmiDeleteVideo
            // 
            this.tsmiDeleteVideo.Name = "tsmiDeleteVideo";
            this.tsmiDeleteVideo.Size = new System.Drawing.Size(181, 22);
            this.tsmiDeleteVideo.Text = "Delete video";
            this.tsmiDeleteVideo.Click += new System.EventHandler(this.tsmiDeleteVideo_Click);
            // 
            // tsmiDeleteCurrentSlide
            // 
            this.tsmiDeleteCurrentSlide.Name = "tsmiDeleteCurrentSlide";
            this.tsmiDeleteCurrentSlide.Size = new System.Drawing.Size(181, 22);
            this.tsmiDeleteCurrentSlide.Text = "Delete Current Slide";
            this.tsmiDeleteCurrentSlide.Click += new System.EventHandler(this.tsmi_deleteCurrentSlideToolStripMenuItem_Click);
            // 
            // tsmiSettingsTopMenu
            // 
            this.tsmiSettingsTopMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLanguage,
            this.tsmiSettings,
            this.tsmiRegister,
            this.tsmiLog,
            this.tsmiAbout});
            this.tsmiSettingsTopMenu.Name = "tsmiSettingsTopMenu";
            this.tsmiSettingsTopMenu.Size = new System.Drawing.Size(58, 20);
            this.tsmiSettingsTopMenu.Text = "Settings";
            // 
            // tsmiLanguage
            // 
            this.tsmiLanguage.Name = "tsmiLanguage";
            this.tsmiLanguage.Size = new System.Drawing.Size(132, 22);
            this.tsmiLanguage.Text = "Language";
            // 
            // tsmiSettings
            // 
            this.tsmiSettings.Name = "tsmiSettings";
            this.tsmiSettings.Size = new System.Drawing.Size(132, 22);
            this.tsmiSettings.Text = "Settings";
            this.tsmiSettings.Click += new System.EventHandler(this.tsmiSettings_Click);
            // 
            // tsmiRegister
            // 
            this.tsmiRegister.Name = "tsmiRegister";
            this.tsmiRegister.Size = new System.Drawing.Size(132, 22);
            this.tsmiRegister.Text = "Register";
            this.tsmiRegister.Click += new System.EventHandler(this.tsmiRegister_Click);
            // 
            // tsmiLog
            // 
            this.tsmiLog.Name = "tsmiLog";
            this.tsmiLog.Size = new System.Drawing.Size(132, 22);
            this.tsmiLog.Text = "Logging";
            this.tsmiLog.Click += new System.EventHandler(this.tsmiLog_Click);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            this.tsmiAbout.Size = new System.Drawing.Size(132, 22);
            this.tsmiAbout.Text = "About";
            this.tsmiAbout.Click += new System.EventHandler(this.tsmi_aboutToolStripMenuItem_Click);
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.White;
            this.panel6.Controls.Add(this.videopanel);
            this.panel6.Location = new System.Drawing.Point(15, 100);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(330, 250);
            this.panel6.TabIndex = 11;
            // 
            // videopanel
            // 
            this.videopanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("videopanel.BackgroundImage")));
            this.videopanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.videopanel.Location = new System.Drawing.Point(5, 5);
            this.videopanel.Name = "videopanel";
            this.videopanel.Size = new System.Drawing.Size(320, 240);
            this.videopanel.TabIndex = 10;
            // 
            // timetext
            // 
            this.timetext.AutoSize = true;
            this.timetext.Location = new System.Drawing.Point(145, 360);
            this.timetext.Name = "timetext";
            this.timetext.Size = new System.Drawing.Size(49, 13);
            this.timetext.TabIndex = 14;
            this.timetext.Text = "00:00:00";
            // 
            // bwImportPPT
            // 
            this.bwImportPPT.WorkerSupportsCancellation = true;
            this.bwImportPPT.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwImportPPT_DoWork);
            this.bwImportPPT.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwImportPPT_RunWorkerCompleted);
            // 
            // buImpPpt
            // 
            this.buImpPpt.Location = new System.Drawing.Point(20, 50);
            this.buImpPpt.Name = "buImpPpt";
            this.buImpPpt.Size = new System.Drawing.Size(135, 25);
            this.buImpPpt.TabIndex = 1;
            this.buImpPpt.Text = "Import Powerpoint file";
            this.buImpPpt.UseVisualStyleBackColor = true;
            this.buImpPpt.Click += new System.EventHandler(this.ImpPpt_Click);
            // 
            // audioVideoToolStripMenuItem1
            // 
            this.audioVideoToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.audioToolStripMenuItem,
            this.videoToolStripMenuItem});
            this.audioVideoToolStripMenuItem1.Name = "audioVideoToolStripMenuItem1";
            this.audioVideoToolStripMenuItem1.Size = new System.Drawing.Size(72, 20);
            this.audioVideoToolStripMenuItem1.Text = "AudioVideo";
            // 
            // audioToolStripMenuItem
            // 
            this.audioToolStripMenuItem.Name = "audioToolStripMenuItem";
            this.audioToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.audioToolStripMenuItem.Text = "Audio";
            // 
            // videoToolStripMenuItem
            // 
            this.videoToolStripMenuItem.Name = "videoToolStripMenuItem";
            this.videoToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.videoToolStripMenuItem.Text = "Video";
            // 
            // bwGenerateFlashFile
            // 
            this.bwGenerateFlashFile.WorkerSupportsCancellation = true;
            this.bwGenerateFlashFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwGenerateFlashFile_DoWork);
            this.bwGenerateFlashFile.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwGenerateFlashFile_WorkerCompleted);
            // 
            // pbSavePub
            // 
            this.pbSavePub.ErrorImage = null;
            this.pbSavePub.Image = ((System.Drawing.Image)(resources.GetObject("pbSavePub.Image")));
            this.pbSavePub.Location = new System.Drawing.Point(227, 571);
            this.pbSavePub.Name = "pbSavePub";
            this.pbSavePub.Size = new System.Drawing.Size(88, 13);
            this.pbSavePub.TabIndex = 22;
            this.pbSavePub.TabStop = false;
            this.pbSavePub.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pbPreview
            // 
            this.pbPreview.Image = ((System.Drawing.Image)(resources.GetObject("pbPreview.Image")));
            this.pbPreview.Location = new System.Drawing.Point(42, 571);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(91, 14);
            this.pbPreview.TabIndex = 24;
            this.pbPreview.TabStop = false;
            this.pbPreview.Visible = false;
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // lbCountDown
            // 
            this.lbCountDown.AutoSize = true;
            this.lbCountDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCountDown.Location = new System.Drawing.Point(205, 50);
            this.lbCountDown.Name = "lbCountDown";
            this.lbCountDown.Size = new System.Drawing.Size(30, 31);
            this.lbCountDown.TabIndex = 25;
            this.lbCountDown.Text = "4";
            this.lbCountDown.Visible = false;
            // 
            // buStop
            // 
            this.buStop.Enabled = false;
            this.buStop.Location = new System.Drawing.Point(205, 380);
            this.buStop.Name = "buStop";
            this.buStop.Size = new System.Drawing.Size(135, 25);
            this.buStop.TabIndex = 3;
            this.buStop.Text = "Stop";
            this.buStop.UseVisualStyleBackColor = true;
            this.buStop.Click += new System.EventHandler(this.buStop_Click);
            // 
            // buStart
            // 
            this.buStart.Location = new System.Drawing.Point(20, 380);
            this.buStart.Name = "buStart";
            this.buStart.Size = new System.Drawing.Size(135, 25);
            this.buStart.TabIndex = 2;
            this.buStart.Text = "Record";
            this.buStart.UseVisualStyleBackColor = true;
            this.buStart.Click += new System.EventHandler(this.buStart_Click);
            // 
            // buSavePub
            // 
            this.buSavePub.Location = new System.Drawing.Point(205, 540);
            this.buSavePub.Name = "buSavePub";
            this.buSavePub.Size = new System.Drawing.Size(135, 25);
            this.buSavePub.TabIndex = 6;
            this.buSavePub.Text = "Save / Publish";
            this.buSavePub.UseVisualStyleBackColor = true;
            this.buSavePub.Click += new System.EventHandler(this.buSavePub_Click);
            // 
            // buView
            // 
            this.buView.Enabled = false;
            this.buView.Location = new System.Drawing.Point(20, 620);
            this.buView.Name = "buView";
            this.buView.Size = new System.Drawing.Size(135, 25);
            this.buView.TabIndex = 7;
            this.buView.Text = "View presentation online";
            this.buView.UseVisualStyleBackColor = true;
            this.buView.Click += new System.EventHandler(this.buView_Click);
            // 
            // buCopyUrl
            // 
            this.buCopyUrl.Enabled = false;
            this.buCopyUrl.Location = new System.Drawing.Point(205, 620);
            this.buCopyUrl.Name = "buCopyUrl";
            this.buCopyUrl.Size = new System.Drawing.Size(135, 25);
            this.buCopyUrl.TabIndex = 8;
            this.buCopyUrl.Text = "Copy Url";
            this.buCopyUrl.UseVisualStyleBackColor = true;
            this.buCopyUrl.Click += new System.EventHandler(this.buCopyUrl_Click);
            // 
            // buPreview
            // 
            this.buPreview.Location = new System.Drawing.Point(20, 540);
            this.buPreview.Name = "buPreview";
            this.buPreview.Size = new System.Drawing.Size(135, 25);
            this.buPreview.TabIndex = 5;
            this.buPreview.Text = "Preview";
            this.buPreview.UseVisualStyleBackColor = true;
            this.buPreview.Click += new System.EventHandler(this.buPreview_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1018, 697);
            this.Controls.Add(this.lbCountDown);
            this.Controls.Add(this.pbPreview);
            this.Controls.Add(this.buPreview);
            this.Controls.Add(this.pbSavePub);
            this.Controls.Add(this.buCopyUrl);
            this.Controls.Add(this.buView);
            this.Controls.Add(this.buSavePub);
            this.Controls.Add(this.buImpPpt);
            this.Controls.Add(this.timetext);
            this.Controls.Add(this.buStop);
            this.Controls.Add(this.buStart);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buNext);
            this.Controls.Add(this.pbSlide);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Tordafen Webpresenter";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbSlide)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbCurr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbn1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbn2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbSavePub)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbSlide;
        private System.Windows.Forms.PictureBox pbCurr;
        private System.Windows.Forms.PictureBox pbn1;
        private System.Windows.Forms.PictureBox pbn2;
        private NorlaRex.MyButton buLeft;
        private NorlaRex.MyButton buRight;
        private NorlaRex.MyButton buNext;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmiAudioVideo;
        private System.Windows.Forms.ToolStripMenuItem tsmiVideo;
        private System.Windows.Forms.ToolStripMenuItem tsmiAudio;
        private System.Windows.Forms.Panel videopanel;
        private System.Windows.Forms.Panel panel6;
        private MyButton buStart;
        private MyButton buStop;
        private System.Windows.Forms.Label timetext;
        private System.ComponentModel.BackgroundWorker bwImportPPT;
        private MyButton buImpPpt;
        private System.Windows.Forms.ToolStripMenuItem audioVideoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem audioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem videoToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker bwGenerateFlashFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiView;
        private System.Windows.Forms.ToolStripMenuItem tsmiPreview;
        private MyButton buSavePub;
        private MyButton buView;
        private MyButton buCopyUrl;
        private System.Windows.Forms.PictureBox pbSavePub;
        private System.Windows.Forms.Timer timer1;
        private MyButton buPreview;
        private System.Windows.Forms.ToolStripMenuItem tsmiNew;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Label lbCountDown;
        private System.Windows.Forms.ToolStripMenuItem tsmiEdit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteVideo;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettingsTopMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmiLanguage;
        private System.Windows.Forms.ToolStripMenuItem tsmiSettings;
        private System.Windows.Forms.ToolStripMenuItem tsmiRegister;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteCurrentSlide;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiLog;
        private System.Windows.Forms.ToolStripMenuItem tsmiFullscreen;
        private System.Windows.Forms.ToolStripMenuItem tsmiExportFlash;
    }
}
