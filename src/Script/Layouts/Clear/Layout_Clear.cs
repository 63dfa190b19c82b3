/*
 * Runs the clear screen. When the layout becomes active, it hides the banner ad and moves all five
 * buttons out of place. It then fades a full white background away over 2 seconds and shows either
 * the "True" or the "Nomal" button group, depending on the static trueFlag. Each button gets a
 * click handler that returns to the title, opens the store page, or resets progress and starts a
 * new run. One frame later ButtonWait brings the buttons back, using the shared buttons list,
 * which therefore has to be built first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Layout_Clear : L3_LayoutController
{
	/// <summary>
	/// Static and true by default, so it carries over between activations until other code changes
	/// it.
	/// </summary>
	public static bool trueFlag = true;

	/// <summary>
	/// Filled at the start of OnActiveLayout and read later by ButtonWait.
	/// </summary>
	private List<Transform> buttons;

	public override IEnumerator OnActiveLayout()
	{
		AdController.HideBanner();
		buttons = new List<Transform>
		{
			FindTransform("True/ToTitleButton"),
			FindTransform("True/ToReviewButton"),
			FindTransform("Nomal/ToTopButton"),
			FindTransform("Nomal/ToTansakuButton"),
			FindTransform("Nomal/ToReviewButton")
		};
		foreach (var item in buttons)
		{
			// y = -800 keeps the buttons away from their final place until ButtonWait moves them
			// to y = -415.
			item.localPosition = new Vector3(item.localPosition.x, -800f, -1f);
		}

		SpriteRenderer whiteOut = Find("WhiteBG").GetComponent<SpriteRenderer>();
		// The background starts fully opaque so the fade begins from solid white.
		whiteOut.color = new Color(1f, 1f, 1f, 1f);
		Show("WhiteBG");
		AddAnimationTask("BGWhite", 2f, 0f, 0f, 0f, 1f, 0f, L3_Easing.Linear, delegate
		{
		}, delegate
		{
		}, delegate(float a)
		{
			// The animated value is written as the white alpha, so the background goes from solid
			// to see-through as the task runs.
			whiteOut.color = new Color(1f, 1f, 1f, a);
		}, delegate
		{
		});

		// Only the chosen group is made active, but handlers are still registered on buttons in
		// both groups below.
		if (trueFlag)
		{
			base.transform.Find("True").gameObject.SetActive(true);
			base.transform.Find("Nomal").gameObject.SetActive(false);
		}
		else
		{
			base.transform.Find("True").gameObject.SetActive(false);
			base.transform.Find("Nomal").gameObject.SetActive(true);
		}

		L3_ClickEvent.SetOnClickEvent(Find("True/ToTitleButton"), delegate
		{
			ChangeLayout("Layout_Title");
		});
		L3_ClickEvent.SetOnClickEvent(Find("True/ToTitleButton"), delegate
		{
			ChangeLayout("Layout_Title");
		});

		L3_ClickEvent.SetOnClickEvent(Find("Nomal/ToTopButton"), delegate
		{
			ChangeLayout("Layout_Title");
		});
		// Marks every FlagModel key as set, clears FlagModel2 and the items, and sets StartFlag
		// again. The saved room is set to "Entry", so EscapeGameManager.Initialize loads that room
		// and Layout_Game reads secondFlag as true.
		L3_ClickEvent.SetOnClickEvent(Find("Nomal/ToTansakuButton"), delegate
		{
			Debug.Log("クリア状態にする");
			foreach (FlagModel.Key key in Enum.GetValues(typeof(FlagModel.Key)))
			{
				Debug.Log(key);
				FlagModel.SetFlag(key, true);
			}
			FlagModel2.AllDelete();
			ItemModel.AllDelete();
			FlagModel2.SetFlag(FlagModel2.Key.StartFlag, true);
			UserData.SetRoomName("Entry");
			Layout_Game.secondFlag = true;
			Layout_Title.GameStart();
		});
		L3_ClickEvent.SetOnClickEvent(Find("True/ToReviewButton"), delegate
		{
			Application.OpenURL(URL.GetStoreURL());
		});
		L3_ClickEvent.SetOnClickEvent(Find("Nomal/ToReviewButton"), delegate
		{
			Application.OpenURL(URL.GetStoreURL());
		});

		// Waits one frame before starting the delayed button reveal.
		yield return null;
		StartCoroutine(ButtonWait());
	}

	/// <summary>
	/// Timeline from the start: at 4 s the buttons move to y = -415 with alpha 0, they fade in over
	/// 1 s, and the banner comes back at about 6 s.
	/// </summary>
	private IEnumerator ButtonWait()
	{
		yield return new WaitForSeconds(4f);
		foreach (var item in buttons)
		{
			item.localPosition = new Vector3(item.localPosition.x, -415f, -1f);
			item.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0);
		}
		AddAnimationTask("Animation1", 1f, 0f, 0f, 0f, 0f, 1f, L3_Easing.Linear, delegate
		{
		}, delegate
		{
		}, delegate (float a)
		{
			foreach (var item in buttons)
			{
				item.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, a);
			}
		}, delegate
		{
		});
		yield return new WaitForSeconds(2f);
		AdController.ShowBanner();
	}
}
