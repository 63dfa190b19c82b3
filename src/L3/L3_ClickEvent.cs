/*
 * Attaches tap callbacks to a GameObject through its first L3_ClickEventHandler, adding that
 * handler on first use and a BoxCollider if the object has no collider. Each setter overwrites one
 * action slot, so a later call replaces the earlier callback for that object.
 */
using System;
using UnityEngine;

/// <summary>
/// オブジェクトのタップに処理を登録する（flag が true ならタップ音を鳴らす）
/// </summary>
public static class L3_ClickEvent
{
	const int TapSoundChannel = 3;

	public static void SetOnClickEvent(GameObject clickObj, Action okAction, bool flag = false)
	{
		L3_ClickEventHandler handler = GetHandler(clickObj);
		handler.clickAction = okAction;
		handler.clickSound = flag;
	}

	public static void SetOnClickEvent(Transform clickObj, Action okAction, bool flag = false)
	{
		SetOnClickEvent(clickObj.gameObject, okAction, flag);
	}

	public static void SetOnPressEvent(GameObject clickObj, Action okAction, bool flag)
	{
		// flag is not read here; only click actions can play the tap sound.
		GetHandler(clickObj).pressAction = okAction;
	}

	public static void SetOnReleaseEvent(GameObject clickObj, Action okAction, bool flag)
	{
		GetHandler(clickObj).releaseAction = okAction;
	}

	internal static void PlayTapSound()
	{
		// The clip is loaded from L3Asset on every tap and always plays on SE channel 3, cutting
		// off whatever that channel had.
		L3_Sound.PlaySE(L3_Asset.Load("SE_Tap", typeof(AudioClip)) as AudioClip, TapSoundChannel, 1f);
	}

	// ハンドラを取得（無ければ付ける）。当たり判定が無ければ BoxCollider を付ける
	static L3_ClickEventHandler GetHandler(GameObject clickObj)
	{
		if (clickObj.GetComponents<Collider>().Length == 0)
		{
			clickObj.AddComponent<BoxCollider>();
		}
		L3_ClickEventHandler[] handlers = clickObj.GetComponents<L3_ClickEventHandler>();
		if (handlers.Length > 0) return handlers[0];
		return clickObj.AddComponent<L3_ClickEventHandler>();
	}
}
