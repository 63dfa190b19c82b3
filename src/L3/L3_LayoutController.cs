/*
 * Base for screens and popups: it restarts the overridable OnActiveLayout coroutine every time the
 * object is enabled and offers child lookup by path. ChangeLayout destroys everything under the
 * shared L3_LayoutRoot object and parents a new instance of the named prefab there.
 * MonoPlatformObject shows an object only on the matching platform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レイアウト（画面・ポップアップ）の基底
/// </summary>
public class L3_LayoutController : L3_MonoBehaviour
{
	// 有効になる度に（生成時、SetActive(true) 時）OnActiveLayout を開始する
	protected void OnEnable()
	{
		StartCoroutine(OnActiveLayout());
	}

	//-- レイアウトが有効になった際にオーバーライドされます
	public virtual IEnumerator OnActiveLayout()
	{
		yield break;
	}

	/// <summary>
	/// レイアウトルートの下を全て破棄して、name のレイアウトを生成する
	/// </summary>
	public static void ChangeLayout(string name, bool flag = false)
	{
		Transform root = L3_LayoutRoot.lyaoutRootObject.transform;
		var children = new List<Transform>();
		// Children are copied to a list first so destroying them cannot disturb the enumeration.
		foreach (Transform child in root) children.Add(child);
		foreach (Transform child in children) Destroy(child.gameObject);

		GameObject layout = Instantiate(L3_Asset.LoadPrefab(name));
		layout.transform.parent = root;
	}

	/// <summary>
	/// 指定のプラットフォームの時だけ表示する
	/// </summary>
	public static void MonoPlatformObject(L3.PlatformMode platformMode, GameObject obj)
	{
		bool match = false;
		switch (platformMode)
		{
			case L3.PlatformMode.Android:
				match = Application.platform == RuntimePlatform.Android;
				break;
			case L3.PlatformMode.iOS:
				match = Application.platform == RuntimePlatform.IPhonePlayer;
				break;
		}
		// A platformMode outside the two cases leaves match false.
		obj.SetActive(match);
	}

	public GameObject Find(string path)
	{
		return transform.Find(path).gameObject;
	}

	public Transform FindTransform(string path)
	{
		return transform.Find(path);
	}

	public void Show(string path)
	{
		Find(path).SetActive(true);
	}

	public void Hide(string path)
	{
		Find(path).SetActive(false);
	}
}
