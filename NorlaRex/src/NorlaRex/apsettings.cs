/*
 * Keeps application settings as "key|value" lines in a text file, which the constructor loads into
 * a Hashtable and Save writes back. Each key in _keys that the file lacks gets an empty value.
 * Password and License are RC2-encrypted with a key built from the CPU id and a fixed IV, then
 * hex-encoded before they are stored, while the other values stay plain text. Setters change only
 * memory until Save runs.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using HexEncodingUtility;

namespace NorlaRex
{
	public class apSettings
	{
		private static string _cam        = "cam";
		private static string _mic        = "mic";
		private static string _speaker    = "speaker";
		private static string _port       = "port";
		private static string _server     = "server";
		private static string _username   = "username";
		private static string _password   = "password";
		private static string _log        = "log";
		private static string _ftpuser    = "ftpuser";
		private static string _license    = "license";

		private string _settingsfile           = "settings";
		private ArrayList _settings            = new ArrayList();

		private Utilities.Crypto.SymmetricCryptography<RC2CryptoServiceProvider> sc;
		private Hashtable _Settings            = new Hashtable();
		private char _separator                = '|';
		/// <summary>
		/// These names must match the static key fields above, because _readSettings adds defaults
		/// only for the keys listed here.
		/// </summary>
		private string[] _keys                 = new string[] {"cam","mic","speaker","port","server",
					                                             "username","password","log","ftpuser",
					                                             "license"};

		private bool _everSaved = false;

		public apSettings(string filename)
		{
			_settingsfile = filename;
			// Loading runs before sc exists, which works because the encrypted text is stored raw
			// and is decrypted only when Password or License is read.
			_readSettings(_settingsfile);
			MachineInfo.GetInfo mi = new MachineInfo.GetInfo();
			sc = new Utilities.Crypto.SymmetricCryptography<RC2CryptoServiceProvider>();
			// The RC2 key is the bytes of GetCPUId's result, so reading back encrypted values
			// depends on that call returning the same string as when they were saved.
			sc.Key = Encoding.Default.GetBytes(mi.GetCPUId());
			byte[] b = new byte[8] {1,2,3,4,5,6,7,8};
			sc.IV = b;
		}

		private void _readSettings(string filepath)
		{
			try
			{
				// A missing file, a line without '|' or a repeated key throws into the empty
				// catch. Lines already read are kept, later ones are dropped, and _everSaved stays
				// false.
				string[] list = File.ReadAllLines(filepath, Encoding.Default);
				string[] split;
				foreach (string str in list)
				{
					// Only the text between the first and second '|' becomes the value, so a saved
					// line "server|a|b" reloads as "a".
					split = str.Split(_separator);
					_Settings.Add(split[0], split[1]);
				}
				_everSaved = true;
			}
			catch
			{
			}
			foreach (string key in _keys)
			{
				if (!_Settings.ContainsKey(key))
					_Settings.Add(key, "");
			}
		}

		public string CamName
		{
			get
			{
				try
				{
					// Every key exists after loading, so this fallback is reached only when the
					// stored value is null, for example after CamName = null.
					return _Settings[_cam].ToString();
				}
				catch
				{
					return "NOVAL_CAM";
				}
			}
			set
			{
				// Remove comes first because Add throws when the key is already present.
				_Settings.Remove(_cam);
				_Settings.Add(_cam,value);
			}
		}
		public string MicName
		{
			get
			{
				try
				{
					return _Settings[_mic].ToString();
				}
				catch
				{
					return "NOVAL_MIC";
				}
			}
			set
			{
				_Settings.Remove(_mic);
				_Settings.Add(_mic,value);
			}
		}
		public string Server
		{
			get
			{
				try
				{
					return _Settings[_server].ToString();
				}
				catch
				{
					return "";
				}
			}
			set
			{
				_Settings.Remove(_server);
				_Settings.Add(_server,value);
			}
		}
		public string Port
		{
			get
			{
				try
				{
					return _Settings[_port].ToString();
				}
				catch
				{
					return "21";
				}
			}
			set
			{
				_Settings.Remove(_port);
				_Settings.Add(_port,value);
			}
		}
		public string Password
		{
			get
			{
				string passw = "";
				try
				{
					passw = _Settings[_password].ToString();
				}
				catch
				{
					return passw;
				}
				// An empty stored value, which is the default for a missing key, is returned
				// without decrypting.
				if (passw == "")
				{
					return passw;
				}
				passw = HexEncoding.HexToAscii(passw);
				return sc.Decrypt(passw);
			}
			set
			{
				_Settings.Remove(_password);
				string myValue = sc.Encrypt(value);
				myValue = HexEncoding.AsciiToHex(myValue);
				_Settings.Add(_password, myValue);
			}
		}
		public string License
		{
			get
			{
				string key = "";
				try
				{
					key = _Settings[_license].ToString();
				}
				catch
				{
					return key;
				}
				if (key == "")
				{
					return key;
				}
				key = HexEncoding.HexToAscii(key);
				key = sc.Decrypt(key);
				return key;
			}
			set
			{
				_Settings.Remove(_license);
				string myValue = sc.Encrypt(value);
				myValue = HexEncoding.AsciiToHex(myValue);
				_Settings.Add(_license,myValue);
			}
		}
		public string WebUsername
		{
			get
			{
				try
				{
					return _Settings[_username].ToString();
				}
				catch
				{
					return "";
				}
			}
			set
			{
				_Settings.Remove(_username);
				_Settings.Add(_username,value);
			}
		}
		public string FtpUser
		{
			get
			{
				try
				{
					return _Settings[_ftpuser].ToString();
				}
				catch
				{
					return "";
				}
			}
			set
			{
				_Settings.Remove(_ftpuser);
				_Settings.Add(_ftpuser,value);
			}
		}

		public string Speaker
		{
			get
			{
				try
				{
					return _Settings[_speaker].ToString();
				}
				catch
				{
					return "";
				}
			}
			set
			{
				_Settings.Remove(_speaker);
				_Settings.Add(_speaker,value);
			}
		}

		public bool Logging
		{
			get
			{
				string log;
				try
				{
					log = _Settings[_log].ToString();
				}
				catch
				{
					log = "YES";
				}

				// Only the exact text "YES" counts as on. The empty default means logging is off
				// until it is set, and only a null value falls back to on.
				if (log.Equals("YES"))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				_Settings.Remove(_log);
				if (value == true)
				{
					_Settings[_log] = "YES";
				}
				else
				{
					_Settings[_log] = "NO";
				}
			}
		}

		public void Save()
		{
			string[] result = new string[_Settings.Count];
			int i = 0;
			foreach (string s in _Settings.Keys)
			{
				result[i] = s.ToString() + _separator + _Settings[s].ToString();
				i++;
			}
			File.WriteAllLines(_settingsfile, result, Encoding.Default);
			_everSaved = true;
		}

		/// <summary>
		/// True once the file has been read without error or Save has run.
		/// </summary>
		public bool isSaved
		{
			get
			{
				return _everSaved;
			}
		}

	}//class
}//namespace
