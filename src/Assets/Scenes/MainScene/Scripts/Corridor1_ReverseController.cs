/*
 * Registers the two navigation buttons of the reverse corridor view, back to FujinRoom and right
 * to Corridor2; neither works until Initialize has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Corridor1_ReverseController : MonoBehaviour {
    public void Initialize() {


        //戻る
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_back"), () => {
            // 部屋を移動
            EscapeGameManager.ChangeRoom("FujinRoom");
            // -> 他の部屋のInitializeを順に実行する(エスカレーションし、処理が重くなる)
        }, false);

        //右に移動
        L3_ClickEvent.SetOnClickEvent(transform.Find("Direction/direction_right"), () => {
            // 部屋を移動
            EscapeGameManager.ChangeRoom("Corridor2");
            // -> 他の部屋のInitializeを順に実行する(エスカレーションし、処理が重くなる)
        }, false);

    }
}
