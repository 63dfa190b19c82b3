/*
 * Shows an obtained or examined item in one popup. View fills the item image and name from
 * ItemSetting, runs the item's clickExplainActionPopup and keeps the item ID, and a later tap on
 * the base passes that ID to EscapeGameManager.CompositionStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Popup_ItemGet : L3_LayoutController
{
    static GameObject GO = null;

    static Transform TF;
    static SpriteRenderer itemSprite;
    public static bool viewFlag;
    static string thisItemID;
    public static void View(string itemID,bool explainFlag = false)
    {
        // While a popup is open the new item is dropped entirely, so thisItemID still names the
        // item being shown.
        if (GO != null)
        {
            Debug.Log("korehadounano");
            return;
        }
        thisItemID = itemID;

        viewFlag = true;
        GO = GameObject.Instantiate(L3_Asset.LoadPrefab("Popup_ItemGet"));
        GO.transform.parent = L3_LayoutRoot.lyaoutRootObject.transform;

        TF = GO.transform;

        itemSprite = GO.transform.Find("ItemImage").gameObject.GetComponent<SpriteRenderer>();
        itemSprite.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Popup/Image/Item/" + ItemSetting.GetItemData(itemID).imageName);
        Debug.Log("いまから、これをながす" + itemID);
        ItemSetting.GetItemData(itemID).clickExplainActionPopup();

        if (explainFlag) Debug.Log("説明");
        // The item_get sound plays only when explainFlag is false, through PlaySEAutoChannel at
        // volume 0.4.
        if(!explainFlag)
        {
            L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/item_get") as AudioClip, 0.4f);
            Debug.Log("説明じゃない");
        } 

        GO.transform.Find("ItenName").GetComponent<TextMeshPro>().text = ItemSetting.GetItemData(itemID).name;
    }

    public static void Hide()
    {

        if (GO == null) return;
        // Unlike the other popups, this one clears GO right away, so View can open another item
        // without relying on the destroyed-object null check.
        viewFlag = false;
        GameObject.Destroy(GO);
        GO = null;
    }

    // オープンされた時に処理される
    public override IEnumerator OnActiveLayout()
    {
        TF = transform;
        L3_ClickEvent.SetOnClickEvent
        (
            Find("button_peke"),
            () => Hide()
        );

        L3_ClickEvent.SetOnClickEvent
        (
            Find("PopupDiaBuyBase"),
            () => EscapeGameManager.CompositionStart(thisItemID)
        );

        yield return null;
    }
}
