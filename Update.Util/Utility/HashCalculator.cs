/*
 * Computes lowercase hex MD5 or SHA-1 digests of files and UTF-8 strings. The algorithm is chosen
 * by the name passed to the constructor, created on first use, and cleared by Dispose.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Utility
{
	public sealed class HashCalculator : IDisposable
	{
		private string _hashtype;
		private HashAlgorithm calcor;

		public HashCalculator(string hashtype){
			_hashtype = hashtype.Trim().ToLower();
		}

		/// <summary>
		/// Any name other than md5 or sha1 leaves this null.
		/// </summary>
		private HashAlgorithm Calculator{
			get{
				if(calcor == null){
					if(string.Compare(_hashtype,"md5",true) == 0 ){
						calcor = new MD5CryptoServiceProvider();
					}else if (string.Compare(_hashtype,"sha1",true) == 0){
						calcor = new SHA1CryptoServiceProvider();
					}
				}
				return calcor;
			}
		}

		public string CalcFileHash(string filename){
			string result = "";
			if(!System.IO.File.Exists(filename)){
				// A missing file yields an empty string instead of an exception.
				return "";
			}

			FileStream fs = new FileStream(filename,FileMode.Open,FileAccess.Read);
			byte[] computeredHash = Calculator.ComputeHash(fs);
			fs.Close();
			result = BitConverter.ToString(computeredHash);
			// BitConverter gives text such as "0A-FF", which becomes "0aff": 32 characters for MD5
			// and 40 for SHA-1.
			return result.ToLower().Replace("-","");
		}

		public string CalcStringHash(string stringtohash){
			string result = "";

			byte[] computeredHash = Calculator.ComputeHash(System.Text.Encoding.UTF8.GetBytes(stringtohash));
			result = BitConverter.ToString(computeredHash);
			return result.ToLower().Replace("-","");
		}

		public void Dispose(){
			Calculator.Clear();
		}
	}
}
