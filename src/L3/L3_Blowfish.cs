/*
 * Encrypts text to Base64 and decrypts Base64 back to text with BouncyCastle's Blowfish in ECB
 * mode with PKCS7 padding. Both public methods go through Run, which builds a fresh cipher from
 * the UTF-8 key bytes on each call, and both return an empty string for null or empty input.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

/// <summary>
/// Blowfish（ECB, PKCS7）による暗号化・復号。暗号文は Base64 の文字列
/// </summary>
public static class L3_Blowfish
{
	public static string GetWebclapBlowfishEncodedText(string text, string key)
	{
		if (string.IsNullOrEmpty(text)) return string.Empty;
		byte[] coded = Run(true, Encoding.UTF8.GetBytes(text), key);
		return Convert.ToBase64String(coded);
	}

	public static string GetWebclapBlowfishDecodedText(string text, string key)
	{
		if (string.IsNullOrEmpty(text)) return string.Empty;
		byte[] plain = Run(false, Convert.FromBase64String(text), key);
		return Encoding.UTF8.GetString(plain);
	}

	static byte[] Run(bool encrypt, byte[] input, string key)
	{
		var cipher = new PaddedBufferedBlockCipher(new BlowfishEngine(), new Pkcs7Padding());
		cipher.Init(encrypt, new KeyParameter(Encoding.UTF8.GetBytes(key)));
		return cipher.DoFinal(input);
	}
}
