/*
 * Captures a one-time snapshot of machine and process details when constructed. The constructor
 * builds PPdata, OsData and RegData and copies environment and primary-screen values into strings,
 * and later reads never refresh them. The string properties add a display label in front of each
 * stored value, and the other three hand back the helper objects as they were built.
 */
using System;
using System.Windows.Forms;
using System.Management;
using System.Security.Cryptography;

namespace NorlaRex
{
	public class CompData
	{
		private PPdata _ppd;
		private OsData _osd;
		private RegData _rgd;

		string _memory,
		_dotNetVersion,
		_launchDir,_commandLine,
		_screenWidth,_screenHeight;

		public CompData()
		{
			_ppd			= new PPdata();
			_osd	        = new OsData();
			_rgd			= new RegData();

			// WorkingSet is the physical memory used by this process in bytes, not the machine's
			// installed RAM.
			_memory			= Environment.WorkingSet.ToString();
			_dotNetVersion	= Environment.Version.ToString();
			_launchDir	    = Environment.CurrentDirectory;
			_commandLine	= Environment.CommandLine;

			_screenWidth	= Screen.PrimaryScreen.Bounds.Width.ToString();
			_screenHeight	= Screen.PrimaryScreen.Bounds.Height.ToString();
		}

		public string LaunchDir
		{
			get {return "Launchdir: "+_launchDir;}
		}
		public string dotNetVersion
		{
			get {return "dotNet version: "+_dotNetVersion;}
		}
		public string CommandLine
		{
			get {return "Command line: "+_commandLine;}
		}
		public string Memory
		{
			get {return "RAM:"+_memory;}
		}
		public string ScreenRes
		{
			get {return "ScreenResolution: "+_screenWidth+"x"+_screenHeight;}
		}
		public PPdata PPT
		{
			get {return _ppd;}
		}
		public OsData OsInfo
		{
			get {return _osd;}
		}
		public RegData RegistryInfo
		{
			get {return _rgd;}
		}
	}
}
