/*
 * Drives the closet room: Initialize first rebuilds the scene from saved flags, then binds every
 * click handler, and the handlers form one puzzle chain. Inserting the TetsunoTsumami item into
 * the padlock enables four digit dials, whose values live only in this instance's fields. Clicking
 * the vertical knob submits them to SolutionCheak, which either unlocks the padlock and sets
 * SolutionNankinnFlow or resets the dials to zero. Once that flag is set, the closed door opens
 * onto the ladder, and taking the ladder sets GetHashigoFlow. The oil can separately swaps the
 * Aburasashi item for Aburasashi2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Corridor2_Closetのコントローラクラス
/// </summary>
public class Corridor2_ClosetController : L3_MonoBehaviour {

    /// <summary>
    /// Padlock close-up's SpriteRenderer. It is looked up both when the knob is inserted and when
    /// that state is restored, so that its image can be switched to Nankin2.
    /// </summary>
    private SpriteRenderer itemSprite;

    /// <summary>
    /// スペード
    /// </summary>
    private int spadeNumber;

    /// <summary>
    /// ハート
    /// </summary>
    private int hartNumber;

    /// <summary>
    /// クラブ
    /// </summary>
    private int cloverNumber;

    /// <summary>
    /// ダイア
    /// </summary>
    private int daiaNumber;

    /// <summary>
    /// Nothing in the room responds to clicks until this runs, because every handler is bound here.
    /// Transform.Find returns null for a path that does not exist, so renaming a child object in
    /// the scene makes the matching lookup below fail.
    /// </summary>
    public void Initialize() {

        // The knob was inserted on an earlier visit, so show the Nankin2 padlock image and the
        // knob parts in their vertical pose.
        if (FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == true) {
            this.itemSprite = transform.Find("Extention/ExtentionNankin").gameObject.GetComponent<SpriteRenderer>();
            this.itemSprite.sprite = Resources.Load<Sprite>(
                "Scenes/MainScene/Layout/Game/Room/Corridor2_Closet/Image/Nankin2"
            );
            transform.Find("Extention/ExtentionNankin/tsumami/tsumami_base").gameObject.SetActive(true);
            transform.Find("Extention/ExtentionNankin/tsumami/tsumami_tate").gameObject.SetActive(true);
        }

        // The ladder was already taken, so its pickup object stays hidden.
        if (FlagModel.GetFlag(FlagModel.Key.GetHashigoFlow) == true) {
            transform.Find("Door/OpenDoor/Hashigo").gameObject.SetActive(false);
        }

        // The padlock was already solved. This check runs after the knob check above, so it
        // overrides tsumami_tate back to inactive, shows the horizontal pose and removes the
        // padlock from the closed door.
        if (FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow) == true) {
            transform.Find("Extention/ExtentionNankin/tsumami/tsumami_base").gameObject.SetActive(true);
            transform.Find("Extention/ExtentionNankin/tsumami/tsumami_tate").gameObject.SetActive(false);
            transform.Find("Extention/ExtentionNankin/tsumami/tsumami_yoko").gameObject.SetActive(true);
            transform.Find("Door/CloseDoor/nannkinn").gameObject.SetActive(false);
        }

        // 戻る
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Direction/direction_back"), 
            delegate {
                EscapeGameManager.ChangeRoom("Corridor2");
            }
        );

        // 南京錠 panel とじる
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionNankin/peke"), 
            delegate {
                transform.Find("Extention/ExtentionNankin").GetComponent<PopupAnimationController>().Hide();
            }
        );

        // ハシゴ取る
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Door/OpenDoor/Hashigo"),
            delegate {
                // When ItemModel.IsEnableGet reports false, the pickup is refused with a popup and
                // the ladder stays in place.
                if (ItemModel.IsEnableGet() == false) {
                    Popup_EnableGetPopup.View();
                    return;
                }
                // アイテムを拾う
                EscapeGameManager.StartEvent(
                    new EventData() { 
                        data = "GetItem,Hashigo",
                        clickWaitFlag = true
                    }
                );
                // マリー
                EscapeGameManager.StartEvent(
                    new EventData() { 
                        data = "TextView,ハシゴみっけ！\nこれがあれば……！,マリー,withWarai", 
                        clickWaitFlag = true
                    },
                    // レオーネ
                    new EventData() {
                        data = "TextView,やれやれ、お嬢さんのご希望ならば仕方あるまい。私が運びましょう。,レオーネ,nigawarai",
                        clickWaitFlag = true
                    },
                    // マリー
                    new EventData() {
                        data = "TextView,大丈夫！？重くない！？,マリー,odoroki",
                        clickWaitFlag = true
                    },
                    // レオーネ
                    new EventData() {
                        data = "TextView,見くびってもらっては困ります。\nこう見えても、力はあるんですよ？,レオーネ,hohoemi",
                        clickWaitFlag = true
                    }
                );
                
                // The flag is what makes Initialize hide the ladder on later visits; the next line
                // hides it right now.
                FlagModel.SetFlag(FlagModel.Key.GetHashigoFlow, true);
                transform.Find("Door/OpenDoor/Hashigo").gameObject.SetActive(false);
            }
        );

        // 南京錠
        L3_ClickEvent.SetOnClickEvent(
            transform.Find("Door/CloseDoor/nannkinn"),
            delegate {
                // PopupAnimationController.View ignores this click while any popup is already
                // open.
                transform.Find("Extention/ExtentionNankin").GetComponent<PopupAnimationController>().View();
            }
        );

        // 南京錠 panel とじる
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionNankin/peke"), 
            delegate {
                transform.Find("Extention/ExtentionNankin").GetComponent<PopupAnimationController>().Hide();
            }
        );
        
        L3_ClickEvent.SetOnClickEvent(
            transform.Find("Extention/ExtentionNankin/tsumami"),
            delegate {
                // The knob can be inserted only once: TetsunoTsumami must be selected and
                // UseTetsunoTsumamiFlow still false. The item is consumed and the padlock switches
                // to its dialable image.
                if (EscapeGameManager.selectedItemID == "TetsunoTsumami" && FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == false) {
                    transform.Find("Extention/ExtentionNankin/tsumami/tsumami_base").gameObject.SetActive(true);
                    transform.Find("Extention/ExtentionNankin/tsumami/tsumami_tate").gameObject.SetActive(true);

                    // アイテムの削除
                    ItemModel.UserLostItemByID("TetsunoTsumami");

                    // Refresh the bag and clear the selection, so the consumed item neither shows
                    // nor stays selected.
                    Layout_Game.UpdateItemBagView();
                    Layout_Game.AllNoSelecetd();

                    // 使用したフラグを立てる
                    FlagModel.SetFlag(FlagModel.Key.UseTetsunoTsumamiFlow, true);

                    // スプライト（画像を変更・・
                    this.itemSprite = transform.Find("Extention/ExtentionNankin").gameObject.GetComponent<SpriteRenderer>();
                    this.itemSprite.sprite = Resources.Load<Sprite>(
                        "Scenes/MainScene/Layout/Game/Room/Corridor2_Closet/Image/Nankin2"
                    );

                    // サウンド
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip, 0.4f);
                    // マリー
                    EscapeGameManager.StartEvent(
                        new EventData() { 
                            data = "TextView,鍵が操作できるようになったみたい！,マリー,warai", 
                            clickWaitFlag = true
                        }
                    );
                    // Returning here keeps the hint line below from also playing on the insertion
                    // click.
                    return;
                }
                
                // The hint plays only while FlagModel2's StartFlag is false and no knob has been
                // inserted; otherwise this click does nothing.
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == false && FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == false) {
                    // レオーネ
                    EscapeGameManager.StartEvent(
                        new EventData() {
                            data = "TextView,この穴に何か入るようですよ。,レオーネ,warai",
                            clickWaitFlag = true
                        }
                    );
                }
            }
        );

        // 数字が押されたときの処理
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionNankin/NumberButtonColider/1"),
            okAction: delegate {
                // The dials stay frozen until the knob is inserted.
                if (FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == false) {
                    return;
                }
                // 成功したフローなら押させない
                if (FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow) == true) {
                    return;
                }
                // Each press adds one and wraps after 9: a press at 9 gives 10, which is reset to
                // 0, so the dial cycles through 0 to 9. The text is rewritten from the field,
                // because SolutionCheak compares the field and not the display.
                this.spadeNumber += 1;
                if(this.spadeNumber == 10){
                    this.spadeNumber = 0;
                }
                transform.Find("Extention/ExtentionNankin/Number/1").GetComponent<TextMeshPro>().text = "" + spadeNumber;
                return;
            },
            true
        );
        // 数字が押されたときの処理
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionNankin/NumberButtonColider/2"),
            okAction: delegate {
                if (FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == false) {
                    return;
                }
                if (FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow) == true) {
                    return;
                }
                // Same gating and 0 to 9 wrap as the spade dial, for the heart value shown at
                // Number/2.
                this.hartNumber += 1;
                if (this.hartNumber == 10) {
                    this.hartNumber = 0;
                }
                transform.Find("Extention/ExtentionNankin/Number/2").GetComponent<TextMeshPro>().text = "" + hartNumber;
                return;
            },
            true
        );
        // 数字が押されたときの処理
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionNankin/NumberButtonColider/3"),
            okAction: delegate {
                if (FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == false) {
                    return;
                }
                if (FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow) == true) {
                    return;
                }
                // Same gating and wrap again, for the club value shown at Number/3.
                this.cloverNumber += 1;
                if (this.cloverNumber == 10) {
                    this.cloverNumber = 0;
                }
                transform.Find("Extention/ExtentionNankin/Number/3").GetComponent<TextMeshPro>().text = "" + cloverNumber;
                return;
            },
            true
        );
        // 数字が押されたときの処理
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionNankin/NumberButtonColider/4"),
            okAction: delegate {
                if (FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == false) {
                    return;
                }
                if (FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow) == true) {
                    return;
                }
                // Same gating and wrap again, for the diamond value shown at Number/4.
                this.daiaNumber += 1;
                if (this.daiaNumber == 10) {
                    this.daiaNumber = 0;
                }
                transform.Find("Extention/ExtentionNankin/Number/4").GetComponent<TextMeshPro>().text = "" + daiaNumber;
                return;
            },
            true
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionNankin/tsumami/tsumami_tate"),
            okAction: delegate {
                // The vertical knob works as the submit button. It checks the dials only after the
                // knob is inserted and before the lock is solved, so a solved lock is never
                // checked again.
                if (FlagModel.GetFlag(FlagModel.Key.UseTetsunoTsumamiFlow) == false) {
                    return;
                }

                // 成功したフローなら押させない
                if (FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow) == true) {
                    return;
                }

                this.SolutionCheak();
            },
            true
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Door/CloseDoor"),
            okAction: delegate {
                // The closed door opens only after the padlock is solved, swapping to the OpenDoor
                // object that holds the ladder. Before that, clicking it does nothing.
                if (FlagModel.GetFlag(FlagModel.Key.SolutionNankinnFlow) == true) {
                    transform.Find("Door/CloseDoor").gameObject.SetActive(false);
                    transform.Find("Door/OpenDoor").gameObject.SetActive(true);
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door-old-open") as AudioClip, 0.4f);
                }
            },
            true
        );

        // 工具
        L3_ClickEvent.SetOnClickEvent(
            transform.Find("OilCan"),
            delegate {
                // Using Aburasashi on the can works once: it replaces that item with Aburasashi2
                // in the bag and sets AburasashiFlow. The return skips the description line below.
                if (EscapeGameManager.selectedItemID == "Aburasashi" && FlagModel.GetFlag(FlagModel.Key.AburasashiFlow) == false) {
                    //アイテムの削除
                    ItemModel.UserLostItemByID("Aburasashi");
                    ItemModel.UserGetItem("Aburasashi2");

                    //画面を油差し状態の画面にする
                    Layout_Game.UpdateItemBagView();
                    Layout_Game.AllNoSelecetd();
                    // 使用したフラグを立てる
                    FlagModel.SetFlag(FlagModel.Key.AburasashiFlow, true);
                    EscapeGameManager.StartEvent(
                        new EventData() {
                            data = "TextView,油をチュッとできるよ。,マリー,warai",
                            clickWaitFlag = true
                        }
                    );
                    return;
                }
                // With no item used, the can's description plays only until AburasashiFlow is set.
                if (FlagModel.GetFlag(FlagModel.Key.AburasashiFlow) == false) {
                    EscapeGameManager.StartEvent(
                        new EventData() {
                            data = "TextView,油の入った缶のようですね。,レオーネ,hohoemi",
                            clickWaitFlag = true
                        }
                    ); 
                }
            },
            true
        );

    }

    private void NankinSolution() {
    }

    /// <summary>
    /// Compares the four dial fields with 1, 7, 2 and 5 in the order spade, heart, club, diamond.
    /// On a match it animates the vertical knob, and its final delegate removes the door padlock,
    /// sets SolutionNankinnFlow and plays the success sound and dialogue. On a mismatch it plays
    /// the miss sound and dialogue, then resets every dial to 0.
    /// </summary>
    private void SolutionCheak() {
        if (spadeNumber == 1 && hartNumber == 7 && cloverNumber == 2 && daiaNumber == 5) {
            var name = "Animation1";
            var time = 0.2f;
            // QuinticIn easing over 0.2 seconds. WallAnimation passes its own start and end values
            // in the same argument positions where 0 and 90 sit here.
            Func<float, float, float, float, float> easing = L3_Easing.QuinticIn;

            AddAnimationTask(name, time, 0, 0, 0, 0, 90, easing,
                delegate {
                }, //animation開始時
                delegate {
                }, // animation中
                delegate (float r) { 
                    // Each value handed to this delegate becomes the knob's z angle in degrees.
                    this.gameObject.transform.Find("Extention/ExtentionNankin/tsumami/tsumami_tate").eulerAngles = new Vector3(0, 0, r); 
                }, // animation後
                delegate {
                    // Removing the padlock and setting the flag both freezes the dials and lets
                    // the closed door open.
                    transform.Find("Door/CloseDoor/nannkinn").gameObject.SetActive(false);
                    
                    FlagModel.SetFlag(FlagModel.Key.SolutionNankinnFlow, true);

                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/success") as AudioClip, 0.4f);

                    // マリー
                    EscapeGameManager.StartEvent(
                        new EventData() {
                            data = "TextView,やったぁ！南京錠が外れた！,マリー,withWarai",
                            clickWaitFlag = true
                        },
                        // レオーネ
                        new EventData() {
                            data = "TextView,ドアの向こうに何もいなければ\n良いのですが……。,レオーネ,joke",
                            clickWaitFlag = true
                        },
                        // マリー
                        new EventData() {
                            data = "TextView,うぅ、怖いこと言わないでよう！,マリー,naki",
                            clickWaitFlag = true
                        }
                    );
                }
            );
        }
        else {
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hazure") as AudioClip, 0.4f);

            // マリー
            EscapeGameManager.StartEvent(
                new EventData() {
                    data = "TextView,んぅ、この数じゃないみたい……。,マリー,withWarai",
                    clickWaitFlag = true
                },
                // レオーネ
                new EventData() {
                    data = "TextView,何千通りも数を入れていけば、\nいつかは正解に当たりますよ。,レオーネ,warai",
                    clickWaitFlag = true
                },
                // マリー
                new EventData() {
                    data = "TextView,もう！レオーネ！\n真面目に考えてよう！,マリー,naki",
                    clickWaitFlag = true
                },
                // レオーネ
                new EventData() {
                    data = "TextView,冗談ですよ。もう一度ゆっくり、\n一緒に考えましょう。,レオーネ,joke",
                    clickWaitFlag = true
                }
            );
    
            // A wrong guess clears every dial. The fields go back to 0 and all four displays are
            // rewritten to match, so a failed 1-7-2-4 shows 0 0 0 0 again.
            this.spadeNumber = 0;
            this.hartNumber = 0;
            this.cloverNumber = 0;
            this.daiaNumber = 0;
            transform.Find("Extention/ExtentionNankin/Number/1").GetComponent<TextMeshPro>().text = "" + spadeNumber;
            transform.Find("Extention/ExtentionNankin/Number/2").GetComponent<TextMeshPro>().text = "" + hartNumber;
            transform.Find("Extention/ExtentionNankin/Number/3").GetComponent<TextMeshPro>().text = "" + cloverNumber;
            transform.Find("Extention/ExtentionNankin/Number/4").GetComponent<TextMeshPro>().text = "" + daiaNumber;
        }
    }

}
