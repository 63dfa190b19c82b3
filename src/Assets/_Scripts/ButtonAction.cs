/*
 * On start, unless an Animator is already attached, adds one with a controller loaded from
 * Resources and wires press and release clicks to play OnPress and OnRelease.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour
{
	void Start()
	{
		if (gameObject.GetComponent<Animator> () != null) {
			return;
		}
		gameObject.AddComponent<Animator> ().runtimeAnimatorController = Resources.Load ("Scenes/MainScene/Layout/Title/ButtonAction") as RuntimeAnimatorController;
		L3_ClickEvent.SetOnPressEvent (gameObject, delegate{
			GetComponent<Animator>().Play("OnPress");
		}, false);
		L3_ClickEvent.SetOnReleaseEvent (gameObject, delegate{
			GetComponent<Animator>().Play("OnRelease");
		}, false);
	}
}
