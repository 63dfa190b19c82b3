/*
 * Sets up the loft. On a visit before Story8 is flagged, the back arrow is hidden, and after a 2
 * wait Story8 starts, FlowClear is set, the saved room becomes Corridor3 and gallery image 3 is
 * unlocked. In the StartFlag phase the rope can be taken, and when ShinbunshiFrow is also set,
 * karuteFlow appears and its click starts Story11. TF is static so that KalteView can reach this
 * instance, which means KalteView works only after Initialize has run.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoftController : L3_MonoBehaviour
{
	public static Transform TF;

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	public void Initialize () {
		TF = this.transform;
		// Hidden unless ShinbunshiFrow is set; karuteFlow is shown again below only when StartFlag
		// is set too.
		if (FlagModel2.GetFlag (FlagModel2.Key.ShinbunshiFrow) == false) {
			this.transform.Find ("karuteFlow").gameObject.SetActive (false);
			this.transform.Find ("Animation").gameObject.SetActive (false);
		}
		Debug.Log ("全クリおめでとー");
		if (FlagModel.GetFlag (FlagModel.Key.Story8) == false) {
			this.transform.Find("Direction/direction_back").gameObject.SetActive(false);
			// The first callback does nothing; the story and save updates run in the second, after
			// the wait.
			AddWaitTask(
				"wait",2f,
				() => {
					return;
				},
				() => {
					StoryController.StartStory ("Story8");
					FlagModel3.SetFlag(FlagModel3.Key.FlowClear, true);
					UserData.SetRoomName ("Corridor3");
					UserData.SetGalleryImageEnable (3);
				});
		}
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Direction/direction_back"), () => {
			EscapeGameManager.ChangeRoom("Corridor3");
		});
		if (FlagModel2.GetFlag (FlagModel2.Key.StartFlag) == true) {
			this.transform.Find ("Nawa").gameObject.SetActive (true);
		}
		// Checked after StartFlag, so a rope already taken stays hidden even though the StartFlag
		// block just showed it.
		if (FlagModel2.GetFlag (FlagModel2.Key.GetRope) == true) {
			this.transform.Find ("Nawa").gameObject.SetActive (false);
		}
		Debug.Log (FlagModel2.GetFlag (FlagModel2.Key.ShinbunshiFrow));
		if (FlagModel2.GetFlag (FlagModel2.Key.ShinbunshiFrow) == true && FlagModel2.GetFlag (FlagModel2.Key.StartFlag)==true) {
			this.transform.Find ("karuteFlow").gameObject.SetActive (true);
			EscapeGameManager.StartEvent(
				new EventData(){data="TextView,マリー…幸せに…,???,",clickWaitFlag = true  
				},
				new EventData(){data="TextView,！？,マリー,odoroki",clickWaitFlag = true  
				},
				new EventData(){data="TextView,パパ…ママ…？,マリー,naki",clickWaitFlag = true  
				}
			);
		}
		// The rope is taken only when the bag has room; GetRope is then set so the rope stays
		// hidden on later visits.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("Nawa"), () => {
			if(ItemModel.IsEnableGet() == false){
				Popup_EnableGetPopup.View();
				return;
			}
			EscapeGameManager.StartEvent(new EventData(){data="GetItem,rope",clickWaitFlag = true  
			});
			EscapeGameManager.StartEvent(
				new EventData(){data="TextView,頑丈なロープだわ,マリー,hohoemi",clickWaitFlag = true  
				}
			);
			this.transform.Find ("Nawa").gameObject.SetActive (false);
			FlagModel2.SetFlag (FlagModel2.Key.GetRope, true);
		});
		// Marks the true ending for Layout_Clear, unlocks gallery image 4 and saves Corridor3 as
		// the room.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("karuteFlow"), () => {
			StoryController.StartStory ("Story11");
			Layout_Clear.trueFlag = true;
			UserData.SetGalleryImageEnable (4);
			UserData.SetRoomName ("Corridor3");
			Debug.Log ("エンディング");

		});
		// The bed gives text only in the StartFlag phase; otherwise the click does nothing.
		L3_ClickEvent.SetOnClickEvent(this.transform.Find("bedColider"), () => {

			if(FlagModel2.GetFlag (FlagModel2.Key.StartFlag)==true){	
				EscapeGameManager.StartEvent(
					new EventData(){data="TextView,レオーネのベッドだわ。\n彼はここで寝起きしていたのね…。,マリー,tere",clickWaitFlag = true  
					}
				);
			}
		});
	}//Init-End
	#region TweenActions
	/// <summary>
	/// Shows the chart popup.
	/// </summary>
	public static void KalteView(){
		TF.Find ("Extention/ExtentionKarute").GetComponent<PopupAnimationController>().View ();
	}
	#endregion //TweenActions
}
