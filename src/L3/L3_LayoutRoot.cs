/*
 * Publishes its GameObject as the shared layout root in Awake, so Start can load saves, apply the
 * saved mute setting, then open the title layout.
 */
using UnityEngine;

/// <summary>
/// シーンに1つだけ置くルート。全てのレイアウト・ポップアップはこの下に置かれる
/// </summary>
public class L3_LayoutRoot : MonoBehaviour
{
	public static GameObject lyaoutRootObject;

	void Awake()
	{
		lyaoutRootObject = gameObject;
	}

	void Start()
	{
		// 保存データの読み込み
		CoinModel.Initialize();
		if (FlagModel3.GetFlag(FlagModel3.Key.MuteFlag))
		{
			L3_Sound.SetSoundDisable();
		}

		L3_LayoutController.ChangeLayout("Layout_Title");
	}
}
