/*
 * Static hub for the escape game, set up by Initialize when Layout_Game becomes active. It can
 * wipe saved progress, restores the saved room (or "Entry"), and wires the click target that moves
 * events forward. Rooms are prefabs loaded by name and placed under RoomParent; each known name
 * runs its controller's Initialize and sets the header label. Events are arrays of EventData lines
 * in the form "command,arg,...": lines without clickWaitFlag run one after another, and a
 * click-wait line pauses until OnClickEvent resumes. All state is static, and the static methods
 * depend on TF and escapeGameManager, which Initialize sets.
 */
using UnityEngine;
using TMPro;
using System;

public class EscapeGameManager : L3_MonoBehaviour
{
	/// <summary>
	/// The active instance, used by the static methods to queue tasks and find child objects.
	/// </summary>
	private static EscapeGameManager escapeGameManager;
	public static string nowRoomString;

	private static GameObject roomGO;
	private static Transform roomTF;
	private static Transform TF;
	private static int selectedItemNumber;    //選択中のアイテム欄の現在位置
	public static string selectedItemID;        //選択中のアイテムのID
	private static TextMeshPro roomName;
	private static TextMeshPro conpleteCoin;     //コンプリートまでのコインの数
	/// <summary>
	/// Set for 0.5 s after a room change starts, so ChangeRoom calls in that window are dropped.
	/// </summary>
	private static bool changeRoomFlag = false;
	public static bool allDeleteFlag = false;

	/// <summary>
	/// The event being played, and the index of its current line.
	/// </summary>
	private static EventData[] allEventData;
	private static int eventStep;
	/// <summary>
	/// Command of the last line run; IsEventEnd uses it to decide whether to hide TapText.
	/// </summary>
	private static string eventName;

	private static SpriteRenderer charaSprite;
	/// <summary>
	/// Last bag item selected; selecting the same item again opens its detail popup instead of
	/// re-highlighting it.
	/// </summary>
	private static string putSelectedItemID;

	public void Initialize()
	{
		// One-shot reset. It clears items, flags, StartFlag and the saved room, then turns itself
		// off. Because the room name becomes empty, the check below falls back to "Entry".
		if (allDeleteFlag)
		{
			Debug.Log("全削除");
			ItemModel.AllDelete();
			FlagModel.AllDelete();
			FlagModel2.SetFlag(FlagModel2.Key.StartFlag, false);
			UserData.SetRoomName(string.Empty);
			allDeleteFlag = false;
		}

		
		//最初はギャラリー開ける
		UserData.SetGalleryImageEnable(1);
		//ゲームは始まった
		UserData.SetGameStarFlag(1);
		// The bag model is initialized before the view reads it; the view in turn needs
		// Layout_Game.TF to be set already.
		ItemModel.Initialize();
		Layout_Game.UpdateItemBagView();
		// TF and the header texts must be set before SetRoomPrefab and CompleteSet, which look up
		// objects under TF.parent and write roomName.
		TF = transform;
		roomName = TF.parent.Find("Header/NowPoint/TextMeshPro").GetComponent<TextMeshPro>();
		conpleteCoin = TF.parent.Find("Header/ForComplete/CoinNumber").GetComponent<TextMeshPro>();
		if (UserData.GetRoomName() == string.Empty)
		{
			nowRoomString = "Entry";
		}
		else
		{
			nowRoomString = UserData.GetRoomName();
		}
		escapeGameManager = this;
		SetRoomPrefab(nowRoomString);
		//クリア報酬コイン設定
		CompleteSet();

		//テキスト出力とかでクリックしたときのイベント
		L3_ClickEvent.SetOnClickEvent(transform.Find("EventClickTarget"), delegate
		{
			OnClickEvent();
		}, true);
	}

	/// <summary>
	/// 指定したゲーム内画面を設定する
	/// </summary>
	public static void SetRoomPrefab(string roomString)
	{
		Debug.Log(roomString + "roomString");
		// Loads the prefab by name through L3_Asset, so roomString must match a loadable asset. It
		// is parented under RoomParent and scaled to z = 0.1.
		roomGO = UnityEngine.Object.Instantiate(L3_Asset.Load(roomString, typeof(GameObject)) as GameObject);
		roomTF = roomGO.transform;
		roomTF.parent = TF.parent.Find("RoomParent");
		roomTF.localScale = new Vector3(1f, 1f, 0.1f);
		roomTF.localPosition = new Vector3(0, 0, 0);
		Debug.Log(roomGO + "roomGO");
		// The room is saved as soon as it loads, so a later Initialize restores it.
		UserData.SetRoomName(roomString);

        // Each known name runs its own controller's Initialize and sets the header text. A name
        // not listed here gets neither, and the header keeps its previous text.
        if (roomString == "Corridor1")
        {
            roomTF.GetComponent<Corridor1Controller>().Initialize();
            roomName.text = "廊下1";
        }
        else if (roomString == "Corridor2")
        {
            roomTF.GetComponent<Corridor2Controller>().Initialize();
            roomName.text = "廊下2";
        }
        else if (roomString == "Corridor2_Closet")
        {
            roomTF.GetComponent<Corridor2_ClosetController>().Initialize();
            roomName.text = "廊下2";
        }
        else if (roomString == "Corridor3")
        {
            roomTF.GetComponent<Corridor3Controller>().Initialize();
            roomName.text = "廊下3";
        }
        else if (roomString == "Corridor4")
        {
            roomTF.GetComponent<Corridor4Controller>().Initialize();
            roomName.text = "廊下4";
        }
        else if (roomString == "Corridor5")
        {
            roomTF.GetComponent<Corridor5Controller>().Initialize();
            roomName.text = "廊下5";
        }
        else if (roomString == "ChildRoom")
        {
            roomTF.GetComponent<ChildRoomController>().Initialize();
            roomName.text = "子供部屋";
        }
        else if (roomString == "Study")
        {
            roomTF.GetComponent<StudyController>().Initialize();
            roomName.text = "書斎";
        }
        else if (roomString == "Living")
        {
            roomName.text = "居間";
            roomTF.GetComponent<LivingController>().Initialize();
        }
        else if (roomString == "FujinRoom")
        {
            roomTF.GetComponent<FujinRoomController>().Initialize();
            roomName.text = "夫人の部屋";
        }
        else if (roomString == "HostRoom")
        {
            roomTF.GetComponent<HostRoomController>().Initialize();
            roomName.text = "主人の部屋";
        }
        else if (roomString == "Corridor5_Revease")
        {
            roomTF.GetComponent<Corridor5_ReveaseController>().Initialize();
            roomName.text = "廊下5";
        }
        else if (roomString == "Loft")
        {
            roomTF.GetComponent<LoftController>().Initialize();
            roomName.text = "屋根裏";
        }
        else if (roomString == "Corridor1_Reverse")
        {
            roomTF.GetComponent<Corridor1_ReverseController>().Initialize();
            roomName.text = "廊下1";
        }
        else if (roomString == "Entry")
        {
            roomTF.GetComponent<EntryController>().Initialize();
            roomName.text = "玄関";
        }
        else if (roomString == "EntranceWineCellar")
        {
            roomTF.GetComponent<EntranceWineCellarController>().Initialize();
            roomName.text = "玄関";
        }
        else if (roomString == "WineCellar")
        {
            roomTF.GetComponent<WineCellarController>().Initialize();
            roomName.text = "ワインセラー";
        }
    }

    /// <summary>
    /// 別の部屋に移動する
    /// </summary>
    public static void ChangeRoom(string roomString)
	{
		// This is cleared even when the change is dropped by the guard below.
		PopupAnimationController.extentionOpenFlag = false;
		// Example: calls at 0 s and 0.3 s mean the second one returns here; a call at 0.6 s goes
		// through, because the 0.5 s wait task has cleared the flag.
		if (changeRoomFlag)
		{
			return;
		}
		escapeGameManager.AddWaitTask("ChangeRoom", 0.5f, null, delegate
		{
			changeRoomFlag = false;
		});
		changeRoomFlag = true;
		// roomGO is reassigned by SetRoomPrefab inside the callback below, so the old room is kept
		// in this copy in order to destroy it.
		var roomGO_copy = roomGO;
		var blackOut1 = TF.parent.Find("RoomParent/BlackOut1").GetComponent<SpriteRenderer>();
		var blackOut2 = TF.parent.Find("RoomParent/BlackOut2").GetComponent<SpriteRenderer>();
		blackOut2.color = new Color(0, 0, 0, 0);
		// Fades BlackOut1 in over 0.2 s. On completion it hides BlackOut1, destroys the old room,
		// builds the new one, and sets BlackOut2 to opaque black.
		escapeGameManager.AddAnimationTask("ChangeRoomAnimation1", 0.2f, 0, 0, 0, 0, 1, L3_Easing.Linear, delegate
		{
		}, delegate
		{
		}, delegate (float a)
		{
			blackOut1.color = new Color(0, 0, 0, a);
		}, delegate
		{
			blackOut1.color = new Color(0, 0, 0, 0);

			UnityEngine.Object.Destroy(roomGO_copy);
			SetRoomPrefab(roomString);
			blackOut2.color = new Color(0, 0, 0, 1);
		});
		// Drives the alpha of BlackOut2, whose completion step above has set it to 1 after the
		// swap.
		escapeGameManager.AddAnimationTask("ChangeRoomAnimation1", 0.2f, 0, 0, 0, 1, 0, L3_Easing.Linear, delegate
		{
		}, delegate
		{
		}, delegate (float a)
		{
			blackOut2.color = new Color(0, 0, 0, a);
		}, delegate
		{
		});
	}

	/// <summary>
	/// イベント開始
	/// </summary>
	/// <param name="eventData"></param>
	public static void StartEvent(params EventData[] eventData)
	{
		// Needs at least one line, because eventData[0] is read at once; an empty array throws
		// there.
		eventStep = 0;
		allEventData = eventData;
		EventOneLine(eventData[0]);
	}



	/// <summary>
	/// イベントを一段階進める
	/// </summary>
	/// <param name="oneLineEventData"></param>
	private static void EventOneLine(EventData oneLineEventData)
	{
		// Fields are split on commas, so a TextView text ends at its first comma. For example,
		// "GetItem,Tetsunobou1" gives UserGetItem("Tetsunobou1"). An unknown command does nothing,
		// but the sequence still moves on.
		var splited = oneLineEventData.data.Split(',');
		eventName = splited[0];
		switch (splited[0])
		{
			case "GetItem":
				Debug.Log("アイテムを取得" + splited[1]);
				ItemModel.UserGetItem(splited[1]);
				break;
			case "LostItem":
				Debug.Log("アイテムをなくした" + splited[1]);
				ItemModel.UserLostItem(int.Parse(splited[1]));
				break;
			case "GetCoin":
				Debug.Log("コインを取得" + splited[1]);
				CoinModel.UserGetCoin(int.Parse(splited[1]));
				break;
			case "TextView":
				Debug.Log("セリフ出力================================");
				TextView(splited);
				break;
			case "StartStory":
				Debug.Log("ストーリー開始================================");
				StartStoryOn(splited[1]);
				break;
			case "changeLayout":
				Debug.Log("ストーリー開始================================");
				ChangeLayoutEvent(splited);
				break;
		}

		// A click-wait line stops the chain and enables EventClickTarget. Otherwise the next line
		// runs right away by recursion, so a run of non-wait lines finishes within one call.
		if (oneLineEventData.clickWaitFlag)
		{
			escapeGameManager.transform.Find("EventClickTarget").gameObject.SetActive(true);
		}
		else
		{
			eventStep++;
			if (IsEventEnd())
			{
				return;
			}
			EventOneLine(allEventData[eventStep]);
		}

	}

	/// <summary>
	/// Wired to EventClickTarget in Initialize; it resumes the event after a click-wait line.
	/// </summary>
	private void OnClickEvent()
	{
		Debug.Log("OnclickEvent実行");
		eventStep++;
		if (IsEventEnd())
		{
			return;
		}
		EventOneLine(allEventData[eventStep]);
	}

	private static bool IsEventEnd()
	{
		Debug.Log(eventStep + "eventStep      " + allEventData.Length + " allEventData.Length");
		// Ends once eventStep has passed the last index. For a two-line event, the second click
		// makes eventStep 2, and 3 > 2 ends it, turning off the click target and, after a
		// TextView, the text box.
		if (eventStep + 1 > allEventData.Length)
		{
			escapeGameManager.transform.Find("EventClickTarget").gameObject.SetActive(false);
			if (eventName == "TextView")
			{
				escapeGameManager.transform.parent.Find("TapText").gameObject.SetActive(false);
			}
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// テキスト出力
	/// </summary>
	/// <param name="splited"></param>
	private static void TextView(string[] splited)
	{
		Debug.Log("セリフ内容:" + splited[1]);
		Debug.Log("トゥルーにする" + TF);
		TF.parent.Find("TapText").gameObject.SetActive(true);
		TF.parent.Find("TapText/TextDetail").GetComponent<TextMeshPro>().text = splited[1];
		if (splited.Length >= 4)
		{
			Debug.Log("誰が:" + splited[2]);
			Debug.Log("表情:" + splited[3]);
			TF.parent.Find("TapText/CharaName").GetComponent<TextMeshPro>().text = splited[2];
			charaSprite = TF.parent.Find("TapText/CharaImage").gameObject.GetComponent<SpriteRenderer>();
			if (splited[2] == "マリー")
			{
				charaSprite.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Image/TapText/Mary/" + splited[3]);
			}
			else if (splited[2] == "レオーネ")
			{
				charaSprite.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Image/TapText/Reone/" + splited[3]);
			}
			else if (splited[2] == "???")
			{
				charaSprite.sprite = null;
			}
		}

		Debug.Log("トゥルーになってる" + TF.parent.Find("TapText").gameObject.activeSelf);
	}

	/// <summary>
	/// ストーリー開始
	/// </summary>
	/// <param name="storyID"></param>
	private static void StartStoryOn(string storyID)
	{
		StoryController.StartStory(storyID);
		// Expects StartStory to have placed an object named "Story(Clone)" under the layout root,
		// and initializes it.
		L3_LayoutRoot.lyaoutRootObject.transform.Find("Story(Clone)").GetComponent<StoryController>().Initialize();
	}

	/// <summary>
	/// アイテムバッグのを選択する
	/// </summary>
	/// <param name="bagNumber"></param>
	public static void SelectedItemBag(int bagNumber)
	{
		// An empty slot is ignored. Example: tapping slot 2 that holds X highlights it; tapping
		// any slot holding X again opens X's detail popup (closing an open one first) and leaves
		// the highlight unchanged.
		if (string.IsNullOrEmpty(ItemModel.GetItemBag()[bagNumber]))
		{
			Debug.Log("何もはいってない");
			return;
		}

		selectedItemNumber = bagNumber;
		selectedItemID = ItemModel.GetItemBag()[bagNumber];
		if (selectedItemID == putSelectedItemID)
		{
			Debug.Log("ポップアップだします");
			if (Popup_ItemGet.viewFlag)
			{
				Popup_ItemGet.Hide();
			}
			Popup_ItemGet.View(putSelectedItemID, true);
			return;
		}
		putSelectedItemID = selectedItemID;
		Debug.Log(selectedItemNumber + "番の" + selectedItemID + "を選択中");
		Layout_Game.SelectedItemBag(bagNumber);
	}

	/// <summary>
	/// ポップアップでアイテムゲットを出す
	/// </summary>
	public static void ItemGetPopUp(string itemID, int itemBagItemNumber)
	{
		// Shows the item-get popup and redraws the bag.
		Popup_ItemGet.View(itemID, false);

		Layout_Game.UpdateItemBagView();
	}

	public static void ChangeLayoutEvent(string[] splited)
	{
		// splited[1] names the target layout.
		L3_LayoutController.ChangeLayout(splited[1], false);
	}

	/// <summary>
	/// アイテムの使用
	/// </summary>
	/// <param name="itemID"></param>
	public static void CompositionStart(string itemID)
	{
		// Without a selected bag item nothing happens. If the selected item and itemID combine,
		// both are removed, the result is added and shown in a popup, and all highlights are
		// cleared; otherwise itemID's own explain popup opens.
		if (string.IsNullOrEmpty(selectedItemID))
		{
			Debug.Log("ここ？");
			return;
		}
		if (ItemModel.IsCompostionItem(selectedItemID, itemID))
		{
			Debug.Log("合体します" + selectedItemID + "itemID" + itemID);
			ItemModel.UserLostItemByID(selectedItemID);
			ItemModel.UserLostItemByID(itemID);
			ItemModel.UserGetItem(ItemModel.GetCompostionItem(selectedItemID, itemID));
			Layout_Game.UpdateItemBagView();
			Popup_ItemGet.Hide();
			Popup_ItemGet.View(ItemModel.GetCompostionItem(selectedItemID, itemID), false);
			Layout_Game.AllNoSelecetd();
		}
		else
		{
			//合体出来ないやつだよ
			ItemSetting.GetItemData(itemID).clickExplainActionPopup();
		}
	}

	static public void CompleteSet()
	{
		// Writes ConpleteJurge's count to the header. The first time it is 0, a popup and sound
		// play once, and CoinConplete is stored so later calls only switch the header to the
		// complete view.
		conpleteCoin.text = string.Empty + CoinModel.ConpleteJurge();
		if (CoinModel.ConpleteJurge() == 0 && !FlagModel3.GetFlag(FlagModel3.Key.CoinConplete))
		{
			Popup_CoinConplete.View();
			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hintcoin") as AudioClip, 0.4f);

			FlagModel3.SetFlag(FlagModel3.Key.CoinConplete, true);
			TF.parent.Find("Header/ForComplete").gameObject.SetActive(false);
			TF.parent.Find("Header/CoinComplete").gameObject.SetActive(true);
		}else if (FlagModel3.GetFlag(FlagModel3.Key.CoinConplete))
		{
			Debug.Log(TF);
			TF.parent.Find("Header/ForComplete").gameObject.SetActive(false);
			TF.parent.Find("Header/CoinComplete").gameObject.SetActive(true);
		}
	}
}
