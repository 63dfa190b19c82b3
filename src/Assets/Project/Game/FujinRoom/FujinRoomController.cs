/*
 * Runs one escape-game room. Initialize first reapplies saved progress flags to the scene: it
 * hides items already taken, shows things already placed, and opens puzzles already solved. It
 * then registers click handlers on child transforms, found by path. Those handlers open and close
 * popups through PopupAnimationController, grant or consume items, play sounds, start dialogue
 * events, and set the same flags the restore block reads on the next visit. The four digit fields
 * are shared by the dial handlers, the restore block and JurgeNumber. KaigaAnimation chains into
 * ItemFallAnimation to drop the iron plate and record FallIronPrate.
 */
using UnityEngine;
using TMPro;

public class FujinRoomController : L3_MonoBehaviour {

/// <summary>
/// Digit shown on the first ring-box dial. All four fields start at 0 on a new instance. The dial
/// handlers change them, JurgeNumber reads and resets them, and the restore block presets them when
/// the puzzle is already solved.
/// </summary>
private int oneNumber;
private int twoNumber;
private int threeNumber;
private int fourNumber;
    //アニメーションカウント
    private int animCount;
    /// <summary>
    /// Must run before any click can do anything, because it is the only place handlers are
    /// registered. Restore steps come first so the scene matches stored progress before input is
    /// wired.
    /// </summary>
    public void Initialize(){

		// The story starts only while the Story4 flag is clear.
		if(!FlagModel.GetFlag(FlagModel.Key.Story4)){
			StoryController.StartStory("Story4");
		}

		// Hides the coin when Coin4 is set. The pickup handler below sets that flag, so a coin
		// taken once stays hidden on later visits.
		if(FlagModel3.GetFlag(FlagModel3.Key.Coin4)){
			transform.Find("coin_fujin").gameObject.SetActive(false);
		}

		L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), ()=>{
			EscapeGameManager.ChangeRoom("Corridor1_Reverse");
		}, false);

		// Coin pickup hides the coin, adds one coin, sets Coin4 and plays a sound. The get-coin
		// popup shows only when ConpleteJurge returns a nonzero value; CompleteSet is called
		// either way.
		L3_ClickEvent.SetOnClickEvent(transform.Find("coin_fujin"), ()=>{
			transform.Find("coin_fujin").gameObject.SetActive(false);
			CoinModel.UserGetCoin(1);
			FlagModel3.SetFlag(FlagModel3.Key.Coin4, true);
			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hintcoin") as AudioClip, 0.4f);
			if (CoinModel.ConpleteJurge()!=0)
			{
				Popup_GetCoin.View();
			}
			EscapeGameManager.CompleteSet();
		}, false);

		// Each check from here to the #region line repeats the object changes that a handler
		// further down makes when it sets the same flag. Saved progress therefore shows up in the
		// scene after a reload.
		if(FlagModel.GetFlag(FlagModel.Key.GetNeedleCossionFlow))
        {
			transform.Find("NeedleCossion").gameObject.SetActive(false);
			transform.Find("Extention/ExtentionNeedle/ExtentionNeedleCosstion").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.GetTomeguFlowFlow))
		{
			transform.Find("Extention/ExtentionSisyuu/TomeguFlow").gameObject.SetActive(false);
		}

		if(FlagModel.GetFlag(FlagModel.Key.OutKaigaFlow))
        {
			transform.Find("Extention/ExtentionKaiga/KaigaOut").gameObject.SetActive(false);
			transform.Find("OutKaigaBG").gameObject.SetActive(true);

		}

		if(FlagModel.GetFlag(FlagModel.Key.GetRedRingFlow))
        {
			transform.Find("Extention/ExtentionRing/ringBaseOpen/redRing").gameObject.SetActive(false);

		}

		// Plate has fallen but not been taken: show the floor copy and hide the copy inside the
		// painting popup. The GetIronPrate check that follows hides both once the plate is picked
		// up.
		if(FlagModel.GetFlag(FlagModel.Key.FallIronPrate)&&!FlagModel.GetFlag(FlagModel.Key.GetIronPrate))
        {
			transform.Find("ironPrate").gameObject.SetActive(true);
			transform.Find("Extention/ExtentionKaiga/ironPrate").gameObject.SetActive(false);
        }

		if(FlagModel.GetFlag(FlagModel.Key.GetIronPrate))
        {
			transform.Find("ironPrate").gameObject.SetActive(false);
			transform.Find("Extention/ExtentionKaiga/ironPrate").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.UseDriverFlowInFujin))
		{
			transform.Find("Extention/ExtentionIronPrate/Ita").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.UseIronPrate))
		{
			transform.Find("Extention/ExtentionIronPrate/Borad").gameObject.SetActive(true);
		}
		if(FlagModel.GetFlag(FlagModel.Key.UseRedFlow))
		{
			transform.Find("Extention/ExtentionRingBox/red").gameObject.SetActive(true);
		}
		if(FlagModel.GetFlag(FlagModel.Key.UseBlueFlow))
		{
			transform.Find("Extention/ExtentionRingBox/blue").gameObject.SetActive(true);
		}
		// Both rings are placed: show the dials and the OK button. This matches what the ring-box
		// handler does when the second ring goes in.
		if(FlagModel.GetFlag(FlagModel.Key.UseBlueFlow)&&FlagModel.GetFlag(FlagModel.Key.UseRedFlow))
		{
			transform.Find("Extention/ExtentionRingBox/Komados").gameObject.SetActive(true);
			transform.Find("Extention/ExtentionRingBox/Resize/OK").gameObject.SetActive(true);
		}
		// Must stay after the check above. When the puzzle is solved it hides the OK button that
		// the two-ring check may have just shown, and it opens the jewel compartment.
		if(FlagModel.GetFlag(FlagModel.Key.SoluitionRingBoxFlow))
		{
			transform.Find("Extention/ExtentionRingBox/Resize/OK").gameObject.SetActive(false);
			transform.Find("Extention/ExtentionRingBox/JuelBGOpen").gameObject.SetActive(true);
		}
		if(FlagModel.GetFlag(FlagModel.Key.GetKeyxFlow))
		{
			transform.Find("Extention/ExtentionRingBox/JuelBGOpen/key").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.Nejiwaku))
		{
			transform.Find("Extention/ExtentionIronPrate/nejiwaku").gameObject.SetActive(false);
			transform.Find("Extention/ExtentionTana/Borad").gameObject.SetActive(false);
		}
		#region 棚


		// Clicks on the dimmed backdrop only write a log line; the popup stays open.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionTana/blackAlpha"), () =>
		{

			Debug.Log("枠外");

		}, false);
		// Flavour dialogue is skipped while FlagModel2 StartFlag is set. Most talk-only handlers
		// below use the same gate.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionTana/tanaColider"), () =>
		{
			if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				return;
			}
			if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				// Each data string is a comma-separated command name followed by its arguments.
				// TextView lines carry text, speaker and expression; GetItem carries an item id.
				// Every step here waits for a click.
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,まあ、お洒落なお部屋！\nどんな人が暮らしていたんだろう？,マリー,warai"), clickWaitFlag = true },
										new EventData { data = ("TextView,この部屋の持ち主である夫人は、\nとても素敵な方でした。,レオーネ,warai"), clickWaitFlag = true });

			}
		}, true);
		#endregion

		#region ニードルクッション
		// Opens the needle popup. The matching close button below calls Hide on the same
		// controller.
		L3_ClickEvent.SetOnClickEvent(transform.Find("NeedleColider"), () =>
		{
			transform.Find("Extention/ExtentionNeedle").GetComponent<PopupAnimationController>().View();

		}, false);

		// Bed click only starts dialogue, and only while StartFlag is clear; it changes no flags.
		L3_ClickEvent.SetOnClickEvent(transform.Find("BedColider"), () =>
		{
			if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,ふかふかで良いニオイする！,マリー,nikoniko"), clickWaitFlag = true },
										new EventData { data = ("TextView,なんだかとっても安心する……,マリー,nigaWarai"), clickWaitFlag = true },
										new EventData { data = ("TextView,こんな所で寝てしまっていいんですか？,レオーネ,hohoemi"), clickWaitFlag = true },
										new EventData { data = ("TextView,早く起きないと、ちょっかいを\n出してしまいますよ？,レオーネ,joke"), clickWaitFlag = true });

			}
		}, false);

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionNeedle/peke"), () =>
		{
			transform.Find("Extention/ExtentionNeedle").GetComponent<PopupAnimationController>().Hide();

		}, false);

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionNeedle/blackAlpha"), () =>
		{

			Debug.Log("枠外");

		}, false);

		// Clicking the needle popup body gives description lines only when StartFlag is clear.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionNeedle"), () =>
		{
			if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				return;
			}
			if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,立派な糸立てね。\n色がいっぱいで綺麗！,マリー,hohoemi"), clickWaitFlag = true },
										new EventData { data = ("TextView,お嬢さんもお裁縫が好きなんですね。,レオーネ,warai"), clickWaitFlag = true },
										new EventData { data = ("TextView,うん！\nおばあちゃんに習ってるんだ！,マリー,warai"), clickWaitFlag = true });

			}
		}, false);

		// Item pickup pattern, also used for the ring, the plate and the key. If
		// ItemModel.IsEnableGet returns false, a popup shows and nothing else changes. Otherwise
		// the item is granted, dialogue plays, both scene copies are hidden and
		// GetNeedleCossionFlow is set for the restore block.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionNeedle/ExtentionNeedleCosstion"), () =>
		{
			if (!ItemModel.IsEnableGet())
			{
				Popup_EnableGetPopup.View();

				return;
			}

			EscapeGameManager.StartEvent(new EventData { data = ("GetItem,NeedleCossion"), clickWaitFlag = true });
			EscapeGameManager.StartEvent(new EventData { data = ("TextView,このニードルクッション、\nフワフワしてて可愛い！,マリー,warai"), clickWaitFlag = true },
									new EventData { data = ("TextView,針も付いてないようですし、\n持っていてもいいですよ。,レオーネ,hohoemi"), clickWaitFlag = true });

			transform.Find("NeedleCossion").gameObject.SetActive(false);
			FlagModel.SetFlag(FlagModel.Key.GetNeedleCossionFlow,true);
			transform.Find("Extention/ExtentionNeedle/ExtentionNeedleCosstion").gameObject.SetActive(false);
		}, false);
		#endregion

		#region 糸巻き
		L3_ClickEvent.SetOnClickEvent(transform.Find("sisyuuColider"), () =>
		{
			transform.Find("Extention/ExtentionSisyuu").GetComponent<PopupAnimationController>().View();

		}, false);
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSisyuu/peke"), () =>
		{
			transform.Find("Extention/ExtentionSisyuu").GetComponent<PopupAnimationController>().Hide();

		}, false);
		// Unlike the other pickups, this one does not check ItemModel.IsEnableGet before granting
		// Tomegu. It hides the thread object and sets GetTomeguFlowFlow, which the restore block
		// reads.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSisyuu/TomeguFlow"), () =>
		{
			EscapeGameManager.StartEvent(new EventData { data = ("GetItem,Tomegu"), clickWaitFlag = true });
			EscapeGameManager.StartEvent(new EventData { data = ("TextView,わっ、すっぽ抜けちゃった！,マリー,odoroki"), clickWaitFlag = true },
						new EventData { data = ("TextView,何をやっているんですか。\n気をつけてくださいね？,レオーネ,komari"), clickWaitFlag = true });

			transform.Find("Extention/ExtentionSisyuu/TomeguFlow").gameObject.SetActive(false);
			FlagModel.SetFlag(FlagModel.Key.GetTomeguFlowFlow, true);

		}, false);
		#endregion

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSisyuu"), () =>
		{
			if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				return;
			}
			if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,綺麗な刺繍…可愛い♪,マリー,withWarai"), clickWaitFlag = true },
										new EventData { data = ("TextView,いいなぁ。\nなんだか欲しくなっちゃった。,マリー,nigaWarai"), clickWaitFlag = true },
										new EventData { data = ("TextView,持って行っても、きっと怒られないと思いますよ。,レオーネ,tere"), clickWaitFlag = true });

			}
		}, false);

		#region 絵　陶器

		// Opens the painting popup. The painting and plate handlers below act inside it.
		L3_ClickEvent.SetOnClickEvent(transform.Find("KaigaColider"), () =>
		{
			transform.Find("Extention/ExtentionKaiga").GetComponent<PopupAnimationController>().View();

		}, false);
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKaiga/peke"), () =>
		{
			transform.Find("Extention/ExtentionKaiga").GetComponent<PopupAnimationController>().Hide();

		}, false);
			L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKaiga/blackAlpha"), () =>
		{

			Debug.Log("枠外");

		}, false);

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKaiga"), () =>
		{
			if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,絵がいっぱいの素敵なお部屋ね,マリー,hohoemi"), clickWaitFlag = true },
										new EventData { data = ("TextView,この部屋の夫人は、絵画が大変お好きな方でした…,レオーネ,joke"), clickWaitFlag = true },
										new EventData { data = ("TextView,その人は…どんな人だったの？,マリー,tere"), clickWaitFlag = true },
										new EventData { data = ("TextView,お嬢さんのように、可憐に笑う人でしたよ。,レオーネ,hohoemi"), clickWaitFlag = true });

			}
		}, false);

		// The first click removes the painting, shows the hidden-shelf background and sets
		// OutKaigaFlow. Later clicks close the painting popup and open the ring popup instead.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKaiga/KaigaColider"), () =>
		{
			if (FlagModel.GetFlag(FlagModel.Key.OutKaigaFlow))
			{
				transform.Find("Extention/ExtentionKaiga").GetComponent<PopupAnimationController>().Hide();
				transform.Find("Extention/ExtentionRing").GetComponent<PopupAnimationController>().View();
			}
			else
			{
				transform.Find("Extention/ExtentionKaiga/KaigaOut").gameObject.SetActive(false);
				transform.Find("OutKaigaBG").gameObject.SetActive(true);
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/picture") as AudioClip, 0.4f);
				FlagModel.SetFlag(FlagModel.Key.OutKaigaFlow, true);
				

				// This return comes after the flag is set and the objects are switched. While
				// StartFlag is set, only the dialogue is skipped; the state change still happens.
				if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
				{
					return;
				}

				EscapeGameManager.StartEvent(new EventData { data = ("TextView,わわ！ここだけ絵が外れるよ？,マリー,odoroki"), clickWaitFlag = true },
										new EventData { data = ("TextView,どうやら隠し棚のようですね。,レオーネ,odoroki"), clickWaitFlag = true });
			}
		}, false);
		#endregion

		#region 指輪

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRing/peke"), () =>
		{
			transform.Find("Extention/ExtentionRing").GetComponent<PopupAnimationController>().Hide();

		}, false);
		// Opening the ring base only activates the object. No flag records it.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRing/colider"), () =>
		{
			transform.Find("Extention/ExtentionRing/ringBaseOpen").gameObject.SetActive(true);

		}, false);

		// After the red ring is taken, a click on the open base says nothing is left. Before that,
		// it does nothing. Both cases are skipped while StartFlag is set.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRing/ringBaseOpen"), () =>
		{
			if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				return;
			}
			if (FlagModel.GetFlag(FlagModel.Key.GetRedRingFlow) && !FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,もう何も無いみたい。,マリー,hohoemi"), clickWaitFlag = true });
			}
		}, false);

		// Red ring pickup. It follows the IsEnableGet pattern, hides the ring and sets
		// GetRedRingFlow so the restore block keeps it hidden.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRing/ringBaseOpen/redRing"), () =>
		{
			if (!ItemModel.IsEnableGet())
			{
				Popup_EnableGetPopup.View();

				return;
			}

			EscapeGameManager.StartEvent(new EventData { data = ("GetItem,redRing"), clickWaitFlag = true });
			EscapeGameManager.StartEvent(new EventData { data = ("TextView,綺麗な赤い指輪！\nでも、私には縁がないんだろうな。,マリー,warai"), clickWaitFlag = true },
									new EventData { data = ("TextView,そんな事はありません。\nどれ、手を出してごらんなさい。,レオーネ,hohoemi"), clickWaitFlag = true },
									new EventData { data = ("TextView,？,マリー,komari"), clickWaitFlag = true },
									new EventData { data = ("TextView,いつかお嬢さんにも素敵な人ができると思います……,レオーネ,joke"), clickWaitFlag = true },
									new EventData { data = ("TextView,これは、その為の予行演習です。,レオーネ,tere"), clickWaitFlag = true },
									new EventData { data = ("TextView,……。,マリー,tere"), clickWaitFlag = true },
									new EventData { data = ("TextView,この程度で顔を赤くするなんて、\n本当に可愛い人だ,レオーネ,joke"), clickWaitFlag = true });

			transform.Find("Extention/ExtentionRing/ringBaseOpen/redRing").gameObject.SetActive(false);
			FlagModel.SetFlag(FlagModel.Key.GetRedRingFlow, true);
		}, false);
		#endregion

		#region アニメーション付き鉄板
		// Until FallIronPrate is set, each click starts the shake sequence. Once the plate has
		// fallen, the click only gives a description line.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKaiga/Kaiga2Colider"), () =>
		{
			if (!FlagModel.GetFlag(FlagModel.Key.FallIronPrate))
			{
				KaigaAnimation();
			}
			else
			{
				if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
				{
					EscapeGameManager.StartEvent(new EventData { data = ("TextView,綺麗なお花が描いてあるわ。,マリー,hohoemi"), clickWaitFlag = true });

				}
			}

		}, false);
		// Floor plate pickup grants ironBoard and sets GetIronPrate. The restore block then hides
		// both copies of the plate.
		L3_ClickEvent.SetOnClickEvent(transform.Find("ironPrate"), () =>
		{
			if (!ItemModel.IsEnableGet())
			{
				Popup_EnableGetPopup.View();
				return;
			}

			EscapeGameManager.StartEvent(new EventData { data = ("GetItem,ironBoard"), clickWaitFlag = true });

			transform.Find("ironPrate").gameObject.SetActive(false);

			FlagModel.SetFlag(FlagModel.Key.GetIronPrate, true);
		}, false);

		// Opens the shelf popup. From there the colliders below switch to the iron-plate popup or
		// the ring-box popup.
		L3_ClickEvent.SetOnClickEvent(transform.Find("TanaColider"), () =>
		{
			transform.Find("Extention/ExtentionTana").GetComponent<PopupAnimationController>().View();
		}, false);

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionTana/peke"), () =>
		{
			transform.Find("Extention/ExtentionTana").GetComponent<PopupAnimationController>().Hide();

		}, false);
		#endregion

		// Swaps popups: the shelf popup closes and the iron-plate popup opens on the same click.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionTana/colider"), () =>
		{
			transform.Find("Extention/ExtentionTana").GetComponent<PopupAnimationController>().Hide();
			transform.Find("Extention/ExtentionIronPrate").GetComponent<PopupAnimationController>().View();


		}, false);
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionIronPrate/peke"), () =>
		{
			transform.Find("Extention/ExtentionIronPrate").GetComponent<PopupAnimationController>().Hide();

		}, false);
		// Steps through the iron-plate puzzle by flag. First, with driver selected, the boards
		// come off and UseDriverFlowInFujin is set. Next, any click removes the screw frame and
		// sets Nejiwaku. Last, with ironBoard selected, the board is placed. Example: a click with
		// driver takes branch one; on the next click branch one's flag test fails, so branch two
		// runs whatever is selected.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionIronPrate/colider"), () =>
		{
			Debug.Log(EscapeGameManager.selectedItemID);
			if (EscapeGameManager.selectedItemID == "driver"&&	!FlagModel.GetFlag(FlagModel.Key.UseDriverFlowInFujin))
			{
				transform.Find("Extention/ExtentionIronPrate/Ita").gameObject.SetActive(false);
				// The driver leaves the inventory here only when UseDriverFlow is already set;
				// otherwise the player keeps it.
				if(FlagModel.GetFlag(FlagModel.Key.UseDriverFlow))
                {
					ItemModel.UserLostItemByID("driver");
					Layout_Game.AllNoSelecetd();

				}
				// Refreshes the bag display so any item removal is visible.
				Layout_Game.UpdateItemBagView();


				FlagModel.SetFlag(FlagModel.Key.UseDriverFlowInFujin,true);
				if(FlagModel.GetFlag(FlagModel.Key.UseDriverFlow))
                {
					ItemModel.UserLostItemByID("driver");
				}
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/Wooden boards") as AudioClip, 0.4f);
				//効果音
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,わあっ、すごいレオーネ！\n大工さんみたいね！,マリー,warai"), clickWaitFlag = true },
				new EventData { data = ("TextView,昔はよく、壁に開いた穴を塞いでましたから。,レオーネ,warai"), clickWaitFlag = true });

			}
			else if (FlagModel.GetFlag(FlagModel.Key.UseDriverFlowInFujin)&&	!FlagModel.GetFlag(FlagModel.Key.Nejiwaku))
			{ 
				transform.Find("Extention/ExtentionIronPrate/nejiwaku").gameObject.SetActive(false);
				transform.Find("Extention/ExtentionTana/Borad").gameObject.SetActive(false);
				FlagModel.SetFlag(FlagModel.Key.Nejiwaku, true);
			}
			else if (EscapeGameManager.selectedItemID == "ironBoard" && !FlagModel.GetFlag(FlagModel.Key.UseIronPrate)&& FlagModel.GetFlag(FlagModel.Key.Nejiwaku))
            {
				transform.Find("Extention/ExtentionIronPrate/Borad").gameObject.SetActive(true);
				ItemModel.UserLostItemByID("ironBoard");
				Layout_Game.UpdateItemBagView();
				Layout_Game.AllNoSelecetd();

				FlagModel.SetFlag(FlagModel.Key.UseIronPrate, true);
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip, 0.4f);

				EscapeGameManager.StartEvent(new EventData { data = ("TextView,お嬢さん、この板はここに使うものでしょう。,レオーネ,warai"), clickWaitFlag = true },
				new EventData { data = ("TextView,わあ、すごいレオーネ！\nよくわかったね！,マリー,warai"), clickWaitFlag = true });

			}
			else
			{
				// Fallback hint picked by progress. Example: driver used and plate not yet placed
				// gives the second message. All hints are skipped while StartFlag is set.
				if (!FlagModel.GetFlag(FlagModel.Key.UseDriverFlowInFujin) && !FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
				{
					EscapeGameManager.StartEvent(new EventData { data = ("TextView,簡単に外せそうな気がするが……。,レオーネ,defa"), clickWaitFlag = true });

				}
				else if (FlagModel.GetFlag(FlagModel.Key.UseDriverFlowInFujin)&& !FlagModel.GetFlag(FlagModel.Key.UseIronPrate) && !FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
				{
					EscapeGameManager.StartEvent(new EventData { data = ("TextView,なんだか、不自然な窪みがあるわ。,マリー,komari"), clickWaitFlag = true });

				}
				else if (FlagModel.GetFlag(FlagModel.Key.UseDriverFlowInFujin) && FlagModel.GetFlag(FlagModel.Key.UseIronPrate) && !FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
				{
					EscapeGameManager.StartEvent(new EventData { data = ("TextView,これ、どういう意味だろう……。,マリー,komari"), clickWaitFlag = true });

				}

			}
		}, false);
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionTana/ringColider"), () =>
		{
			transform.Find("Extention/ExtentionTana").GetComponent<PopupAnimationController>().Hide();
			transform.Find("Extention/ExtentionRingBox").GetComponent<PopupAnimationController>().View();
		}, false);
		// Ring-box handler. It does nothing once RingSet is set. The both-rings check runs before
		// placement, so RingSet is only set on a click after both rings are already in. Example:
		// placing red, then blue, shows the dials on the blue click; RingSet is set on the next
		// click.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/Colider"), () =>
		{
			if(FlagModel.GetFlag(FlagModel.Key.RingSet))
            {
				return;
            }

			if (FlagModel.GetFlag(FlagModel.Key.UseRedFlow)&& FlagModel.GetFlag(FlagModel.Key.UseBlueFlow))
			{
				transform.Find("Extention/ExtentionRingBox/Komados").gameObject.SetActive(true);
				FlagModel.SetFlag(FlagModel.Key.RingSet,true);
			}
			else if(!FlagModel.GetFlag(FlagModel.Key.UseRedFlow) && !FlagModel.GetFlag(FlagModel.Key.UseBlueFlow)|| (!FlagModel.GetFlag(FlagModel.Key.UseRedFlow) || !FlagModel.GetFlag(FlagModel.Key.UseBlueFlow)))
			{
				EscapeGameManager.StartEvent(new EventData { data = ("TextView,どうやら指輪ケースのようです。,レオーネ,hohoemi"), clickWaitFlag = true });
			}

			// Places the selected red ring only if it isn't placed yet. The sound and the message
			// depend on whether blue is already in. On completion the dials and OK are shown, the
			// same as in the restore block.
			if (EscapeGameManager.selectedItemID == "redRing" && !FlagModel.GetFlag(FlagModel.Key.UseRedFlow))
			{
				ItemModel.UserLostItemByID("redRing");
				transform.Find("Extention/ExtentionRingBox/red").gameObject.SetActive(true);
				Layout_Game.UpdateItemBagView();
				Layout_Game.AllNoSelecetd();

				FlagModel.SetFlag(FlagModel.Key.UseRedFlow, true);

				if (FlagModel.GetFlag(FlagModel.Key.UseBlueFlow))
				{
					L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/discovery") as AudioClip, 0.4f);

					EscapeGameManager.StartEvent(new EventData { data = ("TextView,ほら、綺麗におさまったわ！,マリー,warai"), clickWaitFlag = true });
					transform.Find("Extention/ExtentionRingBox/Resize/OK").gameObject.SetActive(true);
					transform.Find("Extention/ExtentionRingBox/Komados").gameObject.SetActive(true);

				}
				else
				{

					L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip, 0.4f);

					EscapeGameManager.StartEvent(new EventData { data = ("TextView,わたしの持ってる指輪、\nこのケースにぴったりね！,マリー,warai"), clickWaitFlag = true });
				}

			}
			else if (EscapeGameManager.selectedItemID == "blueRing" && !FlagModel.GetFlag(FlagModel.Key.UseBlueFlow))
			{
				ItemModel.UserLostItemByID("blueRing");
				transform.Find("Extention/ExtentionRingBox/blue").gameObject.SetActive(true);
				Layout_Game.UpdateItemBagView();
				Layout_Game.AllNoSelecetd();

				FlagModel.SetFlag(FlagModel.Key.UseBlueFlow, true);

				if (FlagModel.GetFlag(FlagModel.Key.UseRedFlow))
				{
					L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/discovery") as AudioClip, 0.4f);

					EscapeGameManager.StartEvent(new EventData { data = ("TextView,ほら、綺麗におさまったわ！,マリー,warai"), clickWaitFlag = true });
					transform.Find("Extention/ExtentionRingBox/Resize/OK").gameObject.SetActive(true);
					transform.Find("Extention/ExtentionRingBox/Komados").gameObject.SetActive(true);

				}
				else
				{
					L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip, 0.4f);

					EscapeGameManager.StartEvent(new EventData { data = ("TextView,わたしの持ってる指輪、\nこのケースにぴったりね！,マリー,warai"), clickWaitFlag = true });

				}
			}


		}, true);
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/peke"), () =>
		{
			transform.Find("Extention/ExtentionRingBox").GetComponent<PopupAnimationController>().Hide();
		}, false);

		#region 数字パズル

		//転がせ
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/Komados/Komado1"), () =>
		{
			if (FlagModel.GetFlag(FlagModel.Key.SoluitionRingBoxFlow))
			{
				return;
			}

			oneNumber++;

			if (oneNumber == 10)
			{
				oneNumber = 0;
			}
			transform.Find("Extention/ExtentionRingBox/Komados/Komado1/1").GetComponent<TextMeshPro>().text = "" + oneNumber;

		}, true);

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/Komados/Komado2"), () =>
		{
			if (FlagModel.GetFlag(FlagModel.Key.SoluitionRingBoxFlow))
			{
				return;
			}

			twoNumber++;

			if (twoNumber == 10)
			{
				twoNumber = 0;
			}
			transform.Find("Extention/ExtentionRingBox/Komados/Komado2/2").GetComponent<TextMeshPro>().text = "" + twoNumber;

		}, true);

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/Komados/Komado3"), () =>
		{
			if (FlagModel.GetFlag(FlagModel.Key.SoluitionRingBoxFlow))
			{
				return;
			}

			threeNumber++;

			if (threeNumber == 10)
			{
				threeNumber = 0;
			}
			transform.Find("Extention/ExtentionRingBox/Komados/Komado3/3").GetComponent<TextMeshPro>().text = "" + threeNumber;

		}, true);

		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/Komados/Komado4"), () =>
		{
			if (FlagModel.GetFlag(FlagModel.Key.SoluitionRingBoxFlow))
			{
				return;
			}

			fourNumber++;

			if (fourNumber == 10)
			{
				fourNumber = 0;
			}
			transform.Find("Extention/ExtentionRingBox/Komados/Komado4/4").GetComponent<TextMeshPro>().text = "" + fourNumber;

		}, true);

		// When the puzzle is already solved, the fields and dial texts are set to the combination
		// JurgeNumber accepts, so the opened box shows matching dials after a reload.
		if(FlagModel.GetFlag(FlagModel.Key.SoluitionRingBoxFlow))
        {
			oneNumber = 3;
			twoNumber = 5;
			threeNumber = 6;
			fourNumber = 8;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado1/1").GetComponent<TextMeshPro>().text = "" + oneNumber;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado2/2").GetComponent<TextMeshPro>().text = "" + twoNumber;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado3/3").GetComponent<TextMeshPro>().text = "" + threeNumber;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado4/4").GetComponent<TextMeshPro>().text = "" + fourNumber;
		}

			// OK checks the current dial values; see JurgeNumber.
			L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/Resize/OK"), () =>
		{
			JurgeNumber();
		}, true);


		#endregion

		#region 鍵

		// Key pickup, with the IsEnableGet check. It grants key2, hides the key and sets
		// GetKeyxFlow for the restore block.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/JuelBGOpen/key"), () =>
		{
			if (!ItemModel.IsEnableGet())
			{
				Popup_EnableGetPopup.View();

				return;
			}

			EscapeGameManager.StartEvent(new EventData { data = ("GetItem,key2"), clickWaitFlag = true });
			EscapeGameManager.StartEvent(new EventData { data = ("TextView,中に鍵が入っていたわ！,マリー,warai"), clickWaitFlag = true },
									new EventData { data = ("TextView,これでどこかが開くはずです。\n探してみましょう,レオーネ,hohoemi"), clickWaitFlag = true });

			transform.Find("Extention/ExtentionRingBox/JuelBGOpen/key").gameObject.SetActive(false);
			FlagModel.SetFlag(FlagModel.Key.GetKeyxFlow, true);
		}, true);

		// Once the key is taken, clicks on the open compartment say nothing is left. This is
		// skipped while StartFlag is set.
		L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionRingBox/JuelBGOpen"), () =>
		{
			if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
			{
				if(FlagModel.GetFlag(FlagModel.Key.GetKeyxFlow))
                {
					EscapeGameManager.StartEvent(new EventData { data = ("TextView,もう何も無いみたい。,マリー,hohoemi"), clickWaitFlag = true });

				}
			}
		}, true);

		#endregion

	}

	/// <summary>
	/// Compares the four dial fields with 3, 5, 6 and 8. On a match it hides OK, opens the jewel
	/// compartment, persists SoluitionRingBoxFlow and plays success dialogue. Otherwise it plays a
	/// miss sound, gives retry dialogue and sets all four fields back to 0.
	/// </summary>
	private void JurgeNumber()
	{
		if (oneNumber == 3 && twoNumber == 5 && threeNumber == 6 && fourNumber == 8)
		{
			transform.Find("Extention/ExtentionRingBox/Resize/OK").gameObject.SetActive(false);
			transform.Find("Extention/ExtentionRingBox/JuelBGOpen").gameObject.SetActive(true);
			FlagModel.SetFlag(FlagModel.Key.SoluitionRingBoxFlow, true);

			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/success") as AudioClip, 0.4f);

			EscapeGameManager.StartEvent(new EventData { data = ("TextView,やったぁ！,マリー,withWarai"), clickWaitFlag = true },
					new EventData { data = ("TextView,流石ですね、お嬢さん,レオーネ,hohoemi"), clickWaitFlag = true });
		}
		else
		{
			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hazure") as AudioClip, 0.4f);

			EscapeGameManager.StartEvent(new EventData { data = ("TextView,んうう、違うのかなぁ……。,マリー,komari"), clickWaitFlag = true },
					new EventData { data = ("TextView,お嬢さん、もう一度挑戦してみましょう。,レオーネ,hohoemi"), clickWaitFlag = true });

			oneNumber = 0;
			twoNumber = 0;
			threeNumber = 0;
			fourNumber = 0;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado1/1").GetComponent<TextMeshPro>().text = "" + oneNumber;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado2/2").GetComponent<TextMeshPro>().text = "" + oneNumber;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado3/3").GetComponent<TextMeshPro>().text = "" + oneNumber;
			transform.Find("Extention/ExtentionRingBox/Komados/Komado4/4").GetComponent<TextMeshPro>().text = "" + oneNumber;

		}
	}
	/// <summary>
	/// Starts a Shake animation task that gets -2 and 2 as its start and height values, with
	/// QuinticJump easing. Each value r it reports becomes the z rotation of KaigaShake.
	/// </summary>
	public void KaigaAnimation()
	{
		Debug.Log("アニメきた");
		var height = 2f;
		var startPos = -2f;
		//画像をブルブルさせる
		AddAnimationTask("Shake", 0.15f, 0f, 0f, 0f, startPos, height, L3_Easing.QuinticJump,
		() =>
		{
			
		},
		() => {
		
		}, (r) => {
			// Uses eulerAngles, so r replaces the rotation rather than adding to it.
			transform.Find("Extention/ExtentionKaiga/KaigaShake").eulerAngles = new Vector3(0f, 0f, r);
		}, () => {
			// Counts runs. Runs 1 and 2 start the shake again; the third resets the counter,
			// levels the painting at rotation 0 and starts the fall.
			animCount++;
			if (animCount < 3)
			{
				KaigaAnimation();
			}
			else
			{
				animCount = 0;
				startPos = 0;
				transform.Find("Extention/ExtentionKaiga/KaigaShake").eulerAngles = new Vector3(0f, 0f, startPos);
				ItemFallAnimation();
			}
		});
	}

	/// <summary>
	/// Starts a Fall task with values 1.65 and -2.8 and QuarticIn easing. Each reported r becomes
	/// the local y of the popup's plate, at fixed x -1.85 and z -1.
	/// </summary>
	public void ItemFallAnimation()
	{
		//画像を下に落とす
		AddAnimationTask("Fall", 1f, 0f, 0f, 0f, 1.65f, -2.8f, L3_Easing.QuarticIn,
		() =>
		{

			
		},
		() => {

		}, (r) => {
			// The x and z values are fixed, so only the height of the plate changes during the
			// fall.
			transform.Find("Extention/ExtentionKaiga/ironPrate").localPosition = new Vector3(-1.85f, r, -1f);
		}, () => {

			// When the fall ends, the popup copy is hidden and the floor copy is shown.
			// FallIronPrate is then set, which stops the shake in the painting handler and drives
			// the restore check for a fallen plate.
			transform.Find("Extention/ExtentionKaiga/ironPrate").gameObject.SetActive(false);

			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/discovery") as AudioClip, 0.4f);
			EscapeGameManager.StartEvent(new EventData { data = ("TextView,あれ？\n何か落ちたみたい。,マリー,hohoemi"), clickWaitFlag = true });

			transform.Find("ironPrate").gameObject.SetActive(true);
			FlagModel.SetFlag(FlagModel.Key.FallIronPrate,true);
		});
	}

}
