/*
 * Checks serial keys against a salt. Dashes are removed, then the key is compared with a digit
 * string built from the MD5 of the salt plus each number from 0 to 999, cut to the key's length;
 * the key is valid if any of those 1000 candidates equals it.
 */
using System;
using System.Security.Cryptography;

namespace NorlaRex
{
	public class SerialValidation
	{
		private string _salt;

		public SerialValidation(string salt)
		{
			_salt = salt;
		}

		public bool ValidKey(string key) {
			return _validateKey(_salt, key.Replace("-",""));
		}

		private bool _validateKey(string salt, string key) {
			if (string.IsNullOrEmpty(key))
			{
				return false;
			}
			for (int i = 0; i < 1000; i++) {
				if (key == _getKeyForNumber(salt, key.Length, i)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Hashes salt+number, Base64-encodes the hash, and writes each Base64 character's byte
		/// value in decimal; bytes 77 and 104 give "77104", so a 4-character key is compared with
		/// "7710". Candidates hold only digits, so a key containing letters never matches.
		/// </summary>
		private string _getKeyForNumber(string salt, int length, int number) {

			
		MD5 da = MD5.Create();
		// step 1, calculate MD5 hash from input
		byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(salt + number.ToString());
		byte[] hash = da.ComputeHash(inputBytes);
		string hashString = System.Convert.ToBase64String(hash);
		byte[] hashStringBytes = System.Text.Encoding.UTF8.GetBytes(hashString);
		da.ComputeHash(hashStringBytes);
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < length; i++)
		{
			sb.AppendFormat("{0}", hashStringBytes[i]);
		}
		return sb.ToString().Substring(0, length);
		}
	}
}
