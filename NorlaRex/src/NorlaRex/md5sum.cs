using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NorlaRex
{
	class md5sum
	{
		public string MD5SUM(byte[] bytes)
		{
			// Gives 32 lowercase hex digits, the same format as the other overloads.
			return BitConverter.ToString(new
				MD5CryptoServiceProvider().ComputeHash(bytes)).Replace("-","").ToLower();
		}

		/// <summary>
		/// Characters outside ASCII are encoded as '?', so strings differing only in them hash
		/// alike.
		/// </summary>
		public string MD5SUM(string md5Me)
		{
			ASCIIEncoding encoder = new ASCIIEncoding();
			// create an instance of ASCII encoding class
			// encode the string
			byte[] bytes = encoder.GetBytes(md5Me);
			return BitConverter.ToString(new
				MD5CryptoServiceProvider().ComputeHash(bytes)).Replace("-","").ToLower();                                      
		}

		public string MD5SUM(FileInfo fi)
		{ 
			// The file is read in full for the hash. A missing file throws FileNotFoundException.
			FileStream fs = new FileStream(fi.FullName,FileMode.Open,FileAccess.Read); 
			//Create md5 Crypto Class
			MD5 md5 = new MD5CryptoServiceProvider();
			//Create read bytes from the file stream
			byte[] bytes = md5.ComputeHash(fs);  
			//close the filestream
			fs.Close();
			//create an instance of StringBuilder to hold the md5sum
			StringBuilder sb = new StringBuilder();
			//loop for all bytes
			foreach(byte b in bytes)
			{
				// write to the instance of the string builder
				sb.Append(b.ToString("x2")); //append the string to the string builder
			}
 
			return sb.ToString();
		}
	}
}
