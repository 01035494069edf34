/*
 * Keeps a temporary folder that holds an unpacked project. Open reads an .ap2 file, reverses the
 * byte transform and decompresses it into that folder; Save compresses the folder, applies the
 * same transform and writes to the remembered source path, falling back to a save dialog when
 * there is none. Dialog titles and error texts come from the supplied LabelText, and the finalizer
 * deletes the folder.
 */
using System;
using System.IO;

using ZetaCompressionLibrary;

using Form = System.Windows.Forms.Form;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;

namespace NorlaRex
{
    public class WorkSpace
    {
        /// <summary>
        /// GetTempFileName creates an empty file to reserve a unique name; the constructor deletes
        /// it and makes a directory under that name.
        /// </summary>
        private string _workdir = Path.GetTempFileName();
        private string _oF_Title1;
        private string _oF_Filter;
        private string _oF_Title2;
        private string _err01;
        private DirectoryInfo _dirinfo;
        private LabelText _lt;
        private Logger _log;

        public WorkSpace(LabelText lt, Logger log)
        {
            _lt = lt;
            _log = log;
            File.Delete(_workdir);
            try
            {
                _dirinfo = Directory.CreateDirectory(_workdir);
            }
            catch (System.Exception e)
            {
                // A creation failure is logged, shown, and closes the active form; _dirinfo then
                // stays null.
                string msg = String.Format("{0}:<{1}>\n{2}",
                                            lt.Word(80),
                                            _workdir,
                                            e.ToString());
                log.Log(msg,true);
                MessageBox.Show(msg);
                Form.ActiveForm.Close();
            }
            // With the default labels these are "Choose presentation project", "Select
            // destination." and "Cannot write presentation to:".
            _oF_Title1 = _lt.Word(30);
            _oF_Filter = "Project files (*.ap2)|*.ap2";
            _oF_Title2 = _lt.Word(32);
            _err01 = _lt.Word(33);
        }

        public void showErr(Exception e)
        {
            string msg = String.Format("{0}\n{1}", _lt.Word(80), e.ToString());
            _log.Log(msg);
            MessageBox.Show(msg);
        }

        private FileInfo[] _FileList()
        {
            return _dirinfo.GetFiles();
        }

        /// <summary>
        /// Removes the working folder and everything in it; any error is swallowed.
        /// </summary>
        ~WorkSpace()
        {
            if (Directory.Exists(_workdir))
            {
                try { Directory.Delete(_workdir, true); }
                catch { }
            }
        }

        public string directory
        {
            get
            {
                // Ends in a backslash so callers can append a file name directly.
                return _workdir + "\\";
            }
        }

        string _sourcefile;
        public void Open(string path)
        {
            byte[] b;
            if (File.Exists(path))
            {
                // Recorded before unpacking, so a later Save targets this file even if unpacking
                // throws.
                _sourcefile = path;
                b = System.IO.File.ReadAllBytes(_sourcefile);
                b = ScrambleUnscramble(b);
                CompressionHelper.DecompressFolder(b, directory);
            }
            else
            {

                string msg = "_worksp.Open could not find the file specified. Path=<" + path + ">";
                _log.Log(msg, true);
                throw new FileNotFoundException(msg);
            }
        }

        /// <summary>
        /// Returns the opened path, or null on cancel or on a failed open, whose error has already
        /// been shown.
        /// </summary>
        public string OpenInteractive()
        {
            OpenFileDialog oF = new OpenFileDialog();
            oF.Title = _oF_Title1;
            oF.Filter = _oF_Filter;
            if (oF.ShowDialog() == DialogResult.OK)
            {
                try { Open(oF.FileName); }
                catch (Exception e) { showErr(e); return null; }
                return oF.FileName;
            }
            else
            {
                return null;
            }
        }

        public string Save()
        {
            // With no target yet, the user picks one; SaveAs stores that path and comes back here.
            if (string.IsNullOrEmpty(_sourcefile))
            {
                return SaveAsInteractive();
            }

            try
            {
                byte[] b = CompressionHelper.CompressFolder(directory, 0);
                b = ScrambleUnscramble(b);
                System.IO.File.WriteAllBytes(_sourcefile, b);
            }
            catch (Exception e)
            {
                // Wraps any failure with the localised message and path, keeping the original as
                // the inner exception.
                string msg = string.Format("WorkSpace.Save| {0}<{1}>",_err01,_sourcefile);
                _log.Log(msg,true);
                throw new Exception(msg, e);
            }
            return _sourcefile;
        }

        public string SaveAs(string path)
        {
            // The new path is kept even if the save then throws.
            _sourcefile = path;
            return Save();
        }

        public string SaveAsInteractive()
        {
            SaveFileDialog oF = new SaveFileDialog();
            oF.Title = _oF_Title2;
            oF.Filter = _oF_Filter;
            if(oF.ShowDialog() == DialogResult.OK)
            {
                SaveAs(oF.FileName);
                return oF.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// XORs each byte with a fixed constant; applying it twice gives back the input, so Open
        /// and Save share this method.
        /// </summary>
        private byte[] ScrambleUnscramble(byte[] b)
        {
            byte[] a = new byte[b.Length];
            for (int i = 0; i < b.Length; i++)
            {
                a[i] = (byte)(b[i] ^ 129);
            }
            return a;
        }

        public string ap2FileName
        {
            get
            {
                return _sourcefile;
            }
        }


        /// <summary>
        /// Deletes top-level files whose full path contains "wmv", "swf" or "tnf" anywhere, not
        /// only as the extension.
        /// </summary>
        public void deleteVideo()
        {
            string[] allFiles = System.IO.Directory.GetFiles(directory);
            foreach (var item in allFiles)
            {
                if (item.Contains("wmv")) System.IO.File.Delete(item);
                if (item.Contains("swf")) System.IO.File.Delete(item);
                if (item.Contains("tnf")) System.IO.File.Delete(item);
            }
        }

        /// <summary>
        /// Empties only the top level of the folder; subfolders stay, and a file that cannot be
        /// deleted is logged rather than thrown.
        /// </summary>
        public void Reset()
        {
            foreach (FileInfo fi in this._dirinfo.GetFiles())
            {
                try { fi.Delete(); }
                catch { _log.Log("Could not delete: " + fi.FullName, true); }
            }

        }
    }

}
