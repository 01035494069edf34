/*
 * Appends timestamped lines to a text file. The constructor gathers a machine description once
 * from CompData. ON writes that description and Version as a header when logging is switched on.
 * Log writes only while logging is on, unless the caller forces it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace NorlaRex
{
    public class Logger
    {
        /// <summary>
        /// Starts false, so unforced Log calls are dropped until ON is called.
        /// </summary>
        private bool _ON;
        private string _version;
        private FileInfo _fi;
        private string _compinfo;
        public Logger(FileInfo fi)
        {
            _fi = fi;
            string compinfo = "";
            CompData cd = new CompData();
            compinfo += cd.OsInfo.OsVersionString();
            compinfo += "\r\n";
            compinfo += cd.Memory;
            compinfo += "\r\n";
            compinfo += cd.ScreenRes;
            compinfo += "\r\n";
            compinfo += cd.RegistryInfo.ProcessorName;
            compinfo += "\r\n";
            compinfo += cd.dotNetVersion;
            compinfo += "\r\n";
            compinfo += cd.PPT.Version() ;
            compinfo += "\r\n";
            compinfo += cd.LaunchDir;
            compinfo += "\r\n";
            compinfo += cd.CommandLine;
            compinfo += "\r\n";
            _compinfo = compinfo;
        }
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        private string _now()
        {
            DateTime t = DateTime.Now;
            // No zero padding is applied; for example, 9:05:03.007 yields " 9:5:3:7 ".
            return t.ToShortDateString() + string.Format( " {0}:{1}:{2}:{3} ", t.Hour, t.Minute, t.Second, t.Millisecond );
        }

        public void ON()
        {
            // The header is written only when logging goes from off to on, so repeated ON calls
            // don't repeat it. Version must be set before ON to appear.
            if (!_ON)
            {
                Log("\r\n\r\n############################\r\n" + _compinfo, true);
                Log("Version:" + _version, true);
            }
            _ON = true;
        }

        public void OFF()
        {
            _ON = false;
        }

        public void Log(string text)
        {
            Log(text, false);
        }
        
        public void Log(string text, bool force)
        {
            if (force || _ON)
            {
                // Opens and closes the file on every call and creates it if it is missing.
                File.AppendAllText(_fi.FullName, _now() + text + "\r\n");
            }
        }
    }
}
