/*
 * Sets up an interactive room scene in which objects react to clicks according to saved progress
 * flags, the currently selected inventory item and three digits held in this component. Initialize
 * first reads FlagModel flags to restore which objects are shown or hidden, then registers a click
 * handler on each interactive child found by path. Those handlers consume or grant items, set the
 * same flags that the restore step reads, play sounds and queue dialogue through
 * EscapeGameManager.StartEvent, so a reload reproduces the room as it was left. A three-digit box
 * lock is the only state kept in fields: its digit buttons and OK button share number1 to number3.
 * No click responds until Initialize has run, because every handler is attached there.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour whose child hierarchy must contain every path passed to transform.Find below. A
/// missing child makes Find return null, and the following gameObject or GetComponent call then
/// throws.
/// </summary>
public class StudyController : MonoBehaviour
{
    /// <summary>
    /// Digit shown on the first wheel of the box lock, kept between 0 and 9. It starts at 0 as an
    /// int field, and Initialize sets it to 1 when the box is already solved.
    /// </summary>
    int number1;
    /// <summary>
    /// Second lock digit, with the same 0 to 9 range; it is set to 3 when the box is already
    /// solved.
    /// </summary>
    int number2;
    /// <summary>
    /// Third lock digit, with the same 0 to 9 range; it is set to 4 when the box is already solved.
    /// </summary>
    int number3;

    /// <summary>
    /// Restores visible state from flags, then wires every click handler and finally hides the coin
    /// if it was collected. It should run once per scene setup: a second call would register the
    /// handlers again, and whether that adds to or replaces the earlier ones depends on
    /// L3_ClickEvent.
    /// </summary>
    public void Initialize()
    {
        Debug.Log("きました");
        // Restore block: each object that was picked up or used is hidden again, and each board or
        // button that was revealed is shown again, so the room matches the stored flags before any
        // click.
        if (FlagModel.GetFlag(FlagModel.Key.GetBlueWoodFlow))
            transform.Find("earth/erathOpen/borad").gameObject.SetActive(false);
        if (FlagModel.GetFlag(FlagModel.Key.UselongRodFlow))
            transform.Find("Extention/ExtentionSukima/cloth").gameObject.SetActive(false);
        if(FlagModel.GetFlag(FlagModel.Key.UseSmallBoxKeyFlow))
            transform.Find("Extention/ExtentionKeyBook/Kagi").gameObject.SetActive(false);
        if (FlagModel.GetFlag(FlagModel.Key.GetBlueRingFlow))
            transform.Find("Extention/ExtentionKeyBook/ring").gameObject.SetActive(false);
        // A board appears once its own flag is set. OK is shown only when both the blue and the
        // red boards are placed, which matches the rule the box handler uses further down.
        if (FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow))
            transform.Find("Extention/ExtentionHako/Board/blue").gameObject.SetActive(true);
        if (FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
            transform.Find("Extention/ExtentionHako/Board/red").gameObject.SetActive(true);
        if (FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
            transform.Find("Extention/ExtentionHako/OK").gameObject.SetActive(true);
        if (FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
            transform.Find("Extention/ExtentionHako/Board/red").gameObject.SetActive(true);
        if (FlagModel.GetFlag(FlagModel.Key.GetTetsunoTsumami))
            transform.Find("Extention/ExtentionHako/hakoOpen/tsumami").gameObject.SetActive(false);
        // A solved box skips the code entry. OK stays hidden, the open collider is active and the
        // KamikireFlow trigger becomes clickable.
        if (FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow))
        {
            transform.Find("Extention/ExtentionHako/OK").gameObject.SetActive(false);
            transform.Find("Extention/ExtentionHako/OpenColider").gameObject.SetActive(true);
            transform.Find("KamikireFlow").gameObject.SetActive(true);
        }
        // Having used the scissors on the paper also implies the box was solved. This block shows
        // the scissors overlay and repeats the solved-box state, so the room is correct even if
        // only this flag is checked.
        if (FlagModel.GetFlag(FlagModel.Key.UseHasamiFlowForKamikire))
        {
            transform.Find("Extention/ExtentionKamikire/Hasami").gameObject.SetActive(true);
            transform.Find("Extention/ExtentionHako/OK").gameObject.SetActive(false);
            transform.Find("Extention/ExtentionHako/OpenColider").gameObject.SetActive(true);
            transform.Find("KamikireFlow").gameObject.SetActive(true);
        }

        // KamikireFlow is active only after the box is solved. Clicking it opens the paper popup,
        // which is closed again through its peke child.
        L3_ClickEvent.SetOnClickEvent(transform.Find("KamikireFlow"), () => {
            transform.Find("Extention/ExtentionKamikire").GetComponent<PopupAnimationController>().View();
        });
        // 閉じるボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKamikire/peke"), () => {
            transform.Find("Extention/ExtentionKamikire").GetComponent<PopupAnimationController>().Hide();
        });

        // The paper popup's collider has three outcomes. Holding "Hasami" before it was used
        // places the scissors. Without that item it shows a hint line. After the scissors were
        // used it shows a closing line, unless FlagModel2's StartFlag is set.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKamikire/collider"), () => {
            //ハサミ使う場合
            if (EscapeGameManager.selectedItemID == "Hasami" && !FlagModel.GetFlag(FlagModel.Key.UseHasamiFlowForKamikire)) {
                transform.Find("Extention/ExtentionKamikire/Hasami").gameObject.SetActive(true);

                FlagModel.SetFlag(FlagModel.Key.UseHasamiFlowForKamikire, true);
                // The scissors leave the bag only when UseHasamiFlow is also set. Otherwise the
                // item stays in the inventory, even though this step is marked as done.
                if (FlagModel.GetFlag(FlagModel.Key.UseHasamiFlow))
                {
                    ItemModel.UserLostItemByID("Hasami");
                    // The bag view is refreshed and all selections are cleared right after the
                    // item is removed, so the UI no longer shows the consumed item as held.
                    Layout_Game.UpdateItemBagView();
                    Layout_Game.AllNoSelecetd();
                }

                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/put") as AudioClip);
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,わかったよ！\nハサミをこうして……！,マリー,warai", clickWaitFlag = true }
                    );
            }
            else if (!FlagModel.GetFlag(FlagModel.Key.UseHasamiFlowForKamikire)) {
                EscapeGameManager.StartEvent(
                     new EventData { data = "TextView,これは、どういう意味だろう？。,マリー,komari", clickWaitFlag = true }
                     );
            }
            else if (FlagModel.GetFlag(FlagModel.Key.UseHasamiFlowForKamikire))
            {
                // While FlagModel2's StartFlag is set, the click does nothing at all, and no
                // dialogue is queued.
                if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
                    return;
                }

                EscapeGameManager.StartEvent(
                       new EventData { data = "TextView,なるほど、そういう事でしたか,レオーネ,joke", clickWaitFlag = true }
                       );
            }
        }, false);


        //------------------------移動系
        // 移動矢印
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), () => {
            // The back arrow leaves for the room named "Corridor4".
            EscapeGameManager.ChangeRoom("Corridor4");       // 3->4
        }, false);
        L3_ClickEvent.SetOnClickEvent(transform.Find("bookrColider"), () => {
            // Once OpenBoxFlow is set, the book collider ignores clicks, so the discovery popup,
            // sound and dialogue appear only before that point.
            if (FlagModel.GetFlag(FlagModel.Key.OpenBoxFlow)) return; 
            transform.Find("Extention/ExtentionKomadoriBook").GetComponent<PopupAnimationController>().View();
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/discovery") as AudioClip);
            EscapeGameManager.StartEvent(
                new EventData{ data = "TextView,見つけたわ！\nこの本、さっきの箱の鳥と一緒！,マリー,withWarai", clickWaitFlag= true },
                new EventData{ data = "TextView,これでようやくお人形を持って帰れるわ！,マリー,nikoniko", clickWaitFlag= true }
            );
        });


        // 閉じるボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKomadoriBook/peke"), () => {
            transform.Find("Extention/ExtentionKomadoriBook").GetComponent<PopupAnimationController>().Hide();
        });

        // 穴（地球儀）
        L3_ClickEvent.SetOnClickEvent(transform.Find("earth/erathClose"), () => {
            // The globe toggles between two objects: clicking the closed one swaps to the open
            // one, and clicking the open one (handler below) swaps back.
            transform.Find("earth/erathClose").gameObject.SetActive(false);
            transform.Find("earth/erathOpen").gameObject.SetActive(true);
            // The return comes after the toggle, so the globe still opens while StartFlag is set;
            // only the message is suppressed.
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
                return;
            }

            // The "nothing left" line appears only after the board inside has been taken. Before
            // that, opening the globe shows the board itself.
            if (FlagModel.GetFlag(FlagModel.Key.GetBlueWoodFlow))
            EscapeGameManager.StartEvent(
                new EventData { data = "TextView,もう何も無いみたい。,マリー,withWarai", clickWaitFlag = true }
                );
        }, false);
        L3_ClickEvent.SetOnClickEvent(transform.Find("earth/erathOpen"), () => {
            transform.Find("earth/erathClose").gameObject.SetActive(true);
            transform.Find("earth/erathOpen").gameObject.SetActive(false);
        }, false);
        // Taking the board first asks ItemModel.IsEnableGet. If it returns false, the popup
        // explaining this is shown and the board stays in place with no flag set.
        L3_ClickEvent.SetOnClickEvent(transform.Find("earth/erathOpen/borad"), () => {
            if (!ItemModel.IsEnableGet()) {
                Popup_EnableGetPopup.View();
                return;
            }

            // "Kinoita2" is the item that the box handler later accepts as the blue board.
            EscapeGameManager.StartEvent(new EventData { data = "GetItem,Kinoita2", clickWaitFlag = true });

            // The board is hidden and GetBlueWoodFlow is set together. Initialize reads that flag
            // to keep the board hidden after a reload, and the globe message above reads it to
            // report that nothing is left.
            transform.Find("earth/erathOpen/borad").gameObject.SetActive(false);
            FlagModel.SetFlag(FlagModel.Key.GetBlueWoodFlow, true);
            EscapeGameManager.StartEvent( 
                new EventData { data = "TextView,花柄の板を見つけたわ！,マリー,withWarai", clickWaitFlag = true },
                new EventData { data = "TextView,ご機嫌ですね、お嬢さん。,レオーネ,hohoemi", clickWaitFlag = true },
                new EventData { data = "TextView,なんだか宝探しみたいで楽しくなってきちゃった！,マリー,warai", clickWaitFlag = true }
                );
        }, false); 


        // 隙間の紙
        L3_ClickEvent.SetOnClickEvent(transform.Find("sukimaColider"), () => {
            // Opens the gap popup. Its cloth and collider are handled below, and its peke child
            // closes it.
            transform.Find("Extention/ExtentionSukima").GetComponent<PopupAnimationController>().View();
        });

        // 閉じるボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSukima/peke"), () => {
            transform.Find("Extention/ExtentionSukima").GetComponent<PopupAnimationController>().Hide();
        });
        // 紙
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionSukima/clothrColider"), () => {
            //長い棒がえのんがいぼう
            if (EscapeGameManager.selectedItemID == "EnongaiBou" && !FlagModel.GetFlag(FlagModel.Key.UselongRodFlow))
            {
                // The space check comes before anything changes, so a full bag leaves the rod in
                // the inventory and the cloth in the gap.
                if (!ItemModel.IsEnableGet()) {
                    Popup_EnableGetPopup.View();
                    return;
                }

                transform.Find("Extention/ExtentionSukima/cloth").gameObject.SetActive(false);
                // The rod is spent in exchange for the "ShirokijinoNuno" item.
                ItemModel.UserLostItemByID("EnongaiBou");
                EscapeGameManager.StartEvent(new EventData { data = "GetItem,ShirokijinoNuno", clickWaitFlag = true });
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,真っ白な布が出てきた！,マリー,pokan", clickWaitFlag = true },
                    new EventData { data = "TextView,おやっ？\nこれは何に使う布だったかな……？,レオーネ,huuum", clickWaitFlag = true }
                    );
                // The bag view is refreshed and the selection is cleared only after the item swap,
                // so the view reflects both the lost rod and the new cloth.
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                // The flag is set last. Initialize uses it to keep the cloth hidden, and the
                // branches below use it to pick the message.
                FlagModel.SetFlag(FlagModel.Key.UselongRodFlow, true);
            }
            else if (!FlagModel.GetFlag(FlagModel.Key.UselongRodFlow)) {
                EscapeGameManager.StartEvent(
                     new EventData { data = "TextView,何か挟まっているみたいだけど、\n手が届かないわ。,マリー,komari", clickWaitFlag = true },
                     new EventData { data = "TextView,何か引っ掛けるものがあれば良いのですが。,レオーネ,huuum", clickWaitFlag = true }
                     );
            }
            else if (FlagModel.GetFlag(FlagModel.Key.UselongRodFlow)) {
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,もう何も無いみたい。,マリー,hohoemi", clickWaitFlag = true }
                    );
            }
        }, false);
        // Opens the box popup. The box's board slot, digit wheels, OK button and open collider all
        // live under it.
        L3_ClickEvent.SetOnClickEvent(transform.Find("hakoColider"), () => {
            transform.Find("Extention/ExtentionHako").GetComponent<PopupAnimationController>().View();
        });
        // 閉じるボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/peke"), () => {
            transform.Find("Extention/ExtentionHako").GetComponent<PopupAnimationController>().Hide();
        });
        //箱
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/boardColider"), () => {
            //板
            //赤
            if (EscapeGameManager.selectedItemID == "Kinoita1" && !FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow) && !FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
            {
                // Placing a board shows its overlay, removes the item, refreshes the bag and
                // clears the selection, then sets the flag that Initialize uses to show the
                // overlay again.
                transform.Find("Extention/ExtentionHako/Board/red").gameObject.SetActive(true);
                ItemModel.UserLostItemByID("Kinoita1");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                FlagModel.SetFlag(FlagModel.Key.UseRedBoardFlow, true);
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip);
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,うまくはまったわ！,マリー,withWarai", clickWaitFlag = true }
                    );

            }
            //青
            else if (EscapeGameManager.selectedItemID == "Kinoita2" && !FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow) && !FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow))
            {
                transform.Find("Extention/ExtentionHako/Board/blue").gameObject.SetActive(true);
                ItemModel.UserLostItemByID("Kinoita2");
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                FlagModel.SetFlag(FlagModel.Key.UseBlueBoardFlow, true);
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/mono_in") as AudioClip);
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,うまくはまったようですね。,レオーネ,hohoemi", clickWaitFlag = true }
                    );
            }
            else if (FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow)) {

            }
            else if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow)) {
                // With both boards placed no message is needed, because the check below reveals OK
                // instead. With either board missing, the "parts missing" line is shown.
                if (FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow)) {
                }
                else {
                    EscapeGameManager.StartEvent(
                         new EventData { data = "TextView,どうやら部品が足りないようですね...,レオーネ,komari", clickWaitFlag = true }
                         );
                }
            }
            //板全部埋め込んだ時入力欄の表示
            if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow) && FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
            {
                Debug.Log("これだべ");
                transform.Find("Extention/ExtentionHako/OK").gameObject.SetActive(true);
            }
        });
        //ナンバーボタン操作
        //【1】
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/Coliders/col1"), () => {
            if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow) && FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
            {
                if (FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow))
                {
                    transform.Find("Extention/ExtentionHako/hakoOpen").gameObject.SetActive(true);
                }
                else
                {
                    // The digit increases and wraps after 9. For example, 9 + 1 = 10, which is
                    // reset to 0. Reaching 4 from 0 takes four clicks.
                    number1++;
                    if (number1 == 10)
                    {
                        number1 = 0;
                    }
                                
                // The TextMeshPro label is rewritten after each step, so the displayed digit
                // always equals number1.
                transform.Find("Extention/ExtentionHako/number/1").GetComponent<TMPro.TextMeshPro>().text = "" + number1;
            }
                

            }
            else if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow)) {
                if (FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow)) {
                }
                else {
                    EscapeGameManager.StartEvent(
                         new EventData { data = "TextView,どうやら部品が足りないようですね...,レオーネ,komari", clickWaitFlag = true }
                         );
                }
            }
        }, true);
        //【2】
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/Coliders/col2"), () => {
            if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow) && FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow)) {
                if (FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow))
                {
                    transform.Find("Extention/ExtentionHako/hakoOpen").gameObject.SetActive(true);
                }
                else
                {
                    // Wraps the second wheel in the same way. For example, three clicks from 0
                    // show 3.
                    number2++;
                    if (number2 == 10)
                    {
                        number2 = 0;
                    }
                transform.Find("Extention/ExtentionHako/number/2").GetComponent<TMPro.TextMeshPro>().text = "" + number2;
            }
            }
            else if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow)) {
                if (FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow)) {
                }
                else {
                    EscapeGameManager.StartEvent(
                         new EventData { data = "TextView,どうやら部品が足りないようですね...,レオーネ,komari", clickWaitFlag = true }
                         );
                }
            }
        }, true);
        //【3】
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/Coliders/col3"), () => {
            if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow) && FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
            {
                if (FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow))
                {
                    transform.Find("Extention/ExtentionHako/hakoOpen").gameObject.SetActive(true);
                }
                else
                {
                    // Wraps the third wheel in the same way, then updates its label.
                    number3++;
                    if (number3 == 10)
                    {
                        number3 = 0;
                    }
                    transform.Find("Extention/ExtentionHako/number/3").GetComponent<TMPro.TextMeshPro>().text = "" + number3;
                }
            }
            else if (!FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow)) {
                if (FlagModel.GetFlag(FlagModel.Key.UseBlueBoardFlow) && FlagModel.GetFlag(FlagModel.Key.UseRedBoardFlow))
                {

                }
                else
                {
                    EscapeGameManager.StartEvent(
                         new EventData { data = "TextView,どうやら部品が足りないようですね...,レオーネ,komari", clickWaitFlag = true }
                         );
                }
            }
        }, true);
        // When the box was solved earlier, the wheels are set to the solution 1, 3, 4 and drawn,
        // so the popup shows the accepted code instead of zeros.
        if (FlagModel.GetFlag(FlagModel.Key.SolutionHakoFlow)) {
            number1 = 1;
            number2 = 3;
            number3 = 4;
            transform.Find("Extention/ExtentionHako/number/1").GetComponent<TMPro.TextMeshPro>().text = "" + number1;
            transform.Find("Extention/ExtentionHako/number/2").GetComponent<TMPro.TextMeshPro>().text = "" + number2;
            transform.Find("Extention/ExtentionHako/number/3").GetComponent<TMPro.TextMeshPro>().text = "" + number3;
        }
        //Okするボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/OK"), () => {
            // The code is accepted only as exactly 1, 3, 4. For example, wheels at 1, 3, 5 fall to
            // the else branch, which resets all three to 0.
            if (number1 == 1 && number2 == 3 && number3 == 4) {
                // Success hides OK, enables the open collider, sets SolutionHakoFlow and shows
                // KamikireFlow. This is the same state Initialize restores when the flag is set.
                transform.Find("Extention/ExtentionHako/OK").gameObject.SetActive(false);
                transform.Find("Extention/ExtentionHako/OpenColider").gameObject.SetActive(true);
                FlagModel.SetFlag(FlagModel.Key.SolutionHakoFlow, true);
                transform.Find("KamikireFlow").gameObject.SetActive(true);
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/key_open") as AudioClip);
                EscapeGameManager.StartEvent(
                           new EventData { data = "TextView,やったぁ！\n鍵が開いたわ！,マリー,warai", clickWaitFlag = true },
                           new EventData { data = "TextView,おめでとうございます！お嬢さん！,レオーネ,warai", clickWaitFlag = true }
                           );
            }
            else {
                // A wrong code plays a failure sound and resets all three digits to 0. All three
                // labels then show 0, and the player has to dial the code again from zero.
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hazure") as AudioClip);
                number1 = 0;
                number2 = 0;
                number3 = 0;
                transform.Find("Extention/ExtentionHako/number/1").GetComponent<TMPro.TextMeshPro>().text = "" + number1;
                transform.Find("Extention/ExtentionHako/number/2").GetComponent<TMPro.TextMeshPro>().text = "" + number1;
                transform.Find("Extention/ExtentionHako/number/3").GetComponent<TMPro.TextMeshPro>().text = "" + number1;
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,どうやら不正解みたいね。,マリー,komari", clickWaitFlag = true }
                    );
            }
        },true);
        //箱開けるとこ
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/OpenColider"), () => {
            Debug.Log("ここでしょ");
            if (!transform.Find("Extention/ExtentionHako/hakoOpen").gameObject.activeSelf)
            {
                transform.Find("Extention/ExtentionHako/hakoOpen").gameObject.SetActive(true);
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/komado_open") as AudioClip);
            }
            else if (FlagModel.GetFlag(FlagModel.Key.GetTetsunoTsumami)) {
                EscapeGameManager.StartEvent(new EventData { data = "TextView,もう何も無いみたい。,マリー,hohoemi", clickWaitFlag = true });
            }

        },true);
        //本棚の本(右側)
        L3_ClickEvent.SetOnClickEvent(transform.Find("textBookColider"), () => {
            // The right-hand book dialogue plays only while StartFlag is not set. The early return
            // already guarantees this, so the later if always passes.
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
                return;
            }

            if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,わあ、可愛い表紙！\nとっても綺麗！,マリー,withWarai", clickWaitFlag = true },
                    new EventData { data = "TextView,お好きですか？\nその本の表紙が……。,レオーネ,tere", clickWaitFlag = true },
                    new EventData { data = "TextView,うん！とっても気に入ったわ！\nわたし、この部屋大好き！,マリー,nikoniko", clickWaitFlag = true },
                    new EventData { data = "TextView,きっとこの部屋の主人も、\nそれを聞いたら喜ぶ事でしょう。,レオーネ,tere", clickWaitFlag = true }
                    );
        },true);

        //本棚の本(左側)
        L3_ClickEvent.SetOnClickEvent(transform.Find("textBookColider2"), () => {
            // The left-hand books play their dialogue only while StartFlag is not set; otherwise
            // the click does nothing.
            if (!FlagModel2.GetFlag(FlagModel2.Key.StartFlag))
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,こっちは難しい本ばかりだわ。,マリー,komari", clickWaitFlag = true },
                    new EventData { data = "TextView,お嬢さんのお年頃では難しいかもしれませんね。,レオーネ,joke", clickWaitFlag = true },
                    new EventData { data = "TextView,むぅ。,マリー,ikari", clickWaitFlag = true }
                    );
        },true);
        //箱の取っ手を取る
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionHako/hakoOpen/tsumami"), () => {
            // The knob inside the open box can be taken once. If ItemModel.IsEnableGet returns
            // false, the click shows the bag popup and leaves the knob and its flag unchanged.
            if(!FlagModel.GetFlag(FlagModel.Key.GetTetsunoTsumami))
            {
                if (!ItemModel.IsEnableGet()) {
                    Popup_EnableGetPopup.View();
                    return;
                }

                EscapeGameManager.StartEvent(new EventData { data = "GetItem,TetsunoTsumami", clickWaitFlag = true });
                EscapeGameManager.StartEvent(
                   new EventData { data = "TextView,これ、ネジかしら？\nアヒルさんのお口みたいな形ね！,マリー,warai", clickWaitFlag = true },
                   new EventData { data = "TextView,ネジではなく、\n鉄のつまみのようですね。,レオーネ,hohoemi", clickWaitFlag = true }
                   );
                // Hiding the knob and setting GetTetsunoTsumami lets Initialize hide it on reload.
                // It also enables the "nothing left" reply on the open collider.
                transform.Find("Extention/ExtentionHako/hakoOpen/tsumami").gameObject.SetActive(false);
                FlagModel.SetFlag(FlagModel.Key.GetTetsunoTsumami, true);
            }
        },true);
        // Opens the locked book popup, which holds the lock, the closed and open covers and the
        // ring.
        L3_ClickEvent.SetOnClickEvent(transform.Find("withKeybookColider"), () => {
            transform.Find("Extention/ExtentionKeyBook").GetComponent<PopupAnimationController>().View();
        });
        // 閉じるボタン
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKeyBook/peke"), () => {
            transform.Find("Extention/ExtentionKeyBook").GetComponent<PopupAnimationController>().Hide();
        });
        //小さい鍵かぎ
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKeyBook/Kagi"), () => {
            // The lock opens only with "smallKey" selected and before UseSmallBoxKeyFlow is set.
            // The key is consumed, the lock image is hidden, and the bag and selection are
            // refreshed.
            if (EscapeGameManager.selectedItemID == "smallKey" && !FlagModel.GetFlag(FlagModel.Key.UseSmallBoxKeyFlow)) {
                ItemModel.UserLostItemByID("smallKey");
                transform.Find("Extention/ExtentionKeyBook/Kagi").gameObject.SetActive(false);
                Layout_Game.UpdateItemBagView();
                Layout_Game.AllNoSelecetd();
                FlagModel.SetFlag(FlagModel.Key.UseSmallBoxKeyFlow, true);
                L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/key_open") as AudioClip);
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,鍵が開いたわ！,マリー,hohoemi", clickWaitFlag = true },
                    new EventData { data = "TextView,ふふっ、私もお嬢さんとの探索が、楽しくなってきました…,レオーネ,joke", clickWaitFlag = true }
                    );
            }
            else if (!FlagModel.GetFlag(FlagModel.Key.UseSmallBoxKeyFlow)) {
                EscapeGameManager.StartEvent(new EventData { data = "TextView,鍵がかかってて開かないや……。,マリー,komari", clickWaitFlag = true },
                    new EventData { data = "TextView,はてっ、ここの鍵はどこにありましたかね ？,レオーネ,huuum", clickWaitFlag = true }
                    );
            }


        },true);
        // The closed cover swaps to the open cover only after the key was used. Before that,
        // clicking the cover has no effect.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKeyBook/BoolClose"), () => {
            if (FlagModel.GetFlag(FlagModel.Key.UseSmallBoxKeyFlow)) {
                transform.Find("Extention/ExtentionKeyBook/BoolClose").gameObject.SetActive(false);
                transform.Find("Extention/ExtentionKeyBook/BoolOpen").gameObject.SetActive(true);
            }
        });
        // The open cover only reports that nothing is left, and only after the ring was taken.
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKeyBook/BoolOpen"), () => {
            if (FlagModel.GetFlag(FlagModel.Key.GetBlueRingFlow)) {
                EscapeGameManager.StartEvent(
                    new EventData { data = "TextView,もう何も無いみたい。,マリー,komari", clickWaitFlag = true }
                    );
            }
        });
        //青いリング
        L3_ClickEvent.SetOnClickEvent(transform.Find("Extention/ExtentionKeyBook/ring"), () => {
            // Picking up the ring requires bag space. If there is none, the popup is shown and
            // nothing else changes.
            if (!ItemModel.IsEnableGet()) {
                Popup_EnableGetPopup.View();
                return;
            }
            
            // This handler does not check GetBlueRingFlow itself. Hiding the ring here, and in
            // Initialize when the flag is set, is what keeps it from being clicked again.
            transform.Find("Extention/ExtentionKeyBook/ring").gameObject.SetActive(false);
            EscapeGameManager.StartEvent(new EventData { data = "GetItem,blueRing", clickWaitFlag = true });
            EscapeGameManager.StartEvent(
                new EventData { data = "TextView,わあ、綺麗な指輪！\n私もこんな指輪が欲しいなぁ～！,マリー,warai", clickWaitFlag = true },
                new EventData { data = "TextView,お嬢さんなら、きっと近い将来、誰かから贈られる事でしょう。 ,レオーネ,warai", clickWaitFlag = true },
                new EventData { data = "TextView,なんなら、私が贈ってさしあげましょうか？ ,レオーネ,hohoemi", clickWaitFlag = true },
                new EventData { data = "TextView,わわっ！\n何言ってるのレオーネ！ ,マリー,odoroki", clickWaitFlag = true },
                new EventData { data = "TextView,冗談ですよ。\n本気にしましたか？ ,レオーネ,joke", clickWaitFlag = true },
                new EventData { data = "TextView,も、もう……！\nからかわないでよう！ ,マリー,komari", clickWaitFlag = true }
            );
            // The flag is set after the dialogue is queued. Initialize and the open-cover handler
            // both read it.
            FlagModel.SetFlag(FlagModel.Key.GetBlueRingFlow, true);
        }, false);
        //机のとある書類(サービス)
        L3_ClickEvent.SetOnClickEvent(transform.Find("SyoruiColider"), () => {
            // The papers on the desk only produce dialogue, and only while StartFlag is not set.
            if (FlagModel2.GetFlag(FlagModel2.Key.StartFlag)) {
                return;
            }
            EscapeGameManager.StartEvent(
                new EventData { data = "TextView,お仕事の紙がいっぱい！,マリー,pokan", clickWaitFlag = true },
                new EventData { data = "TextView,ここは触らないでおきましょう。,レオーネ,tere", clickWaitFlag = true }
                );

        });
        //コイン取得
        L3_ClickEvent.SetOnClickEvent(transform.Find("coin_study"), () => {
            // Collecting the coin hides it, credits it through CoinModel.UserGetCoin and records
            // Coin2, so it is not offered again after a reload.
            transform.Find("coin_study").gameObject.SetActive(false);
            CoinModel.UserGetCoin();
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/hintcoin") as AudioClip);
            FlagModel3.SetFlag(FlagModel3.Key.Coin2, true);

            // The coin popup is shown only when CoinModel.ConpleteJurge returns a nonzero value.
            // EscapeGameManager.CompleteSet is called either way.
            if (CoinModel.ConpleteJurge() != 0) {
                Popup_GetCoin.View();
            }

            EscapeGameManager.CompleteSet();
        });

        // This check runs after the handler is registered. A coin collected earlier is hidden at
        // setup, so its handler cannot fire a second time.
        if (FlagModel3.GetFlag(FlagModel3.Key.Coin2)) {
            transform.Find("coin_study").gameObject.SetActive(false);
        }
    }
}
