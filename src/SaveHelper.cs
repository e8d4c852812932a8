/*
 * Provides string helpers for save data: XML serialization of any type and symmetric encryption of
 * the resulting text. Encrypt turns UTF-8 text into Base64 ciphertext and Decrypt reverses it.
 * Both derive the same key from the hash field, so hash must stay unchanged for earlier saves to
 * remain readable.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;

public static class SaveHelper
{
	#region Serialize
	public static string Serialize<T>(this T toSerialize)
	{
		// XmlSerializer handles only the public members of T, and T needs a parameterless
		// constructor.
		XmlSerializer xml = new XmlSerializer(typeof(T));
		StringWriter writer = new StringWriter();

		xml.Serialize(writer, toSerialize);
		return writer.ToString();
	}
	#endregion

	#region Deserialize
	public static T Deserialize<T>(this string toDeserialize)
	{
		XmlSerializer xml = new XmlSerializer(typeof(T));
		StringReader reader = new StringReader(toDeserialize);
		return (T)xml.Deserialize(reader);
	}
	#endregion

	#region Encryption/Decryption
	//Encryption and Decryption
	//Encrypt
	public static string Encrypt(string input)
	{	
		var inputArray = UTF8Encoding.UTF8.GetBytes(input);
		using (var md5 = new MD5CryptoServiceProvider())
		{
			// The key is the 16-byte MD5 digest of hash, which TripleDES takes as a two-key key;
			// ECB mode uses no IV, so equal input always gives equal ciphertext.
			using (var tdes = new TripleDESCryptoServiceProvider()
			{
				Key = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(hash)),
				Mode = CipherMode.ECB,
				Padding = PaddingMode.PKCS7
			})
			{
				var transform = tdes.CreateEncryptor();
				var resultArray = transform.TransformFinalBlock(inputArray, 0, inputArray.Length);
				return Convert.ToBase64String(resultArray, 0, resultArray.Length);
			}
		}
	}

	//Decrypt
	public static string Decrypt(string input)
	{
		// Throws FormatException on text that is not Base64; decrypting with another key usually
		// fails on the padding.
		var inputArray = Convert.FromBase64String(input);
		using (var md5 = new MD5CryptoServiceProvider())
		{
			using (var tdes = new TripleDESCryptoServiceProvider()
			{
				Key = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(hash)),
				Mode = CipherMode.ECB,
				Padding = PaddingMode.PKCS7
			})
			{
				var transform = tdes.CreateDecryptor();
				var resultArray = transform.TransformFinalBlock(inputArray, 0, inputArray.Length);
				return UTF8Encoding.UTF8.GetString(resultArray);
			}
		}
	}
	#endregion



	//Hashcode for encryption and decryption
	private static string hash = "YOUR_SAVE_ENCRYPTION_KEY";

}
