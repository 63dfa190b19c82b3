/*
 * Keeps a string only as L3_Blowfish-encoded text under a random six-digit key made per instance.
 * Setting Value re-encodes it, and reading decodes it.
 */
using System;


public class Estring {
	string codeKey;

	string codedValue;

	/// <summary>
	/// 初期値のセット
	/// </summary>
	public Estring(string firstValue = "") {
		codeKey = string.Empty + UnityEngine.Random.Range (100000, 999999);
		codedValue = L3_Blowfish.GetWebclapBlowfishEncodedText (firstValue, codeKey);
	}

	/// <summary>
	/// 現在の値
	/// </summary>
	public string Value {
		get { return L3_Blowfish.GetWebclapBlowfishDecodedText (codedValue, codeKey); }
		set { codedValue = L3_Blowfish.GetWebclapBlowfishEncodedText (value, codeKey); }
	}
}
