/*
 * Sets up the living room and wires up its clicks. Initialize first restores object visibility
 * from saved flags, so items already taken stay hidden and puzzles already solved stay solved. It
 * then binds handlers that take items, open and close the zoomed Extention popups, and apply the
 * selected bag item to puzzles. Each handler writes the same flags Initialize reads, so a flag and
 * its restore block must change together. The fire-screen puzzle needs the white cloth and the
 * match in either order, and whichever is used second sets FireFlow and swaps in the patterned
 * cloth.
 */
using UnityEngine;
using UnityEngine.UI;
public class LivingController : L3_MonoBehaviour
{
	/// <summary>
	/// Set true by the last callback CushionUp passes to AddAnimationTask and false by
	/// CushionDown's, so it tracks which of the two tweens last reached that callback rather than
	/// the click itself.
	/// </summary>
	bool cushionMove;

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Initialize () {
		// Each block below hides a pickup already collected or shows a puzzle result already
		// reached, so re-entering the room rebuilds the saved state.
		if(FlagModel.GetFlag(FlagModel.Key.GetRedWoodFlow)){
			this.transform.Find("woodBoard").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.GetMatchFlow)){
			this.transform.Find("marchFrow").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.GetlongRodFlow)){
			this.transform.Find("longRodFrow").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.UseWhiteClothFlow)){
			this.transform.Find("Extention/ExtentionScreen/WakuInExtention/clothInExtention").gameObject.SetActive(true);
			this.transform.Find("Screen/cloth").gameObject.SetActive(true);
		}
		// Runs after the cloth block, so a lit fire hides Screen/cloth even when the block above
		// just showed it; clothInExtention stays visible until FireFlow below replaces it.
		if(FlagModel.GetFlag(FlagModel.Key.UseMatchFlow)){
			this.transform.Find("Screen/cloth").gameObject.SetActive(false);
			this.transform.Find("Extention/ExtentionScreen/fireInExtention").gameObject.SetActive(true);
			this.transform.Find("FireplaceAnime").gameObject.SetActive(true);
		}
		if(FlagModel.GetFlag(FlagModel.Key.OpenSmallBoxFlow)){
			this.transform.Find("Extention/ExtentionSmallBox/smallBoxSabi").gameObject.SetActive(false);
		}
		if(FlagModel.GetFlag(FlagModel.Key.GetSmallBoxKeyFlow)){
			this.transform.Find("Extention/ExtentionSmallBox/smaBoxKey").gameObject.SetActive(false);
		}
		// FireFlow is set only once both cloth and match have been used, and it is checked last so
		// its patterned cloth overrides the plain cloth shown by the earlier blocks.
		if (FlagModel.GetFlag (FlagModel.Key.FireFlow)) {
			this.transform.Find("Extention/ExtentionScreen/WakuInExtention/fireClothInExtention").gameObject.SetActive(true);
			this.transform.Find("Extention/ExtentionScreen/WakuInExtention/clothInExtention").gameObject.SetActive(false);
			this.transform.Find("Screen/cloth").gameObject.SetActive(false);
			this.transform.Find("Screen/fireScreen").gameObject.SetActive(true);
		}
		// The coin uses FlagModel3, not FlagModel, and once taken it stays hidden on every later
		// visit.
		if(FlagModel3.GetFlag(FlagModel3.Key.Coin3)){
			this.transform.Find("coin_living").gameObject.SetActive(false);
		}
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Direction/direction_back"), () => {
			EscapeGameManager.ChangeRoom("Corridor2");
		});
		// Pickup pattern, repeated for the match, rod and small key. When IsEnableGet is false, a
		// popup is shown and nothing changes. Otherwise the GetItem event is queued, the object is
		// hidden and its flag is set so Initialize keeps it hidden, and then the dialogue is
		// queued.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("woodBoard"), () => {
			if(ItemModel.IsEnableGet() == false){
				Popup_EnableGetPopup.View();
				return;
			}
			EscapeGameManager.StartEvent(new EventData(){data="GetItem,Kinoita1",clickWaitFlag = true  
			});
			this.transform.Find ("woodBoard").gameObject.SetActive (false);
			FlagModel.SetFlag(FlagModel.Key.GetRedWoodFlow, true);
			EscapeGameManager.StartEvent(
				new EventData(){data="TextView,木で出来た板だわ。,マリー,hohoemi",clickWaitFlag = true  
				},
				new EventData(){data="TextView,何かに使えるかもしれません。\n持っておきましょう。,レオーネ,hohoemi",clickWaitFlag = true  
				}
				);
		});
		// cushion1 toggles: while cushionMove is false it plays the cloth sound and raises the
		// cushion, otherwise it lowers it.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("cushion/cushion1"), () => {
			if(cushionMove == false){
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/cloth") as AudioClip,0.4f);
				CushionUp ();
			}else{
				CushionDown ();
			}
		});
		// cushion2 calls CushionDown whatever cushionMove holds.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("cushion/cushion2"), () => {
			CushionDown ();
		});
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("marchFrow"), () => {
			if(ItemModel.IsEnableGet() == false){
				Popup_EnableGetPopup.View();
				return;
			}
			EscapeGameManager.StartEvent(new EventData(){data="GetItem,match",clickWaitFlag = true  
			});
			this.transform.Find ("marchFrow").gameObject.SetActive (false);
			FlagModel.SetFlag(FlagModel.Key.GetMatchFlow, true);
			EscapeGameManager.StartEvent(
				new EventData(){data="TextView,あ、こんな所にマッチがある！,マリー,warai",clickWaitFlag = true  
				},
				new EventData(){data="TextView,火遊びはいけませんよ、お嬢さん！,レオーネ,ikari",clickWaitFlag = true  
				},
				new EventData(){data="TextView,これは私が持っておきます。\n使う時はおっしゃってください。,レオーネ,warai",clickWaitFlag = true  
				},
				new EventData(){data="TextView,いつでも私が、火をつけて差しあげます,レオーネ,hohoemi",clickWaitFlag = true  
				}
				);
		});
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("longRodFrow"), () => {
			if(ItemModel.IsEnableGet() == false){
				Popup_EnableGetPopup.View();
				return;
			}
			EscapeGameManager.StartEvent(new EventData(){data="GetItem,EnongaiBou",clickWaitFlag = true  
			});
			this.transform.Find("longRodFrow").gameObject.SetActive (false);
			FlagModel.SetFlag(FlagModel.Key.GetlongRodFlow, true);
			EscapeGameManager.StartEvent(
				new EventData(){data="TextView,長い棒がある！\n騎士様ごっこができるよう！,マリー,warai",clickWaitFlag = true  
				},
				new EventData(){data="TextView,レディがはしたない真似をするものではありませんよ,レオーネ,komari",clickWaitFlag = true  
				}
				);
		});
		// Opens the fire-screen zoom popup; peke below closes it again through the same
		// PopupAnimationController.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("ExtentionColider"), () => {
			this.transform.Find ("Extention/ExtentionScreen").GetComponent<PopupAnimationController>().View ();
		});
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionScreen/peke"), () => {
			this.transform.Find ("Extention/ExtentionScreen").GetComponent<PopupAnimationController>().Hide();
		});
		// During the StartFlag phase this click does nothing at all. Outside it, the selected item
		// decides between hanging the cloth and showing one of two hint lines.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionScreen/screenColider"), () => {
			if (FlagModel2.GetFlag (FlagModel2.Key.StartFlag)) {
				return;
			}
			// The cloth is removed from the bag, the bag view is refreshed and the selection is
			// cleared before UseWhiteClothFlow is set. This branch therefore runs only once.
			if(EscapeGameManager.selectedItemID == "ShirokijinoNuno" && FlagModel.GetFlag(FlagModel.Key.UseWhiteClothFlow) == false ){
				this.transform.Find("Extention/ExtentionScreen/WakuInExtention/clothInExtention").gameObject.SetActive(true);
				this.transform.Find("Screen/cloth").gameObject.SetActive(true);
				ItemModel.UserLostItemByID("ShirokijinoNuno");
				Layout_Game.UpdateItemBagView();
				Layout_Game.AllNoSelecetd();
				FlagModel.SetFlag(FlagModel.Key.UseWhiteClothFlow, true);
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/cloth") as AudioClip,0.4f);
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,これはファイヤー・スクリーンと言います。,レオーネ,warai",clickWaitFlag = true  
					},
					new EventData(){data="TextView,この布が、暖炉の熱風を遮ってくれるのです。,レオーネ,hohoemi",clickWaitFlag = true  
					}
					);
				// When the fire was lit first, hanging the cloth completes the puzzle here, the
				// same way the match handler does when the cloth came first.
				if(FlagModel.GetFlag(FlagModel.Key.UseMatchFlow)){
					//すでに過去に暖炉を使用していた時
					this.transform.Find("Extention/ExtentionScreen/WakuInExtention/fireClothInExtention").gameObject.SetActive(true);
					this.transform.Find("Extention/ExtentionScreen/WakuInExtention/clothInExtention").gameObject.SetActive(false);
					this.transform.Find("Screen/cloth").gameObject.SetActive(false);
					this.transform.Find("Screen/fireScreen").gameObject.SetActive(true);
					FlagModel.SetFlag(FlagModel.Key.FireFlow, true);
					EscapeGameManager.StartEvent(
						new EventData(){data="TextView,わ！綺麗な柄が浮かび上がった！,マリー,odoroki",clickWaitFlag = true  
						},
						new EventData(){data="TextView,これは見事ですね,レオーネ,hohoemi",clickWaitFlag = true  
						}
						);
				}

			}else if(FlagModel.GetFlag(FlagModel.Key.UseWhiteClothFlow) == false && FlagModel2.GetFlag (FlagModel2.Key.StartFlag) == false) {
				// Cloth not yet hung and no cloth selected: only a hint is shown.
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,なんだろこれ？\n洗濯物が干せそうね？,マリー,pokan",clickWaitFlag = true  
					}
					);
			}else if(FlagModel.GetFlag(FlagModel.Key.UseWhiteClothFlow) == true && 
				FlagModel2.GetFlag (FlagModel2.Key.StartFlag) == false && 
				FlagModel.GetFlag(FlagModel.Key.FireFlow) == false) {
				// Cloth hung but no fire yet: a second hint. Once FireFlow is true no branch
				// matches, so the click stays silent.
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,これ、影絵を写して遊べそうね！,マリー,warai",clickWaitFlag = true  
					},
					new EventData(){data="TextView,それはなかなか楽しそうですね。,レオーネ,hohoemi",clickWaitFlag = true  
					}
					);
			}
		});
		// Unlike the screen collider, this handler has no StartFlag early return. Using the match
		// still works in that phase, and only the cold hint checks StartFlag.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionScreen/fireColider"), () => {
			// The match is consumed and UseMatchFlow is set, so lighting the fire happens once.
			// Later clicks, even with the match selected, fall to the hint branch, and its
			// UseMatchFlow check then keeps them silent.
			if(EscapeGameManager.selectedItemID == "match" && FlagModel.GetFlag(FlagModel.Key.UseMatchFlow)== false){
				this.transform.Find("Extention/ExtentionScreen/fireInExtention").gameObject.SetActive(true);
				this.transform.Find("FireplaceAnime").gameObject.SetActive(true);
				ItemModel.UserLostItemByID("match");
				Layout_Game.UpdateItemBagView();
				Layout_Game.AllNoSelecetd();
				FlagModel.SetFlag(FlagModel.Key.UseMatchFlow, true);
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/fire") as AudioClip,0.4f);
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,では、暖炉に火をつけましょう。,レオーネ,hohoemi",clickWaitFlag = true  
					},
					new EventData(){data="TextView,わーい！\nお部屋、暖かくして！,マリー,warai",clickWaitFlag = true  
					}
					);
				// Second half of the two-item puzzle: with the cloth already hung, lighting the
				// fire swaps the plain cloth for the patterned one and sets FireFlow.
				if(FlagModel.GetFlag(FlagModel.Key.UseWhiteClothFlow) == true){
				this.transform.Find("Extention/ExtentionScreen/WakuInExtention/fireClothInExtention").gameObject.SetActive(true);
				this.transform.Find("Extention/ExtentionScreen/WakuInExtention/clothInExtention").gameObject.SetActive(false);
				this.transform.Find("Screen/cloth").gameObject.SetActive(false);
				this.transform.Find("Screen/fireScreen").gameObject.SetActive(true);
					FlagModel.SetFlag(FlagModel.Key.FireFlow, true);
					EscapeGameManager.StartEvent(
						new EventData(){data="TextView,わ！綺麗な柄が浮かび上がった！,マリー,odoroki",clickWaitFlag = true  
						},
						new EventData(){data="TextView,これは見事ですね,レオーネ,hohoemi",clickWaitFlag = true  
						}
					);
				}
			}else if(FlagModel.GetFlag(FlagModel.Key.UseMatchFlow) == false && FlagModel2.GetFlag (FlagModel2.Key.StartFlag) == false) {
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,ちょっと寒い……。,マリー,tere",clickWaitFlag = true  
					},
					new EventData(){data="TextView,お嬢さん、そんなに引っ付かれては……。,レオーネ,tere",clickWaitFlag = true  
					},
					new EventData(){data="TextView,ひゃっ！\nそんなに私くっついてた……？,マリー,tere",clickWaitFlag = true  
					},
					new EventData(){data="TextView,ちっ、ちがうよ！これは寒かったからで、変な事考えてないよ！,マリー,tere",clickWaitFlag = true  
					},
					new EventData(){data="TextView,ただ、歩き難いと思っただけですが…\n何をお考えですか？,レオーネ,hohoemi",clickWaitFlag = true  
					}
					);
			}
		});
		// Opens the small-box zoom popup; peke below closes it.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("ExtentionSmallBoxColider"), () => {
			this.transform.Find ("Extention/ExtentionSmallBox").GetComponent<PopupAnimationController>().View ();
		});
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionSmallBox/peke"), () => {
			this.transform.Find ("Extention/ExtentionSmallBox").GetComponent<PopupAnimationController>().Hide();
		});
		// The rusted lid has three states. With Aburasashi2 selected and the box still shut, the
		// oil is consumed and OpenSmallBoxFlow is set. Once that flag is set, the next click opens
		// the lid. While the box is shut and anything else is selected, a hint is shown unless
		// StartFlag is set.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionSmallBox/sabiColider"), () => {
			if(EscapeGameManager.selectedItemID == "Aburasashi2" && FlagModel.GetFlag(FlagModel.Key.OpenSmallBoxFlow) == false ){
				this.transform.Find("Extention/ExtentionSmallBox/smallBoxSabi").gameObject.SetActive(false);
				ItemModel.UserLostItemByID("Aburasashi2");
				Layout_Game.UpdateItemBagView();
				Layout_Game.AllNoSelecetd();
				FlagModel.SetFlag(FlagModel.Key.OpenSmallBoxFlow, true);
				Debug.Log("これはいかに１");
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/item_use") as AudioClip,0.4f);
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,油を蓋の間に、チュってして……。,マリー,withWarai",clickWaitFlag = true  
					},
					new EventData(){data="TextView,あっこれで開けれそうですよ！\nお嬢さん、流石です！,レオーネ,warai",clickWaitFlag = true  
					},
					new EventData(){data="TextView,えっへん♪,マリー,warai",clickWaitFlag = true  
					}
				);
			}else if(FlagModel.GetFlag(FlagModel.Key.OpenSmallBoxFlow) == true){
				Debug.Log("これはいかに２");
				// The lid and this collider are hidden together, so the open box no longer reacts
				// here. Initialize restores only smallBoxSabi, so after re-entering the room the
				// lid shows again and one click reopens it.
				this.transform.Find("Extention/ExtentionSmallBox/smallBoxUp").gameObject.SetActive(false);
				this.transform.Find("Extention/ExtentionSmallBox/sabiColider").gameObject.SetActive(false);
				L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/iron_box") as AudioClip,0.4f);
			}else if(FlagModel.GetFlag(FlagModel.Key.OpenSmallBoxFlow) == false && FlagModel2.GetFlag (FlagModel2.Key.StartFlag) == false) {
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,ねえ、すっごくかたくて……開かないよ。,マリー,komari",clickWaitFlag = true  
					},
					new EventData(){data="TextView,どれ、かしてください。,レオーネ,defa",clickWaitFlag = true  
					},
					new EventData(){data="TextView,はっ！……\n本当だびくともしないですね！,レオーネ,odoroki",clickWaitFlag = true  
					},
					new EventData(){data="TextView,どうやら錆びているようですね。,レオーネ,komari",clickWaitFlag = true  
					}
					);
			}
		});
		// The key can be taken only after it is visible inside the opened box. Taking it depends
		// on bag space just like the other pickups.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionSmallBox/smaBoxKey"), () => {
			if(FlagModel.GetFlag(FlagModel.Key.GetSmallBoxKeyFlow) == false){
				if(ItemModel.IsEnableGet() == false){
					Popup_EnableGetPopup.View();
					return;
				}
				EscapeGameManager.StartEvent(new EventData(){data="GetItem,smallKey",clickWaitFlag = true  
				});
				this.transform.Find ("Extention/ExtentionSmallBox/smaBoxKey").gameObject.SetActive (false);
				FlagModel.SetFlag(FlagModel.Key.GetSmallBoxKeyFlow, true);
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,あ！こんな所に小さい鍵があったわ！,マリー,komari",clickWaitFlag = true  
					}
				);
			}else if(FlagModel.GetFlag(FlagModel.Key.GetSmallBoxKeyFlow) == true && FlagModel2.GetFlag (FlagModel2.Key.StartFlag) == false) {
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,もう何も無いみたい。,マリー,hohoemi",clickWaitFlag = true  
					}
				);
			}
		});
		// The inner collider is re-enabled on every open, so the painting can be lifted again on
		// each visit to the popup.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("kaigaColider"), () => {
			this.transform.Find ("Extention/ExtentionKaiga").GetComponent<PopupAnimationController>().View ();
			this.transform.Find ("Extention/ExtentionKaiga/kaigaColider").GetComponent<BoxCollider>().enabled = true;
		});
		// Closing the popup hides niohai again, because lifting the painting stores no flag and
		// the reveal is not kept.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionKaiga/peke"), () => {
			this.transform.Find ("Extention/ExtentionKaiga").GetComponent<PopupAnimationController>().Hide();
			this.transform.Find ("Extention/ExtentionKaiga/niohai").gameObject.SetActive(false);
		});
		// The collider disables itself so one lift per opening is possible. The sound and reveal
		// happen in every phase, but the dialogue is skipped while StartFlag is set.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Extention/ExtentionKaiga/kaigaColider"), () => {
			this.transform.Find ("Extention/ExtentionKaiga/kaigaColider").GetComponent<BoxCollider>().enabled = false;
			this.transform.Find ("Extention/ExtentionKaiga/niohai").gameObject.SetActive(true);
			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/picture") as AudioClip,0.4f);
			if (FlagModel2.GetFlag (FlagModel2.Key.StartFlag)) {
				return;
			}
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,わ！絵画を外したらなんか出てきた！,マリー,odoroki",clickWaitFlag = true  
					}
			);
		});
		// The coin is hidden, one coin is added, and Coin3 is set so Initialize keeps it hidden.
		// The popup appears only when ConpleteJurge returns nonzero, while CompleteSet is called
		// every time.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("coin_living"), () => {
			this.transform.Find ("coin_living").gameObject.SetActive(false);
			CoinModel.UserGetCoin (1);
			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hintcoin") as AudioClip,0.4f);
			FlagModel3.SetFlag(FlagModel3.Key.Coin3, true);
			if(CoinModel.ConpleteJurge() != 0){
				Popup_GetCoin.View ();
			}
			EscapeGameManager.CompleteSet();
		});
	}//Init-End
	#region TweenActions
	/// <summary>
	/// Cushions up.
	/// </summary>
	public void CushionUp(){
		// cushion1 is looked up on each call. The tween runs from 0 to 70 with a 0.1 duration and
		// QuarticOut easing, so most of the rise happens early.
		Transform cushion1TF = this.transform.Find("cushion/cushion1");
		// UpYアニメーション呼び出し
		AddAnimationTask("UpY", 0.1f, 0f, 0f, 0f, 0f, 70f, L3_Easing.QuarticOut, 
			() => {
				// 開始時処理
			},
			() => {
				// 終了時処理
					Debug.Log("UpY");
			},
			(r) => {
				// Only y takes the tween value; x and z are re-read at each step, so other changes
				// to them are kept.
				cushion1TF.localPosition = new Vector3(cushion1TF.localPosition.x, r, cushion1TF.localPosition.z);
			},
			() => {
				cushionMove = true;
			}
		);
	}
	#endregion //TweenActions
	/// <summary>
	/// Cushions down.
	/// </summary>
	public void CushionDown(){
		// Reverse of CushionUp: 70 back to 0 with a 0.05 duration, half the rise time, and
		// QuadraticIn easing, which starts slowly and speeds up.
		Transform cushion1TF = this.transform.Find("cushion/cushion1");
		// DownYアニメーション呼び出し
		AddAnimationTask("DownY", 0.05f, 0f, 0f, 0f, 70f, 0f, L3_Easing.QuadraticIn, () => {
			// 開始時処理
		},
			() => {
			// 終了時処理
		},
			(r) => {
				cushion1TF.localPosition = new Vector3(cushion1TF.localPosition.x, r, cushion1TF.localPosition.z);
			},
			() => {
				cushionMove = false;
			}
		);
	}
}
