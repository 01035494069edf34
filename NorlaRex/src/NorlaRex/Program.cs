/*
 * Starts the application. It puts the log file in the user's Documents folder and makes sure a
 * shared application-data folder named after the assembly title exists. It then builds the main
 * form and gives it the logger, serial validator, language table, workspace and settings. If the
 * stored license key is missing or not accepted, it asks for one. It opens a project given as the
 * first argument and registers an exit handler that saves and cleans up. The message loop runs
 * only if a license was accepted or entered.
 */
using System;
using System.Windows.Forms;
using System.IO;


namespace NorlaRex
{

    internal static class Program
    {

        private const string LOGFILENAME = "NorlaRex.log";
        private const string LANGFILENAME = "langfile.csv";
        private const string SETTINGSFILENAME = "settings";
        /// <summary>
        /// Accepted by validateClientKey without checking and, when stored in settings, sets
        /// form1.DEMO.
        /// </summary>
        public const string DEMOSERIAL = "123-1234";
        public const string DEBUGSERIAL = "333-6666";
        /// <summary>
        /// Passed to SerialValidation, which validates every key other than DEMOSERIAL.
        /// </summary>
        private const string SALT = "AlCorPrClient";
        private static SerialValidation _serialValidator = new SerialValidation(SALT);

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Created first because its Version feeds the logger and its Title names the data
            // folder.
            Assembly_info ainfo = new Assembly_info();
            
            string userPersonalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            FileInfo fileInfo = new FileInfo(Path.Combine(userPersonalFolder, LOGFILENAME));
            Logger log = new Logger(fileInfo);
            log.Version = ainfo.Version;

            DirectoryInfo comAppdataDir = new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            DirectoryInfo awpDir = new DirectoryInfo(Path.Combine(comAppdataDir.FullName, ainfo.Title));
            if (!awpDir.Exists)
            {
                // The logger has not been switched on here, so this unforced line is not written;
                // the forced lines below are.
                log.Log("No Common Appdata directory, try to make one");
                try
                {
                    awpDir.Create();
                }
                catch ( Exception ex )
                {
                    log.Log("Error creating Common Appdata directory", true);
                    log.Log(ex.Message, true);
                    MessageBox.Show(ex.Message, "Critical error creating Common Appdata directory.");
                    // The return ends Main before the form, settings or license check are created.
                    Application.Exit();
                    return;
                }
            }
            Form1 form1 = new Form1();
            form1.Log = log;
            form1.SerialValidator = _serialValidator;

            // Initialize el "LanguageFile"; este tiene la tabla del idioma, para despues pasarsela a los otros 
            // elementos del programa en su constructor o en "Init".
            LanguageFile languageLabels = new LanguageFile(Path.Combine(awpDir.FullName, LANGFILENAME), log);
            form1.LangFile = languageLabels;

            WorkSpace workSpace = new WorkSpace(languageLabels.Labels(), log);
            form1.Workspace = workSpace;
            
            string settingspath = Path.Combine(awpDir.FullName, SETTINGSFILENAME);

            apSettings settings = new apSettings(settingspath);
            bool ContinueProgram = true;
            string sett_license = settings.License;
            // A missing key or one that fails validateClientKey opens the license dialog.
            if (string.IsNullOrEmpty(sett_license) || !validateClientKey(sett_license))
            {
                EnterLicenseKey newlicense = new EnterLicenseKey(languageLabels.Labels(), log, _serialValidator);
                if (newlicense.ShowDialog() == DialogResult.OK)
                    settings.License = newlicense.LicenceKey;
                else
                    ContinueProgram = false;
            }
            // Compared after any new key is stored, so entering DEMOSERIAL in the dialog also sets
            // demo mode.
            form1.DEMO = (settings.License == DEMOSERIAL);
            form1.Settings = settings;

            //if a parameter submitted, manipulate it
            string openproj = "";
            // Only the first argument is used, as a project path to open before the form is shown.
            if ( args.Length > 0)
                openproj = args[0];
            //then load the project
            if (openproj != "")
                form1.StartProject(openproj);
            //Enable removing the tmpdir when exiting
            ApplicationEventHandlerClass exitHandler = new ApplicationEventHandlerClass(workSpace.directory, form1);
            Application.ApplicationExit += new EventHandler(exitHandler.OnApplicationExit);

            // Cancelling the license dialog skips the message loop, so Main returns without
            // showing the form.
            if(ContinueProgram)
                Application.Run(form1);

        }
        /// <summary>
        /// DEMOSERIAL returns true directly; any other key goes to the salted validator.
        /// </summary>
        internal static bool validateClientKey(string key)
        {
            if (key == DEMOSERIAL)
                return true;
            else
                return _serialValidator.ValidKey(key);
        }
    }

    //OnApplicationExit saves the project and removes leftovers from /users/xxx/local settings
    public class ApplicationEventHandlerClass
    {
        string tmppath;
        Form1 form;
        /// <summary>
        /// Holds the form and the workspace folder to clean up when ApplicationExit fires.
        /// </summary>
        public ApplicationEventHandlerClass(string path, Form1 f)
        {
            tmppath = path;
            form = f;
        }
        /// <summary>
        /// Saves and finishes with the form first and disposes it, then deletes the folder with
        /// everything in it, so saving runs before its files are gone.
        /// </summary>
        public void OnApplicationExit(object sender, EventArgs e)
        {
            form.SaveIfNeededBeforeExit();
            form.DoBeforeExit();
            form.Dispose();
            if (Directory.Exists(tmppath))
                Directory.Delete(tmppath, true);
        }
    }

    // Crea el título, y la version del exe.
    public class Assembly_info
    {
        /// <summary>
        /// Static, so every instance shares these values and each construction overwrites them; a
        /// missing attribute leaves the field null.
        /// </summary>
        private static string _Title;
        private static string _Copyright;
        private static string _Company;
        private static string _Description;
        private static string _FriendlyVersion;

        public Assembly_info()
        {
            System.Reflection.Assembly myAssembly;

            // Get the AssemblyName
            myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName a = myAssembly.GetName();
            _FriendlyVersion = string.Format("{0}.{1}.{2}.{3}", a.Version.Major, a.Version.Minor, a.Version.Build, a.Version.Revision);
            object[] attributes = myAssembly.GetCustomAttributes(false);
            foreach (object myAttribute in attributes)
            {
                if (myAttribute is System.Reflection.AssemblyTitleAttribute)
                {
                    _Title = ((System.Reflection.AssemblyTitleAttribute)myAttribute).Title;
                }
                else if (myAttribute is System.Reflection.AssemblyCopyrightAttribute)
                {
                    _Copyright = ((System.Reflection.AssemblyCopyrightAttribute)myAttribute).Copyright;
                }
                else if (myAttribute is System.Reflection.AssemblyCompanyAttribute)
                {
                    _Company = ((System.Reflection.AssemblyCompanyAttribute)myAttribute).Company;
                }
                else if (myAttribute is System.Reflection.AssemblyDescriptionAttribute)
                {
                    _Description = ((System.Reflection.AssemblyDescriptionAttribute)myAttribute).Description;
                }
            }
        }

        public string Version
        {
            get
            {
                return _FriendlyVersion;
            }
        }
        public string Title
        {
            get
            {
                return _Title;
            }
        }
        public string Copyright
        {
            get
            {
                return _Copyright;
            }
        }
        public string Company
        {
            get
            {
                return _Company;
            }
        }
        public string Description
        {
            get
            {
                return _Description;
            }
        }
    }
}
