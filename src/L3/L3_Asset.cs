/*
 * Loads assets from the L3Asset folder under Resources; LoadPrefab casts with as, so an asset that
 * is not a GameObject yields null.
 */
using System;
using UnityEngine;

/// <summary>
/// L3Asset フォルダ（Resources）のアセット読み込み
/// </summary>
public static class L3_Asset
{
	const string Folder = "L3Asset/";

	public static UnityEngine.Object Load(string name, Type type)
	{
		return Resources.Load(Folder + name, type);
	}

	public static GameObject LoadPrefab(string name)
	{
		return Resources.Load(Folder + name) as GameObject;
	}
}
