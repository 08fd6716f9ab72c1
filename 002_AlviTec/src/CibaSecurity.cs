/*
 * Provides hex conversion, AES encryption and decryption with a key supplied by the caller, and
 * MD5 digests of strings and files. The string Encrypt returns hex text and the string Decrypt
 * expects hex text, so the two are linked through BytesToHexString and HexStringToBytes. The byte
 * overloads work on raw bytes. The protector's bundle check encrypts a file's MD5 text with the
 * string Encrypt and compares the hex result.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class CibaSecurity
{
	// 字符串转换为字节数组
	public static byte[] HexStringToBytes(string s)
	{
		// Two hex digits become one byte, so "0aFF" gives {0x0A, 0xFF}; an odd-length string makes
		// the final Substring throw.
		byte[] results = new byte[s.Length / 2];
		for (int i = 0; i < s.Length; i += 2)
		{
			results[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
		}
		return results;
	}
	
	// 字节数组转换为十六进制字符串
	public static string BytesToHexString(byte[] bytes, bool upperOrLower = true)
	{
		// Null input gives an empty string instead of an exception.
		string strHex = string.Empty;
		if (bytes != null)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < bytes.Length; ++i)
			{
				// "X2" writes two uppercase digits per byte and "x2" two lowercase ones, so 10
				// becomes "0A" or "0a".
				sb.Append(bytes[i].ToString(upperOrLower ? "X2" : "x2"));
			}
			strHex = sb.ToString();
		}
		return strHex;
	}

	public static string Encrypt(byte[] key, string plainText)
	{
		byte[] aResult;
		using (var myAes = Aes.Create())
		{
			myAes.Key = key;
			myAes.IV = new byte[16];

			var encryptor =
				myAes.CreateEncryptor(myAes.Key, myAes.IV);

			using (var msEncrypt = new MemoryStream())
			{
				using (var csEncrypt =
					new CryptoStream(
						msEncrypt, encryptor, CryptoStreamMode.Write))
				{
					using (var swEncrypt = new StreamWriter(csEncrypt))
					{
						// StreamWriter encodes the text as UTF-8 by default.
						swEncrypt.Write(plainText);
					}

					// The writer has been disposed by this point, which flushed the text through
					// the CryptoStream and wrote the final padded block, so ToArray returns the
					// complete ciphertext.
					aResult = msEncrypt.ToArray();
				}
			}
		}

		return BytesToHexString(aResult, true);
	}

	public static byte[] Encrypt(byte[] key, byte[] plainText)
	{
		byte[] aResult;
		using (var myAes = Aes.Create())
		{
			myAes.Key = key;
			myAes.IV = new byte[16];

			var encryptor =
				myAes.CreateEncryptor(myAes.Key, myAes.IV);

			using (var msEncrypt = new MemoryStream())
			{
				using (var csEncrypt =
					new CryptoStream(
						msEncrypt, encryptor, CryptoStreamMode.Write))
				{
					csEncrypt.Write(plainText, 0, plainText.Length);
					// FlushFinalBlock writes the padding block before the result is read; with the
					// default PKCS7 padding a 16-byte input gives 32 bytes.
					csEncrypt.FlushFinalBlock();

					aResult = msEncrypt.ToArray();
				}
			}
		}

		return aResult;
	}

	public static byte[] Decrypt(byte[] key, byte[] cipherText)
	{
		byte[] output = null;

		using (var myAes = Aes.Create())
		{
			myAes.Key = key;
			myAes.IV = new byte[16];

			ICryptoTransform decryptor =
				myAes.CreateDecryptor(myAes.Key, myAes.IV);
	
			using (var memoryStream = new MemoryStream(cipherText))
			{
				using (var cryptoStream =
					new CryptoStream(
						memoryStream, decryptor, CryptoStreamMode.Read))
				{
					// Padding keeps the plaintext no longer than the ciphertext, so a buffer of
					// the ciphertext's length is large enough.
					var buffer = new byte[cipherText.Length];

					// With throwOnEndOfStream false, ReadAtLeast returns the real number of
					// decrypted bytes, and only that many are copied out.
					var count = cryptoStream.ReadAtLeast(buffer, buffer.Length, false);
					output = new byte[count];
					Array.Copy (buffer, output, count);
				}
			}
		}

		return output;
	}

	public static string Decrypt(byte[] key, string cipherText)
	{
		string plainText = null;

		using (var myAes = Aes.Create())
		{
			myAes.Key = key;
			myAes.IV = new byte[16];

			ICryptoTransform decryptor =
				myAes.CreateDecryptor(myAes.Key, myAes.IV);
	
			using (var memoryStream = new MemoryStream(HexStringToBytes(cipherText)))
			{
				using (var cryptoStream =
					new CryptoStream(
						memoryStream, decryptor, CryptoStreamMode.Read))
				{
					using (var streamReader = new StreamReader(cryptoStream))
					{
						plainText = streamReader.ReadToEnd();
					}
				}
			}
		}

		return plainText;
	}

	// md5 32位加密
	public static string MD5(string strText, bool upperOrLower = true)
	{
		MD5 strMd5 = new MD5CryptoServiceProvider();
		// The string's bytes come from Encoding.Default, while MD5Password hashes UTF-8 bytes, so
		// the two can give different digests for non-ASCII text.
		byte[] result = strMd5.ComputeHash(System.Text.Encoding.Default.GetBytes(strText));
		return BytesToHexString(result, upperOrLower);
	}
	
	// Password的加密函数方法
	public static string MD5Password(string source)
	{
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] data = System.Text.Encoding.UTF8.GetBytes(source);
		
		byte[] md5Data = md5.ComputeHash(data, 0, data.Length);
		md5.Clear();
		
		string result = BytesToHexString (md5Data, true);
		result = result.PadLeft (32, '0');
		
		return result;
	}
	
	// 对文件进行md5加密
	public static string MD5File(string filename, bool upperOrLower = false)
	{   
		try 
		{
			FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read);
			MD5 md5 = new MD5CryptoServiceProvider();
			// The whole file is hashed, read from its start to its end.
			byte[] retVal = md5.ComputeHash(file);
			file.Close();
			
			return BytesToHexString (retVal, upperOrLower);
		}
		catch (Exception ex) 
		{
			// Any failure, such as a missing file, is rethrown as a plain Exception that keeps
			// only the original message.
			throw new Exception("md5file() fail, error:" + ex.Message);
		} 
	} 
}
