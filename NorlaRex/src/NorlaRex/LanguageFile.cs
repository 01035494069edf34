/*
 * Loads a text file in which each line is one language: semicolon-separated fields, first an
 * active marker, then <menulabel=Name>, then the words in a fixed order. Each accepted line
 * becomes a LabelText in load order, and the line marked <active> sets the selected language. When
 * the file is missing, the constructor writes the built-in English labels as a single line and
 * then loads that. Write saves every language back to the same path with the selected one marked,
 * and the object serves as its own enumerator over the loaded languages.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace NorlaRex
{
    public class LanguageFile : IEnumerator, IEnumerable
    {
        #region privateVars
        /// <summary>
        /// Raw lines of the loaded file; only loadFile reads them.
        /// </summary>
        string[] lines;
        ArrayList _langs = new ArrayList();
        /// <summary>
        /// -1 means before the first item; Current is valid only after MoveNext returns true.
        /// </summary>
        int position = -1;
        /// <summary>
        /// Index of the last line marked &lt;active&gt;; stays 0 when no line is marked.
        /// </summary>
        int _activeIndex;
        /// <summary>
        /// Count of accepted lines, equal to _langs.Count.
        /// </summary>
        int _count;
        string _file_source;
        Logger _log;

        char _separator = ';';
        /// <summary>
        /// Written out when no file exists. The first two entries fill the marker and menu-label
        /// fields, so entry n lands at Word(n - 2): Word(0) is "Audio" and Word(30) is "Choose
        /// presentation project".
        /// </summary>
        string[] _defaultLabels = new string[]
            {
                "<active>",
                "<menulabel=English>",
                "Audio",
                "AudioVideo",
                "Copy Url",
                "Exit",
                "File",
                "Import Powerpoint file",
                "Next Slide",
                "Open",
                "Preview",
                "Record",
                "Save / Publish",
                "Save",
                "SaveAs",
                "Stop",
                "Video",
                "View presentation online",
                "View",
                "Pause",
                "Continue",
                "Language",
                "You have not saved your work. Do you want to save now?",
                "Presentation Not Saved",
                "No Audio and/or Video input device(s) found.",
                @"Most likely there is no webcam attatched.[newline](Since most new computers have onboard sound-card)[newline][newline]Please attach a camera and launch the application again.",
                "You have not saved. Really Exit?",
                "Presentation Not Saved",
                "Cancel Powerpoint import",
                "Pick a PowerPoint file",
                ">>not used at this time<<",
                "Image Import Falied",
                "Choose presentation project",
                ">>not used at this time<<",
                "Select destination.",
                "Cannot write presentation to:",
                "Resume",
                "Please refrain from using the mouse when[newline]PowerPoint import occurs.",
                "This program requires a license number to proceed.[newline]Enter it below in the form: nnn-nnnn .[newline]Or press OK to try the demo version.",
                "Title",
                "Copyright",
                "Company",
                "Description",
                "Version",
                "About",
                "This program requires a license number to proceed.[newline]Please enter it below in the form: nnn-nnnn .",
                "Please check your license number.",
                "Invalid license!",
                "Could not update Slide, no images loaded.",
                "Image Load Error",
                "DEMO",
                "Your copy of Tordafen Webpresenter is registered.[newline]Thank you.",
                "Slide is used in presentation, cannot delete.",
                "Settings", 
                "Cancel",
                "Default speaker name:",
                "Server:",
                "Port:",
                "Password:",
                "Verify Password:",
                "Online settings",
                "Presentation name:",
                "Speaker name:",
                "Description:",
                "Presentation length:",
                "Presentation Security",
                "Use password protection on published presentation",
                "Presentation password:",
                "Viewing Details",
                "Not avaliable for viewing online until:",
                "Not avaliable for viewing online after:",
                "(UTC)",
                "Publish",
                "Close",
                "New",
                "Register",
                "OK",
                "Logging",
                "FtpUser:",
                "Web Username:",
                @"It will take a couple of minutes from publishing,[newline]until the presentation is available on www.",
                @"Somthing went wrong with the upload.[newline]Please check your server settings.",
                @"Error creating working directory. Can not continue.[newline]Please check filesystem permissions.",
                "There was a problem opening the file.",
                "Upload OK",
                "Fullscreen",
                "Edit",
                "Delete video",
                "Delete current slide",
                ">>not used at this time<<",
                @"Please use the Preview to generate the flash file.",
                @"No flash file found.",
                "a_b-c_d",
                ""
            };
        #endregion

        public LanguageFile(string path, Logger mylog)
        {
            _log = mylog;
            // A missing file is replaced by the defaults first, so both cases go through the same
            // loadFile path.
            if (File.Exists(path))
            {
                _log.Log("found lang file:" + path);
                loadFile(path);
            }
            else
            {
                _log.Log("No lang file found");
                writeDefault(path);
                loadFile(path);
            }
            // Set only after a successful load; Write saves back to this path.
            _file_source = path;
        }

        public void Write()
        {
            // Builds one line per language. For the selected one, with menu "English" and words
            // Audio, Video, it produces "<active>;<menulabel=English>; Audio;Video", the space
            // coming from ToString(char).
            string[] strAr = new string[_count];
            char decl = _separator;
            for (int i = 0; i < _count; i++)
            {
                LabelText lt = (LabelText)_langs[i];
                string act = "<>";
                if (i == _activeIndex) act = "<active>";
                string str = act + decl + "<menulabel=" + lt.MenuLabel + ">" + decl + lt.ToString(decl);
                // Turns real line breaks back into the [newline] token that loadFile expanded,
                // keeping one language per line.
                str = str.Replace("\n", "[newline]");
                strAr[i] = str;
            }
            // Encoding.Default matches the encoding that loadFile reads with.
            File.WriteAllLines(_file_source, strAr, Encoding.Default);
            _log.Log("Langfile Written");
            foreach (string line in strAr)
            {
                _log.Log(line);
            }
        }

        private void writeDefault(string path)
        {
            // All defaults go on one line, making a single language; join puts a space before the
            // first field.
            string writer = join(_defaultLabels, _separator);
            File.WriteAllText(path, writer,Encoding.Default);
            _log.Log("Default Langfile Written:" + path);
            _log.Log(writer);
        }

        private void loadFile(string path)
        {
            // A read failure propagates out of the constructor, which does not catch it.
            lines = File.ReadAllLines(path,Encoding.Default); //could throw
            _log.Log("Read langfile from disk:" + path);
            int i = 0;
            int noOfDefs = _defaultLabels.Length;
            foreach (string line in lines)
            {
                ArrayList al = new ArrayList();
                string linestr = line;
                // Expanded before splitting, so labels can hold line breaks but never the
                // separator itself.
                linestr = linestr.Replace("[newline]", "\n"); //Hack for Multiline
                foreach (string s in linestr.Split(_separator))
                {
                    al.Add(s);
                }
                _log.Log("Def labels " + noOfDefs.ToString() +" langfile contained:" + al.Count);
                // Lines with fewer than two fields, such as a blank line, are skipped and take no
                // index, so Index counts accepted lines only.
                if (al.Count >= 2)
                {
                    string s_active = (string)al[0];
                    // The marker is compared case-insensitively; when several lines carry it, the
                    // last one wins.
                    s_active = s_active.ToLowerInvariant();
                    if (s_active.Equals("<active>")) _activeIndex = i;
                    al.RemoveAt(0);
                    string s_menu = (string)al[0];
                    // Takes the text between '=' and the closing '>'. A label without a match throws
                    // at c[0].
                    Regex r = new Regex(@"=([^>]+)>");
                    Match m = r.Match(s_menu);
                    GroupCollection g = m.Groups;
                    CaptureCollection c = g[1].Captures;
                    s_menu = c[0].Value;
                    // Replaces the raw field with the bare name, so "<menulabel=English>" becomes
                    // "English", which LabelText then takes from position 0.
                    al[0] = s_menu;
                    LabelText lt = new LabelText(al, i);
                    _langs.Add(lt);
                    i++;
                }
            }
            _count = i;
        }

        public int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// -1 when nothing was loaded.
        /// </summary>
        public int MaxIndex
        {
            get { return _count - 1; }
        }

        public int SelectedIndex
        {
            get { return _activeIndex; }
            // Unchecked; Labels() and Write rely on it lying in 0..MaxIndex.
            set { _activeIndex = value; }
        }

        public LabelText Labels(int i)
        {
            return (LabelText)_langs[i];
        }

        /// <summary>
        /// Labels of the selected language; needs at least one loaded line.
        /// </summary>
        public LabelText Labels()
        {
            return (LabelText)_langs[_activeIndex];
        }

        /// <summary>
        /// Joins with j between items and a leading space: {"a","b"} with ';' gives " a;b".
        /// </summary>
        private string join(string[] sarr, char j)
        {
            string r = "";
            char decl = ' ';
            foreach (string s in sarr)
            {
                r += decl + s;
                decl = j;
            }
            return r;
        }

        #region IEnumerator members
        /// <summary>
        /// Returns itself, reset, so each foreach goes through all the languages.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            Reset();
            return this;
        }

        /// <summary>
        /// Steps, then tests, so the first call moves from -1 to 0.
        /// </summary>
        public bool MoveNext()
        {
            position++;
            return (position < _langs.Count);
        }

        public void Reset()
        {
            position = -1;
        }

        /// <summary>
        /// Reads the list at position without a check, so it throws before the first MoveNext or
        /// after the last item.
        /// </summary>
        public object Current
        {
            get
            {
                return _langs[position];
            }
        }
        #endregion
    }
}
