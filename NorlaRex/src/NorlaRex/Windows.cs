/*
 * Gathers hardware, operating-system and PowerPoint details for CompData. RegData and OsData do
 * all their reading in their constructors: RegData reads the first CPU's name from the
 * local-machine registry, and OsData copies Environment.OSVersion. PPdata's constructor only
 * creates a PowerPoint application object, and its methods read that object's properties on each
 * call.
 */
using System;
using Microsoft.Win32;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

namespace NorlaRex
{
	public class RegData
	{
		string _processor;
		RegistryKey _Rkey;
		public RegData()
		{
			_Rkey       = Registry.LocalMachine;

			RegistryKey _Rsubkey =  _Rkey.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");
			_processor  = (string)_Rsubkey.GetValue("ProcessorNameString");
			_Rsubkey.Close();
		}

		public string ProcessorName
		{
			get {return _processor;}
		}
	}

	public class OsData
	{
		int _MajorVer,
		_MinorVersion,
		_Revision,
		_BuildNumber;

		string _ServicePack,_versionstring;
		OperatingSystem _os;
		public OsData()
		{
			_os = Environment.OSVersion;
			Version _verno = _os.Version;

			_MajorVer    = _verno.Major;
			_MinorVersion= _verno.Minor;
			_Revision    = _verno.Revision;
			_BuildNumber = _verno.Build;
			_versionstring = Environment.OSVersion.ToString();
			_ServicePack = _os.ServicePack;
		}

		public string OsVersionString()
		{
			return _os.ToString();
		}
	}

	public class PPdata
	{
		PowerPoint.Application _pp;
		public PPdata()
		{
			// Creating ApplicationClass starts or connects to PowerPoint through COM interop, so
			// each PPdata holds a live PowerPoint application object.
			_pp = new PowerPoint.ApplicationClass();
		}
		public string ProductCode()
		{
			return _pp.ProductCode.ToString();
		}
		public string Build()
		{
			return _pp.Build.ToString();
		}
		public string VersionNo()
		{
			return _pp.Version.ToString();
		}
		/// <summary>
		/// Maps known version numbers to release names: "12.0" gives "Microsoft PowerPoint 2007",
		/// and an unlisted number such as "14.0" is passed through as "Microsoft PowerPoint 14.0".
		/// </summary>
		public string Version()
		{
			string ver;
			string no = _pp.Version.ToString();

			switch(no)
			{
				case "7.0":
					ver	= "95";
					break;
				case "8.0":
					ver	= "98";
					break;
				case "9.0":
					ver	= "2000";
					break;
				case "10.0":
					ver	= "2002";
					break;
				case "11.0":
					ver	= "2003";
					break;
				case "12.0":
					ver	= "2007";
					break;
				default:
					ver	= no;
					break;

			}

			return "Microsoft PowerPoint " + ver;
		}
	}
}
