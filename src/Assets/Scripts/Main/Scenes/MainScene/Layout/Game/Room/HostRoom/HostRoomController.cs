/*
 * Runs one escape-game room. Initialize first restores which objects are visible from the saved
 * flags, then registers click handlers on child transforms that it looks up by path. Those
 * handlers open and close popups, send item and dialogue events to EscapeGameManager, and set
 * flags, so a later Initialize rebuilds the same state. The safe puzzle keeps four dial values in
 * fields; each dial's collider cycles its value through 0..6, ConvertString shows it, and
 * SolutionCheak compares all four with the answer. The diary popup shares pageNumber between its
 * open handler and its page-turn handler, which calls TapText to queue that page's line.
 */
using UnityEngine;
using TMPro;

public class HostRoomController : MonoBehaviour
{
    //👉パズル用変数
    [SerializeField] private int number1 = 0;
    [SerializeField] private int number2 = 0;
    [SerializeField] private int number3 = 0;
    [SerializeField] private int number4 = 0;


    // 👉 部屋の初期化時に実行する内容を定義
    public void Initialize()
    {
        // ストーリー5（入室時の漫画で再生されるもの）
        if (FlagModel.GetFlag(FlagModel.Key.Story5) == false)
        {
            StoryController.StartStory("Story5");
        }


        // The back arrow leaves this room for the named corridor room.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), () =>
        {
            EscapeGameManager.ChangeRoom("Corridor5_Revease");
        });


        //👉ネジ巻きを取った時間違い探し
        if (FlagModel.GetFlag(FlagModel.Key.GetNejimakiFlow) == true)
        {
            transform.Find("Extention/ExtentionChair/Nejimaki").transform.gameObject.SetActive(false);
            transform.Find("NejimakiBG").transform.gameObject.SetActive(false);
        }

        //👉チャックを開けた時間違い探し
        if (FlagModel.GetFlag(FlagModel.Key.OpenChairFlow) == true)
        {
            transform.Find("Extention/ExtentionChair/chack").transform.gameObject.SetActive(true);
            transform.Find("chackBG").transform.gameObject.SetActive(true);
        }

        // With both balls placed, the ball collider is swapped for the dial colliders, the dial
        // text and the OK button. This must run before the SolutionKinkoFlow block, which hides
        // the dials again when the safe is already solved. It repeats the block at the end of the
        // BallCol handler.
        if (FlagModel.GetFlag(FlagModel.Key.UseBlueBallFlow) == true &&
            FlagModel.GetFlag(FlagModel.Key.UseRedBallFlow) == true)
        {
            transform.Find("Extention/ExtentionKinko/BallCol").gameObject.SetActive(false);
            transform.Find("Extention/ExtentionKinko/Coliders").gameObject.SetActive(true);
            transform.Find("Extention/ExtentionKinko/string").gameObject.SetActive(true);
            transform.Find("Extention/ExtentionKinko/OK").gameObject.SetActive(true);
        }
        // Each placed ball is shown in the safe inset and hidden from the "whole" object, as in
        // the BallCol handler.
        if (FlagModel.GetFlag(FlagModel.Key.UseBlueBallFlow) == true)
        {
            Debug.Log("とおってる");
            transform.Find("Extention/ExtentionKinko/ball/blueBall").gameObject.SetActive(true);
            transform.Find("whole/blue").gameObject.SetActive(false);
        }
        if (FlagModel.GetFlag(FlagModel.Key.UseRedBallFlow) == true)
        {
            transform.Find("Extention/ExtentionKinko/ball/redBall").gameObject.SetActive(true);
            transform.Find("whole/red").gameObject.SetActive(false);
        }
        // Once solved, the dials, their text and OK are hidden. The open-safe sprite and the key
        // are not restored here; the ExtentionKinko click handler does that.
        if (FlagModel.GetFlag(FlagModel.Key.SolutionKinkoFlow) == true)
        {
            transform.Find("Extention/ExtentionKinko/string").transform.gameObject.SetActive(false);
            transform.Find("Extention/ExtentionKinko/OK").transform.gameObject.SetActive(false);
            transform.Find("Extention/ExtentionKinko/Coliders").transform.gameObject.SetActive(false);
        }











        // 本棚本クリック時
        L3_ClickEvent.SetOnClickEvent(transform.Find("bookColider"), () =>
        {

            //つながりの章を見てたらreturn
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true)
            {
                return;
            }

            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,難しい書類ばっかだわ。,マリー,komari", clickWaitFlag = true } });
        });


        // 本棚の写真
        L3_ClickEvent.SetOnClickEvent(transform.Find("pictureColider"), () =>
        {

            // Until LookPicture is set, the picture popup opens. Afterwards, clicks give only the
            // two-line dialogue.
            if (FlagModel.GetFlag(FlagModel.Key.LookPicture) == false)
            {
                transform.Find("Extention/ExtentionPicture").GetComponent<PopupAnimationController>().View();
            }
            else
            {
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "TextView,この写真はここに置いていこう……。,マリー,tere", clickWaitFlag = true },
                    new EventData() { data = "TextView,この館に、素敵な一家が暮らしてた証拠だもの。,マリー,nigawarai", clickWaitFlag = true }
                });
            }
        });

        //本棚の写真の閉じる
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionPicture/peke"), () =>
        {
            transform.Find("Extention/ExtentionPicture").GetComponent<PopupAnimationController>().Hide();
            // LookPicture is set when the popup is closed, not when it is opened. The picture
            // therefore keeps reopening until the player closes it once with this button.
            FlagModel.SetFlag(FlagModel.Key.LookPicture, true);

            //ギャラリー追加
            if (FlagModel.GetFlag(FlagModel.Key.Story6) == false)
            {
                // Gallery image 2 is unlocked together with Story6, and only while the Story6 flag
                // is unset. This guards against unlocking and playing it on every later close.
                UserData.SetGalleryImageEnable(2);
                StoryController.StartStory("Story6");
            }

        });

        //👉ネジ巻き説明文の表示
        L3_ClickEvent.SetOnClickEvent(transform.Find("chairColider"), () =>
        {
            transform.Find("Extention/ExtentionChair").GetComponent<PopupAnimationController>().View();
        });
        //👉ネジ巻き説明文の閉じる
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChair/peke"), () =>
        {
            transform.Find("Extention/ExtentionChair").GetComponent<PopupAnimationController>().Hide();
        });

        //👉ネジ巻きをクリックして、入手
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChair/Nejimaki"), () =>
        {//👉フラグと入手
            // When ItemModel.IsEnableGet returns false, only the popup is shown. The item stays in
            // place and no flag changes.
            if (ItemModel.IsEnableGet() == false)
            {
                Popup_EnableGetPopup.View();
            }
            else
            {
                // The item event and the dialogue are queued in two separate StartEvent calls. The
                // hides and the flag are set in the same click, mirroring the restore block in
                // Initialize.
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "GetItem,nejimaki", clickWaitFlag = true } });
                transform.Find("Extention/ExtentionChair/Nejimaki").transform.gameObject.SetActive(false);
                transform.Find("NejimakiBG").transform.gameObject.SetActive(false);
                FlagModel.SetFlag(FlagModel.Key.GetNejimakiFlow, true);
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "TextView,こんな所にネジ巻きが落ちてた！,マリー,warai", clickWaitFlag = true },
                    new EventData() { data = "TextView,どこかに使えるかもしれません。\n持っておきましょう。,レオーネ,warai", clickWaitFlag = true } });



            }
        });

        //👉ぬいぐるみのチャックをクリック(ぬいぐるみの中のアンゴお披露目)
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChair/chackColider"), () =>
        {

            // The first click opens the zipper, plays its sound and sets OpenChairFlow. Later
            // clicks swap the chair popup for the Ango popup. When StartFlag is set, that second
            // branch returns before either popup changes.
            if (FlagModel.GetFlag(FlagModel.Key.OpenChairFlow) == false)
            {
                //👉へんか
                transform.Find("Extention/ExtentionChair/chack").transform.gameObject.SetActive(true);
                transform.Find("chackBG").transform.gameObject.SetActive(true);
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/zipper") as AudioClip, 0.4f);
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "TextView,わっ！中から何か出てきた！,マリー,odoroki", clickWaitFlag = true } });
                FlagModel.SetFlag(FlagModel.Key.OpenChairFlow, true);
            }
            else
            {

                //つながりの章を見てたらreturn
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true)
                {
                    return;
                }
                // The chair popup is hidden before the Ango popup is viewed, so only one of the
                // two is open.
                transform.Find("Extention/ExtentionChair").GetComponent<PopupAnimationController>().Hide();
                transform.Find("Extention/ExtentionAngo").GetComponent<PopupAnimationController>().View();

                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "TextView,これは何でしょう……？,レオーネ,odoroki", clickWaitFlag = true } });
            }

        });


        //👉アンゴの閉じるボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionAngo/peke"), () =>
        {
            transform.Find("Extention/ExtentionAngo").GetComponent<PopupAnimationController>().Hide();
        });




        //👉アンゴ回文のクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChair/chairHintcolider"), () =>
        {

            // Unlike the chair-zipper branch, the popup swap here happens before the StartFlag
            // check. The hint opens in every case, and only the dialogue is skipped.
            transform.Find("Extention/ExtentionChair").GetComponent<PopupAnimationController>().Hide();
            transform.Find("Extention/ExtentionChaitHint").GetComponent<PopupAnimationController>().View();



            //つながりの章を見てたらreturn
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true)
            {
                return;
            }
            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,これ、どういう意味だろう……？,マリー,komari", clickWaitFlag = true },
                new EventData() { data = "TextView,謎かけのようですね。,レオーネ,defa", clickWaitFlag = true }
            });


        });


        //👉アンゴ回文の閉じるのクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionChaitHint/peke"), () =>
        {

            transform.Find("Extention/ExtentionChaitHint").GetComponent<PopupAnimationController>().Hide();
        });










        //👉金庫のクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("kinkoColider"), () =>
        {

            transform.Find("Extention/ExtentionKinko").GetComponent<PopupAnimationController>().View();

        });

        //👉金庫の閉じるボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/peke"), () =>
        {
            transform.Find("Extention/ExtentionKinko").GetComponent<PopupAnimationController>().Hide();

            //S7
            if (FlagModel.GetFlag(FlagModel.Key.Story7) == false && FlagModel.GetFlag(FlagModel.Key.GetKey3oFlow) == true)
            {
                StoryController.StartStory("Story7");
            }
        });



        //👉金庫のボールをクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/BallCol"), () =>
        {
            // The branches are checked in order. Once the key is taken, every click gets the same
            // line. Otherwise a ball is placed only when that ball is the selected item and has
            // not been placed yet, so a ball cannot be used twice.
            if (FlagModel.GetFlag(FlagModel.Key.GetKey3oFlow) == true)
            {
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "TextView,もうここには何も無いみたい。,マリー,hohoemi", clickWaitFlag = true } });

            }
            else if (EscapeGameManager.selectedItemID == "redBall" && FlagModel.GetFlag(FlagModel.Key.UseRedBallFlow) == false)
            {
                transform.Find("Extention/ExtentionKinko/ball/redBall").gameObject.SetActive(true);
                transform.Find("whole/red").gameObject.SetActive(false);
                // The used ball is removed from the inventory, the bag view is refreshed and the
                // selection is cleared before the flag is set.
                ItemModel.UserLostItemByID("redBall");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                FlagModel.SetFlag(FlagModel.Key.UseRedBallFlow, true);

                // The second ball to be placed gets the discovery sound and a different line. The
                // first gets the insert sound.
                if (FlagModel.GetFlag(FlagModel.Key.UseBlueBallFlow) == true)
                {
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/discovery") as AudioClip, 0.4f);
                    EscapeGameManager.StartEvent(new EventData[] {
                        new EventData() { data = "TextView,これもぴったりはまったわ！,マリー,hohoemi", clickWaitFlag = true } });
                }
                else
                {
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip, 0.4f);
                    EscapeGameManager.StartEvent(new EventData[] {
                        new EventData() { data = "TextView,ぴったりだわ！,マリー,hohoemi", clickWaitFlag = true } });


                }

            }
            else if (EscapeGameManager.selectedItemID == "blueBall" && FlagModel.GetFlag(FlagModel.Key.UseBlueBallFlow) == false)
            {
                transform.Find("Extention/ExtentionKinko/ball/blueBall").gameObject.SetActive(true);
                transform.Find("whole/blue").gameObject.SetActive(false);
                ItemModel.UserLostItemByID("blueBall");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();

                FlagModel.SetFlag(FlagModel.Key.UseBlueBallFlow, true);

                if (FlagModel.GetFlag(FlagModel.Key.UseRedBallFlow) == true)
                {
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/discovery") as AudioClip, 0.4f);
                    EscapeGameManager.StartEvent(new EventData[] {
                        new EventData() { data = "TextView,これもぴったりはまったわ！,マリー,hohoemi", clickWaitFlag = true } });
                }
                else
                {
                    L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip, 0.4f);
                    EscapeGameManager.StartEvent(new EventData[] {
                        new EventData() { data = "TextView,ぴったりだわ！,マリー,hohoemi", clickWaitFlag = true } });

                }

            }
            else
            {

                //つながりの章を見てたらreturn
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true)
                {
                    return;
                }
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "TextView,これはどうやら、金庫のようですね。,レオーネ,defa", clickWaitFlag = true } });
            }


            // Checked after every placement, so the dials appear right when the second ball goes
            // in, whichever colour it is.
            if (FlagModel.GetFlag(FlagModel.Key.UseBlueBallFlow) == true &&
            FlagModel.GetFlag(FlagModel.Key.UseRedBallFlow) == true)
            {
                transform.Find("Extention/ExtentionKinko/BallCol").gameObject.SetActive(false);
                transform.Find("Extention/ExtentionKinko/Coliders").gameObject.SetActive(true);
                transform.Find("Extention/ExtentionKinko/string").gameObject.SetActive(true);
                transform.Find("Extention/ExtentionKinko/OK").gameObject.SetActive(true);
            }

        });


        //👉1番の数字のクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/Coliders/1"), () =>
        {
            // The value wraps 6 → 7 → 0, giving seven positions that match ConvertString's seven
            // cases. The text under string/1 is rewritten after every click.
            number1++;

            if (number1 == 7)
            {
                number1 = 0;
            }
            transform.Find("Extention/ExtentionKinko/string/1").GetComponent<TextMeshPro>().text = ConvertString(number1);
        }, true);

        //👉2番の数字のクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/Coliders/2"), () =>
        {
            // Same cycle for the second dial.
            number2++;

            if (number2 == 7)
            {
                number2 = 0;
            }
            transform.Find("Extention/ExtentionKinko/string/2").GetComponent<TextMeshPro>().text = ConvertString(number2);
        }, true);

        //👉3番の数字のクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/Coliders/3"), () =>
        {
            // Same cycle for the third dial.
            number3++;

            if (number3 == 7)
            {
                number3 = 0;
            }
            transform.Find("Extention/ExtentionKinko/string/3").GetComponent<TextMeshPro>().text = ConvertString(number3);
        }, true);

        //👉4番の数字のクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/Coliders/4"), () =>
        {
            // Same cycle for the fourth dial.
            number4++;

            if (number4 == 7)
            {
                number4 = 0;
            }
            transform.Find("Extention/ExtentionKinko/string/4").GetComponent<TextMeshPro>().text = ConvertString(number4);
        }, true);

        //👉OKボタンのクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/OK"), () =>
        {
            // Checks the four current dial values. See SolutionCheak for both outcomes.
            SolutionCheak();
        }, true);

        //👉 鍵のクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko/key3"), () =>
        {
            //👉フラグと入手
            if (ItemModel.IsEnableGet() == false)
            {
                // If ItemModel.IsEnableGet returns false, the key stays in the safe and
                // GetKey3oFlow is not set.
                Popup_EnableGetPopup.View();
            }
            else
            {
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "GetItem,key3", clickWaitFlag = true } });
                EscapeGameManager.StartEvent(new EventData[] {
                    new EventData() { data = "TextView,鍵だわ！,マリー,withWarai", clickWaitFlag = true } });
                transform.Find("Extention/ExtentionKinko/key3").gameObject.SetActive(false);

                // GetKey3oFlow changes the BallCol response, allows Story7 when the safe closes,
                // and keeps the key hidden when the open safe is shown again.
                FlagModel.SetFlag(FlagModel.Key.GetKey3oFlow, true);

            }
        }, true);









        //👉日記帳の表示
        L3_ClickEvent.SetOnClickEvent(transform.Find("diaryColider"), () =>
        {
            // Opening the diary always restarts at page 1 and reloads its sprite from the
            // Resources path ending in "diary1". Its second line is the same one TapText gives for
            // page 1.
            pageNumber = 1;
            firstWatchFlag = false;
            pageRenderer = transform.Find("Extention/ExtentionDiarly").gameObject.GetComponent<SpriteRenderer>();
            pageRenderer.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/HostRoom/Image/diary" + pageNumber);

            transform.Find("Extention/ExtentionDiarly").GetComponent<PopupAnimationController>().View();

            //つながりの章を見てたらreturn
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true)
            {
                return;
            }
            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,少し読んでみましょう。,マリー,hohoemi", clickWaitFlag = true },
                new EventData() { data = "TextView,お転婆な女の子だったのね。,マリー,hohoemi", clickWaitFlag = true }
            });
        });

        //👉閉じるのクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionDiarly/peke"), () =>
        {
            transform.Find("Extention/ExtentionDiarly").GetComponent<PopupAnimationController>().Hide();

        });

        //👉ページめくりのクリック
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionDiarly/Direction/direction_right"), () =>
        {
            pageNumber++;
            // Pages run 1..5. From 5 a click goes to 6, which wraps to 1, so the page-1 sprite and
            // line come back.
            if (pageNumber == 6)
            {
                pageNumber = 1;
            }

            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/book") as AudioClip, 0.4f);
            // TapText receives the page number after the wrap, so its line matches the sprite
            // loaded next.
            TapText(pageNumber);
            pageRenderer = transform.Find("Extention/ExtentionDiarly").gameObject.GetComponent<SpriteRenderer>();
            pageRenderer.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/HostRoom/Image/diary" + pageNumber);
        }, true);



        // Clicking the safe popup itself does something only once the puzzle is solved. It swaps
        // in the open-safe sprite, hides the dial text and balls, shows the key unless it has been
        // taken, and plays the sound on every such click.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKinko"), () =>
        {
            Debug.Log("きてる");
            if (FlagModel.GetFlag(FlagModel.Key.SolutionKinkoFlow) == true)
            {
                // solutionSprite is fetched again here before each use rather than kept from an
                // earlier call.
                solutionSprite = transform.Find("Extention/ExtentionKinko").gameObject.GetComponent<SpriteRenderer>();
                solutionSprite.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Game/Room/HostRoom/Image/kinkoOpen");
                transform.Find("Extention/ExtentionKinko/string").transform.gameObject.SetActive(false);
                transform.Find("Extention/ExtentionKinko/ball/redBall").gameObject.SetActive(false);
                transform.Find("Extention/ExtentionKinko/ball/blueBall").gameObject.SetActive(false);
                // The key is shown first, then hidden again if GetKey3oFlow is already set, so a
                // taken key never reappears.
                transform.Find("Extention/ExtentionKinko/key3").transform.gameObject.SetActive(true);
                if (FlagModel.GetFlag(FlagModel.Key.GetKey3oFlow) == true)
                {
                    transform.Find("Extention/ExtentionKinko/key3").gameObject.SetActive(false);
                }

                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/jail") as AudioClip, 0.4f);
            }
        });






    }


    //👉数字系
    public string ConvertString(int number)
    {
        // Maps the dial values 0..6 to one glyph each; any other value falls through to the last
        // return. The dial handlers only produce 0..6.
        if (number == 0)
        {
            return "ア";
        }
        if (number == 1)
        {
            return "ガ";
        }
        if (number == 2)
        {
            return "サ";
        }
        if (number == 3)
        {
            return "ナ";
        }
        if (number == 4)
        {
            return "ツ";
        }
        if (number == 5)
        {
            return "グ";
        }
        if (number == 6)
        {
            return "ン";
        }
        return "無";
    }

    //👉解答チェック
    public void SolutionCheak()
    {

        // The answer is 3, 1, 5, 4, which ConvertString displays as ナ, ガ, グ, ツ. On success the
        // dials and OK are hidden and SolutionKinkoFlow is set. The open-safe sprite appears on a
        // later click of the safe popup.
        if (number1 == 3 && number2 == 1 && number3 == 5 && number4 == 4)
        {
            transform.Find("Extention/ExtentionKinko/Coliders").transform.gameObject.SetActive(false);
            transform.Find("Extention/ExtentionKinko/OK").transform.gameObject.SetActive(false);
            FlagModel.SetFlag(FlagModel.Key.SolutionKinkoFlow, true);
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/key_open") as AudioClip, 0.4f);
            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,やったわレオーネ！大正解！,マリー,nikoniko", clickWaitFlag = true },
                new EventData() { data = "TextView,流石ですお嬢さん！,レオーネ,warai", clickWaitFlag = true }
            });
        }
        else
        {
            // A wrong answer resets all four dials to 0 and rewrites each label, so every slot
            // shows ア and the player starts over.
            number1 = 0;
            number2 = 0;
            number3 = 0;
            number4 = 0;
            transform.Find("Extention/ExtentionKinko/string/1").GetComponent<TextMeshPro>().text = ConvertString(number1);
            transform.Find("Extention/ExtentionKinko/string/2").GetComponent<TextMeshPro>().text = ConvertString(number2);
            transform.Find("Extention/ExtentionKinko/string/3").GetComponent<TextMeshPro>().text = ConvertString(number3);
            transform.Find("Extention/ExtentionKinko/string/4").GetComponent<TextMeshPro>().text = ConvertString(number4);
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hazure") as AudioClip, 0.4f);

            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,んうう、わたしこういうの苦手……。,マリー,komari", clickWaitFlag = true },
                new EventData() { data = "TextView,もう一度考えて見ましょう,レオーネ,hohoemi", clickWaitFlag = true }
            });
        }
    }







    //つながり用
    private SpriteRenderer pageRenderer;
    /// <summary>
    /// Serialized page index shared by the diary open handler, which sets it to 1, and the
    /// page-turn handler, which steps it through 1..5.
    /// </summary>
    [SerializeField] private int pageNumber = 1;







    //👉キンコのSprite変更
    private static SpriteRenderer solutionSprite;

    private bool firstWatchFlag = false;

    //👉ストーリー
    //👉日記帳クリック後、読んで次にクリックした際に再生
    public void TapText(int pageNumber)
    {
        //つながりの章を見てたらreturn
        if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag) == true)
        {
            return;
        }

        if (pageNumber == 1)
        {


            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,お転婆な女の子だったのね。,マリー,hohoemi", clickWaitFlag = true }
            });
        }
        else if (pageNumber == 2)
        {

            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,あ、私が知ってる本ばっかりだ！,マリー,warai", clickWaitFlag = true }
            });


        }
        else if (pageNumber == 3)
        {

            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,板の裏……？,マリー,nigaWarai", clickWaitFlag = true }
            });


        }
        else if (pageNumber == 4)
        {

            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,あはは。諦めていますね。,レオーネ,warai", clickWaitFlag = true }
            });
        }
        else if (pageNumber == 5)
        {

            EscapeGameManager.StartEvent(new EventData[] {
                new EventData() { data = "TextView,あれ？このページだけ破れてる……。,マリー,komari", clickWaitFlag = true }
            });


        }
    }











}
