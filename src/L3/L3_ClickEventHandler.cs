using System;
using UnityEngine;

/// <summary>
/// タップを受けて登録された処理を呼ぶ（L3_ClickEvent が付ける）
/// </summary>
public class L3_ClickEventHandler : MonoBehaviour
{
	[NonSerialized] internal Action clickAction;
	[NonSerialized] internal Action pressAction;
	[NonSerialized] internal Action releaseAction;
	[NonSerialized] internal bool clickSound;
	[NonSerialized] internal bool pressSound;
	[NonSerialized] internal bool releaseSound;

	void OnMouseDown()
	{
		Run(pressAction, pressSound);
	}

	void OnMouseUp()
	{
		Run(releaseAction, releaseSound);
	}

	void OnMouseUpAsButton()
	{
		Run(clickAction, clickSound);
	}

	static void Run(Action action, bool sound)
	{
		if (action == null) return;
		if (sound) L3_ClickEvent.PlayTapSound();
		action();
	}
}
