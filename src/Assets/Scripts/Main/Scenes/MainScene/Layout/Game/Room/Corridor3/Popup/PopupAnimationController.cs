/*
 * Shows and hides a popup panel. One static flag is shared by every instance, so View does nothing
 * while any popup is open, and Hide plays a close animation before it deactivates the object.
 */
using UnityEngine;
using TMPro;

public class PopupAnimationController : L3_MonoBehaviour {

	// 表示中フラグ
	public static bool extentionOpenFlag;

	// Use this for initialization
	void Start () {
		this.gameObject.AddComponent<Animator>().runtimeAnimatorController = Resources.Load("Scenes/MainScene/Layout/Game/Room/Corridor3/Popup/PopupAnimation") as RuntimeAnimatorController;
    }

    public void View() {
        if (PopupAnimationController.extentionOpenFlag == true) {
            return;
        }
        PopupAnimationController.extentionOpenFlag = true;
        TaskAllClear();
        this.gameObject.SetActive(true);
    }

	public void Hide() {
		PopupAnimationController.extentionOpenFlag = false;
		this.transform.GetComponent<Animator>().Play("Popup_close");
        // The 0.15-second wait leaves the object active while Popup_close plays.
        AddWaitTask("wait", 0.15f, null,
            delegate {
                this.gameObject.SetActive(false);
            }
        );
	}
}
