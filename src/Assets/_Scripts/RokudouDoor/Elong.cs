/*
 * Holds a long only in encrypted form. Each instance encodes the value's decimal text with
 * L3_Blowfish under its own random six-digit key, and Value decodes and parses it on every read.
 */
using UnityEngine;
using MiniJSON;

/// <summary>
/// Elong型(Int型)
/// </summary>
public class Elong {
	string codeKey;

	string codedValue;

	/// <summary>
	/// 初期値のセット
	/// </summary>
	public Elong(long firstValue=0) {
		codeKey = string.Empty + Random.Range (100000, 999999);
		codedValue = L3_Blowfish.GetWebclapBlowfishEncodedText (string.Empty + firstValue, codeKey);
	}

	/// <summary>
	/// 現在の値
	/// </summary>
	public long Value {
		get { return long.Parse (L3_Blowfish.GetWebclapBlowfishDecodedText (codedValue, codeKey)); }
		set { codedValue = L3_Blowfish.GetWebclapBlowfishEncodedText (string.Empty + value, codeKey); }
	}
}
