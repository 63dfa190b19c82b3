/*
 * Turns Unity's mouse messages on this object's collider into the stored press, release and click
 * actions; a click plays the tap sound first when clickSound is set.
 */
using System;
using UnityEngine;

/// <summary>
/// タップを受けて登録された処理を呼ぶ（L3_ClickEvent が付ける）
/// </summary>
public class L3_ClickEventHandler : MonoBehaviour
{
	internal Action clickAction;
	internal Action pressAction;
	internal Action releaseAction;
	internal bool clickSound;

	void OnMouseDown()
	{
		if (pressAction != null) pressAction();
	}

	void OnMouseUp()
	{
		if (releaseAction != null) releaseAction();
	}

	void OnMouseUpAsButton()
	{
		if (clickAction == null) return;
		if (clickSound) L3_ClickEvent.PlayTapSound();
		clickAction();
	}
}
