/*
 * Main game screen. On activation it shows the banner, sets the static TF, initializes
 * EscapeGameManager, reads secondFlag from the saved StartFlag, starts the coin counter and loops
 * the BGM. It also wires the debug, hint, clear and test buttons and the five item bag slots. Its
 * static helpers redraw the bag and its selection highlight through TF.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Layout_Game : L3_LayoutController
{
	public static bool secondFlag = false;
	private static SpriteRenderer itemSprite;

	public override IEnumerator OnActiveLayout()
	{
		AdController.ShowBanner();
		// Must be set before Initialize, which calls UpdateItemBagView, and that method reads TF.
		TF = transform;
		Find("EscapeGameManager").GetComponent<EscapeGameManager>().Initialize();
		// Read after Initialize, so a reset there (allDeleteFlag) is already reflected.
		secondFlag = FlagModel2.GetFlag(FlagModel2.Key.StartFlag);
		Find("Header/CoinCount").GetComponent<CoinCountUpdater>().StartUpdate();

		L3_Sound.PlayBGM(Resources.Load("Global/Sound/tw063") as AudioClip, true, 0.4f);

		L3_ClickEvent.SetOnClickEvent(Find("Debug"), delegate
		{
			ChangeLayout("DebugRoom");
		});

		L3_ClickEvent.SetOnClickEvent(Find("Header/Hint_Button"), delegate
		{
			Layout_Hint.page = 1;
			ChangeLayout("Layout_Hint");
		});

		L3_ClickEvent.SetOnClickEvent(Find("ToClearButton"), delegate
		{
			ChangeLayout("Layout_Clear");
		});

		L3_ClickEvent.SetOnClickEvent(Find("ToStoryButton"), delegate
		{
			EscapeGameManager.StartEvent(new EventData[]{
				new EventData()
				{
					data= "StartStory,test",
					clickWaitFlag=false
				},
			});
		});

		// Two click-wait lines: the first shows text, a click shows the second, and another click
		// ends the event and hides TapText.
		L3_ClickEvent.SetOnClickEvent(Find("tuto1"), delegate
		{
			EscapeGameManager.StartEvent(new EventData[]{
				new EventData()
				{
					data="TextView,一体はここはどこだというの,マリー,hohoemi",
					clickWaitFlag=true
				},
				new EventData()
				{
					data="TextView,なんてね,マリー,warai",
					clickWaitFlag=true
				},
			});
		});
		L3_ClickEvent.SetOnClickEvent(Find("tuto2"), delegate
		{
			Popup_TutoRial2.View();
			ItemModel.ItemBagOutPut();
		});
		L3_ClickEvent.SetOnClickEvent(Find("tetu"), delegate
		{
			// A single non-waiting line, so the item is added and the event ends in the same call.
			EscapeGameManager.StartEvent(new EventData[]{
				new EventData()
				{
					data= "GetItem,Tetsunobou1",
					clickWaitFlag=false
				},
				});
		});
		SelectedItemBagClickEvent();
		yield return null;
	}

	private void SelectedItemBagClickEvent()
	{
		// Slots 0 to 4; the copy gives each handler its own slot number.
		for (var i = 0; i <= 4; i++)
		{
			int i_copy = i;
			L3_ClickEvent.SetOnClickEvent(Find("ItemBag/Coliders/item" + i_copy), delegate
			{
				EscapeGameManager.SelectedItemBag(i_copy);
			}, true);
		}
	}
	/// <summary>
	/// アイテム等をクリックして選択中にする
	/// </summary>
	/// <param name="itemBagNumebr"></param>
	public static void SelectedItemBag(int itemBagNumebr)
	{
		// Clears every highlight, then turns on only the given slot's highlight.
		for (int i = 0; i < ItemModel.itemBagMaxCount; i++)
		{
			TF.Find("ItemBag/Selected/item" + i).gameObject.SetActive(false);
		}
		TF.Find("ItemBag/Selected/item" + itemBagNumebr).gameObject.SetActive(true);
	}

	public static void UpdateItemBagView()
	{
		for (int i = 0; i < ItemModel.itemBagMaxCount; i++)
		{
			// An empty string marks a free slot; filled slots load the "get_" sprite named by the
			// item's imageName.
			if (ItemModel.GetItemBag()[i] == string.Empty)
			{
				TF.Find("ItemBag/Item/item" + i).gameObject.SetActive(false);
			}
			else
			{
				TF.Find("ItemBag/Item/item" + i).gameObject.SetActive(true);
				itemSprite = TF.Find("ItemBag/Item/item" + i).gameObject.GetComponent<SpriteRenderer>();
				itemSprite.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Image/Item/get_" + ItemSetting.GetItemData(ItemModel.GetItemBag()[i]).imageName);
			}
		}
	}

	public static void AllNoSelecetd()
	{
		for (int i = 0; i < ItemModel.itemBagMaxCount; i++)
		{
			TF.Find("ItemBag/Selected/item" + i).gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Set in OnActiveLayout; all static helpers here depend on it.
	/// </summary>
	public static Transform TF = null;
}
