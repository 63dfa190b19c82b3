/*
 * Runs the third corridor room: Initialize first restores picked-up items and the broken wall from
 * FlagModel and FlagModel3 flags, then binds every click handler. The handlers move between rooms,
 * open and close PopupAnimationController close-ups, and hand out the iron rod, the blue ball and
 * a coin. They also consume items: baru breaks the wall open to reveal the hole with the blue ball
 * and hint paper, and key3 unlocks the last door to the Loft. WallAnimation shakes the wall when
 * it is clicked without baru.
 */
using System;
using UnityEngine;

/// <summary>
/// Class Corridor3Controller.
/// </summary>
public class Corridor3Controller : L3_MonoBehaviour {
    /// <summary>
    /// Counts the wall-shake runs finished in the current chain. WallAnimation raises it to 3 and
    /// then sets it back to 0.
    /// </summary>
    private int animCount;

    /// <summary>
    /// Initializeは一回目のゲーム起動時のみ呼ばれる
    /// </summary>
    public void Initialize() {

        // The wall was already broken with baru, so show the opened close-up without the wall,
        // plus the hole object in the room.
        if (FlagModel.GetFlag(FlagModel.Key.UseBaruFlow) == true) {
            transform.Find("Extention/ExtentionWhole/EXWholeOpen").gameObject.SetActive(true);
            transform.Find("Extention/ExtentionWhole/EXWholeOpen/wall").gameObject.SetActive(false);
            transform.Find("whole").gameObject.SetActive(true);
        }
        Debug.Log("Corridor3ControllerのInitialize");
        // The rod was already taken, so hide it both in the room and in the cabinet close-up; this
        // keeps the two views in agreement.
        if (FlagModel.GetFlag(FlagModel.Key.GetIronRodAtFlow) == true) {
            transform.Find("Cabinet/ironRod").gameObject.SetActive(false);
            transform.Find("Extention/ExtentionCabinet/ironRod").gameObject.SetActive(false);
        }
        if (FlagModel.GetFlag(FlagModel.Key.GetBlueBallFlow) == true) {
            transform.Find("Extention/ExtentionWhole/EXWholeOpen/blueBallEX").gameObject.SetActive(false);
            transform.Find("whole/blueBall").gameObject.SetActive(false);
        }
        // The coin keeps its collected state in FlagModel3, not in FlagModel.
        if (FlagModel3.GetFlag(FlagModel3.Key.Coin1) == true) {
            transform.Find("coin").gameObject.SetActive(false);
        }

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Direction/direction_right"),
            okAction: delegate {
                EscapeGameManager.ChangeRoom("Corridor4");
            }
        );
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Direction/direction_left"),
            okAction: delegate {
                EscapeGameManager.ChangeRoom("Corridor2");
            }
        );
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Direction/direction_back"),
            okAction: delegate {
                EscapeGameManager.ChangeRoom("Entry");
            }
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Cabinet"),
            okAction: delegate {
                Debug.Log("osita");
                transform.Find("Extention/ExtentionCabinet").GetComponent<PopupAnimationController>().View();

            }
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionCabinet/ironRod"),
            okAction: delegate {
                // When ItemModel.IsEnableGet reports false, the pickup is refused with a popup and
                // the rod stays available.
                if (ItemModel.IsEnableGet() == false) {
                    Debug.Log("とおてる");
                    Popup_EnableGetPopup.View();
                    return;
                }
                // アイテムを拾う
                EscapeGameManager.StartEvent(
                    new EventData() { data = "GetItem,Tetsunobou1", clickWaitFlag = true }
                );
                // The flag makes Initialize hide both rod objects on later visits; the two lines
                // after it hide them now.
                FlagModel.SetFlag(FlagModel.Key.GetIronRodAtFlow, true);
                transform.Find("Cabinet/ironRod").gameObject.SetActive(false);
                transform.Find("Extention/ExtentionCabinet/ironRod").gameObject.SetActive(false);

                //マリー
                EscapeGameManager.StartEvent(
                    new EventData() {
                        data = "TextView,いいもの見つけちゃった♪,マリー,hohoemi",
                        clickWaitFlag = true
                    },
                    //レオーネ
                    new EventData() {
                        data = "TextView,一応持っておきましょうか。,レオーネ,warai",
                        clickWaitFlag = true
                    }
                );
            }
        );
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionCabinet/textColider"),
            delegate {
                // This flavour dialogue plays only while FlagModel2's StartFlag is false.
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true) {
                    return;
                }
                Debug.Log("hannousitennno");
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == false) {
                    Debug.Log("hannousitennno");
                    //マリー
                    EscapeGameManager.StartEvent(
                        new EventData() {
                            data = "TextView,中にお菓子とか隠してないかな？,マリー,warai",
                            clickWaitFlag = true
                        },
                        // レオーネ
                        new EventData() {
                            data = "TextView,こんな時間に食べたら、虫歯になりますよ。,レオーネ,warai",
                            clickWaitFlag = true

                        }
                    );
                }
            }
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionCabinet/peke"),
            okAction: delegate {
                transform.Find("Extention/ExtentionCabinet").GetComponent<PopupAnimationController>().Hide();
            }
        );



        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("wholeCol"),
            okAction: delegate {
                transform.Find("Extention/ExtentionWhole").GetComponent<PopupAnimationController>().View();
            }
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionWhole/peke"),
            okAction: delegate {
                transform.Find("Extention/ExtentionWhole").GetComponent<PopupAnimationController>().Hide();
            }
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionWhole/EXWholeOpen/wall"),
            okAction: delegate {
                // Breaking the wall needs baru selected. The item is consumed and the same objects
                // are shown and hidden as in Initialize's UseBaruFlow check. The flag is then set
                // so that Initialize restores this state on later visits.
                if (EscapeGameManager.selectedItemID == "baru") {
                    //アイテムの削除
                    ItemModel.UserLostItemByID("baru");

                    //壁に穴空けたやつ
                    transform.Find("Extention/ExtentionWhole/EXWholeOpen").gameObject.SetActive(true);
                    transform.Find("Extention/ExtentionWhole/EXWholeOpen/wall").gameObject.SetActive(false);
                    transform.Find("whole").gameObject.SetActive(true);

                    Layout_Game.UpdateItemBagView();
                    Layout_Game.AllNoSelecetd();
                    // 使用したフラグを立てる
                    FlagModel.SetFlag(FlagModel.Key.UseBaruFlow, true);
                    // サウンド
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/picture") as AudioClip, 0.4f);

                    EscapeGameManager.StartEvent(
                        new EventData() {
                            data = "TextView,なんか開く気がしていたのよね♪,マリー,warai",
                            clickWaitFlag = true
                        },
                        new EventData() {
                            data = "TextView,やれやれ、お転婆なお嬢さんだ。,レオーネ,tere",
                            clickWaitFlag = true
                        }
                    );
                }
                else if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == false) {
                    // Without baru, and only while StartFlag is false, the click plays a line and
                    // then shakes the wall.
                    EscapeGameManager.StartEvent(
                      new EventData() {
                          data = "TextView,この壁、どれくらい分厚いのかなぁ？,マリー,pokan",
                          clickWaitFlag = true
                      },
                      new EventData() {
                          data = "TextView,こら！壁を蹴ってはいけません！,レオーネ,ikari",
                          clickWaitFlag = true
                      }
                  );

                    //地味に壁が揺れてるー
                    WallAnimation();
                }
            },
            true
        );



        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionWhole/EXWholeOpen/blueBallEX"),
            delegate {
                // アイテムを拾う
                if (ItemModel.IsEnableGet() == false) {
                    // When the bag refuses the pickup, the ball stays in both views.
                    Popup_EnableGetPopup.View();
                    return;
                }
                EscapeGameManager.StartEvent(
                    new EventData() { data = "GetItem,blueBall", clickWaitFlag = true }
                );
                // マリー
                EscapeGameManager.StartEvent(
                    new EventData() {
                        data = "TextView,あれれ？\nこんなとこに青い玉がある！,マリー,odoroki",
                        clickWaitFlag = true
                    },
                    // レオーネ
                    new EventData() {
                        data = "TextView,一体誰がこんな所に隠したんでしょうか？,レオーネ,odoroki",
                        clickWaitFlag = true
                    }
                );
                // GetBlueBallFlow lets Initialize hide both ball objects on later visits, matching
                // the two hides that follow.
                FlagModel.SetFlag(FlagModel.Key.GetBlueBallFlow, true);
                transform.Find("Extention/ExtentionWhole/EXWholeOpen/blueBallEX").gameObject.SetActive(false);
                transform.Find("whole/blueBall").gameObject.SetActive(false);
            }
        );



        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("doorCol"),
            delegate {
                // Once key3 has been used, the door leads straight to the Loft; before that, the
                // click opens the door close-up where the key is used.
                if (FlagModel.GetFlag(FlagModel.Key.UseKey3Flow) == true) {
                    EscapeGameManager.ChangeRoom("Loft");
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door-old-open") as AudioClip, 0.4f);
                }
                else {
                    transform.Find("Extention/ExtentionLastDoor").GetComponent<PopupAnimationController>().View();
                }
            }
        );
        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionLastDoor/peke"),
            delegate {
                transform.Find("Extention/ExtentionLastDoor").GetComponent<PopupAnimationController>().Hide();
            }
        );

        L3_ClickEvent.SetOnClickEvent(
            clickObj: transform.Find("Extention/ExtentionLastDoor/lastColider"),
            delegate {
                // Using key3 only unlocks the door: the key is consumed and the flag is set. The
                // return means the Loft is entered on a later click through this collider or
                // doorCol.
                if (EscapeGameManager.selectedItemID == "key3" && FlagModel.GetFlag(FlagModel.Key.UseKey3Flow) == false) {
                    //アイテムの削除
                    ItemModel.UserLostItemByID("key3");
                    //マリー
                    EscapeGameManager.StartEvent(
                      new EventData() {
                          data = "TextView,ようやく開いたわ♪,マリー,withWarai",
                          clickWaitFlag = true
                      }
                  );
                    //ドアが開く音
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/key_open") as AudioClip, 0.4f);
                    Layout_Game.UpdateItemBagView();
                    Layout_Game.AllNoSelecetd();
                    // 使用したフラグを立てる
                    FlagModel.SetFlag(FlagModel.Key.UseKey3Flow, true);
                    return;
                }
                // After unlocking, this collider also leads to the Loft. With the door still
                // locked and no key3 selected, it plays the locked line instead.
                if (FlagModel.GetFlag(FlagModel.Key.UseKey3Flow) == true) {
                    EscapeGameManager.ChangeRoom("Loft");
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/door-old-open") as AudioClip, 0.4f);
                }
                else {
                    // マリー
                    EscapeGameManager.StartEvent(
                        new EventData() {
                            data = "TextView,んぅ、鍵がかかってて開かない……。,マリー,komari",
                            clickWaitFlag = true 
                        }
                    );
                }
            }
        );


        L3_ClickEvent.SetOnClickEvent(
            transform.Find("Extention/ExtentionWhole/EXWholeOpen/HintPaper"),
            delegate {
                // Hide must run before View, because View returns early while
                // PopupAnimationController.extentionOpenFlag is set and Hide is what clears it.
                // Swapped, the hint panel would never open.
                transform.Find("Extention/ExtentionWhole").GetComponent<PopupAnimationController>().Hide();
                transform.Find("Extention/ExtentionHint").GetComponent<PopupAnimationController>().View();
                // The hint panel opens either way; only the line that goes with it depends on
                // StartFlag.
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true) {
                    return;
                }
                // レオーネ
                EscapeGameManager.StartEvent(
                    new EventData() {
                        data = "TextView,何かの暗号のようですね。,レオーネ,odoroki",
                        clickWaitFlag = true
                    }
                );
            }
        );

        L3_ClickEvent.SetOnClickEvent(
            transform.Find("Extention/ExtentionHint/peke"),
            delegate {
                transform.Find("Extention/ExtentionHint").GetComponent<PopupAnimationController>().Hide();
            }
        );

        L3_ClickEvent.SetOnClickEvent(
            transform.Find("coin"),
            delegate {
                // Collecting the coin hides it, adds 1 through CoinModel and sets FlagModel3's
                // Coin1, so Initialize hides the coin on later visits.
                transform.Find("coin").gameObject.SetActive(false);
                CoinModel.UserGetCoin(1);
                FlagModel3.SetFlag(FlagModel3.Key.Coin1 , true);
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hintcoin") as AudioClip, 0.4f);
                // Popup_GetCoin appears only when CoinModel.ConpleteJurge returns a non-zero
                // value; CompleteSet runs after it in both cases.
                if (CoinModel.ConpleteJurge() != 0) {
                    Popup_GetCoin.View();
                }
                EscapeGameManager.CompleteSet();
                
            }
        );
    }

    /// <summary>
    /// Plays one short wall shake and calls itself again from the final delegate until three runs
    /// have finished. Trace: animCount becomes 1 and 2 after the first two runs, each starting
    /// another, and becomes 3 after the third, which stops the chain. It then zeroes the counter
    /// and sets the wall back to z rotation 0.
    /// </summary>
    public void WallAnimation() {
        var ranY = 2f;
        var startPos = -2f;
        var name = "Animation1";
        var time = 0.15f;
        // QuinticJump easing over 0.15 seconds. -2 and 2 go where SolutionCheak passes 0 and 90,
        // and the float delegate writes each value it receives as the wall's z angle.
        Func<float, float, float, float, float> easing = L3_Easing.QuinticJump;

        AddAnimationTask(name, time, 0, 0, 0, startPos, ranY, easing,
            delegate {
            }, //animation開始時
            delegate {
            }, // animation中
            delegate (float r) { this.gameObject.transform.Find("Extention/ExtentionWhole/EXWholeOpen/wall").eulerAngles = new Vector3(0f, 0f, r); }, // animation後
            delegate {
                animCount++;
                if (animCount < 3) {
                    WallAnimation();
                }
                else {
                    animCount = 0;
                    // startPos is reused here only to set the wall back upright at 0 degrees once
                    // the chain ends.
                    startPos = 0f;
                    this.gameObject.transform.Find("Extention/ExtentionWhole/EXWholeOpen/wall").eulerAngles = new Vector3(0f, 0f, startPos);
                }
            }
        );
    }


}
