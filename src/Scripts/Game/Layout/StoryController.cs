/*
 * Plays a scripted story scene, one line per tap. StartStory builds the scene object, fades it in
 * and hands off to FirstLine. FirstLine loads the line array and wires the tap target to Click.
 * Each OneLine call splits the line's comma-separated data to drive the typed text, speaker name,
 * character sprite, background, event CG, BGM and SE. Fades and typing run as coroutines or
 * animation tasks that coordinate through shared flags such as isTextRuning and characterHiding.
 * After the last line, End fades out, sets the story's completion flags and destroys the scene.
 */
using System.Collections;
using UnityEngine;

using TextMeshPro = TMPro.TextMeshPro;

public class StoryController : L3_LayoutController
{
	/// <summary>
	/// Static so that the static StartStory can create the scene and keep a handle to it;
	/// TextRunView also looks up its text objects through storyTF.
	/// </summary>
	private static GameObject storyGO;
	private static Transform storyTF;

	/// <summary>
	/// Assigned by Initialize on the freshly instantiated scene; StartStory and End call
	/// AddAnimationTask through it.
	/// </summary>
	public static StoryController self;

	/// <summary>
	/// Read when the story ends so StoryFlagSet knows which flag to set.
	/// </summary>
	public static string thisStoryID;

	/// <summary>
	/// Both start empty, so the first line that names any character counts as a character change in
	/// SetCharacter. EyeAnimation and MouthAnimation also read them to build sprite paths.
	/// </summary>
	private string viewingCharaName = string.Empty;
	private string viewingFaceName = string.Empty;

	private StorySettingBase[] playingStory;
	/// <summary>
	/// Index of the line on screen; it starts at -1 so that the first OneLine call runs no finish
	/// action and moves to 0.
	/// </summary>
	private int lineStep;

	/// <summary>
	/// Static gate on taps; false while the scene fades in, during a slow white-out and once End
	/// begins.
	/// </summary>
	private static bool isEnableClick;

	private Coroutine textRunView;

	private GameObject WineKakoFireGO;
	private bool isWineKakoFire = false;

	private bool characterHiding = false;

	private Coroutine eyeAnimation;
	private Coroutine mouthAnimation;

	private bool isTextRuning = false;

	private string viewingText;

	/// <summary>
	/// Set by a slow white-out; End returns at once while it is true.
	/// </summary>
	private bool antiEnd = false;

	public void Initialize()
	{
		self = this;
	}

	/// <summary>
	/// Tap handling stays disabled until the 0.3 second fade-in of the Alpha sprite from 0 to 1
	/// completes and FirstLine runs.
	/// </summary>
	public static void StartStory(string storyID)
	{
		Debug.Log("きてる？" + storyID);
		if (storyID == "Story8" || storyID == "Story11")
		{
			Debug.Log("きてます");
			AdController.HideBanner();
		}

		isEnableClick = false;

		thisStoryID = storyID;

		storyGO = Instantiate(L3_Asset.Load("Story", typeof(GameObject)) as GameObject);
		storyTF = storyGO.transform;
		storyTF.parent = L3_LayoutRoot.lyaoutRootObject.transform;
		storyGO.transform.parent.Find("Story(Clone)").GetComponent<StoryController>().Initialize();

		storyTF.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		// Scale is reset to 1 after reparenting so the scene keeps its own size under the layout
		// root.
		storyTF.localPosition = new Vector3(0.0f, 0.0f, -828.0f);

		SpriteRenderer alpha = storyTF.Find("Alpha").GetComponent<SpriteRenderer>();
		alpha.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

		storyGO.SetActive(true);

		self.AddAnimationTask("FirstAlha", 0.3f, 0f, 0f, 0f, 0f, 1f, L3_Easing.Linear, delegate ()
		{
		},
		delegate ()
		{
		},
		delegate (float r)
		{
			alpha.color = new Color(1f, 1f, 1f, r);
		},
		delegate ()
		{
			self.FirstLine(storyID);
		});
	}

	public void FirstLine(string storyID)
	{
		// The story ID is used as a key into StorySetting.storySetting.
		playingStory = StorySetting.storySetting[storyID];
		lineStep = -1;

		isEnableClick = true;
		L3_ClickEvent.SetOnClickEvent(Find("ClickTarget"), delegate ()
		{
			Click();
		}, true);

		OneLine();
	}

	/// <summary>
	/// Advances one line. The finish action of the line being left runs first, then lineStep
	/// increases; once lineStep passes the last index, End starts instead. A story with no lines
	/// therefore ends on the first call.
	/// </summary>
	private void OneLine()
	{
		if (lineStep >= 0 && playingStory[lineStep].finishAction != null)
		{
			// A slow white-out fades BGWhite in over 2 seconds with taps off, and runs the finish
			// action only when the fade ends. It returns before lineStep increases, and antiEnd
			// stops End, so the story never advances past this line.
			if (playingStory[lineStep].slowWhiteOut)
			{
				SpriteRenderer whiteOut = Find("BGWhite").GetComponent<SpriteRenderer>();
				whiteOut.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
				whiteOut.gameObject.SetActive(true);
				antiEnd = true;
				isEnableClick = false;
				AddAnimationTask("BGWhite", 2f, 0f, 0f, 0f, 0f, 1f, L3_Easing.Linear, delegate ()
				{
				},
				delegate ()
				{
				},
				delegate (float r)
				{
					whiteOut.color = new Color(1f, 1f, 1f, r);
				},
				delegate ()
				{
					playingStory[lineStep].finishAction();
				});
				return;
			}

			playingStory[lineStep].finishAction();
		}

		lineStep++;

		// Stops any typing still running, so a new line never types over the old one.
		if (textRunView != null)
		{
			StopCoroutine(textRunView);
		}

		if (lineStep >= playingStory.Length)
		{
			StartCoroutine(End());
			return;
		}

		Debug.Log(playingStory[lineStep].data);

		// Columns are 0 text, 1 speaker name, 2 character, 3 face, 4 background, 5 BGM, 6 SE. For
		// example "Hi,,Reone,Angry,blackAlpha,noBGM,noSE" types "Hi", hides the name plate, shows
		// Reone's Angry face, fades the background to black and leaves the sound as it is.
		string[] dataArray = playingStory[lineStep].data.Split(new char[] { ',' });

		// Lines with an event CG use the TapText2 panel and all other lines use TapText. Both
		// panels always get the same name and text, so switching between them loses nothing.
		if (playingStory[lineStep].eventCG == string.Empty)
		{
			Show("TapText");
			Hide("TapText2");
		}
		else
		{
			Hide("TapText");
			Show("TapText2");
		}

		if (dataArray[1] != string.Empty)
		{
			Find("TapText/TextSubBase/nameSpace/CharaName").GetComponent<TextMeshPro>().text = dataArray[1];
			Show("TapText/TextSubBase/nameSpace");

			Find("TapText2/TextSubBase/nameSpace/CharaName").GetComponent<TextMeshPro>().text = dataArray[1];
			Show("TapText2/TextSubBase/nameSpace");
		} 
		else
		{
			Hide("TapText/TextSubBase/nameSpace");
			Hide("TapText2/TextSubBase/nameSpace");
		}

		textRunView = StartCoroutine(TextRunView(dataArray[0]));

		// While an event CG is shown, the character and background stay as they were.
		if (playingStory[lineStep].eventCG == string.Empty)
		{
			StartCoroutine(SetCharacter(dataArray[2], dataArray[3]));
			SetBackgroundImage(dataArray[4]);
		}
		SetEventCG(playingStory[lineStep].eventCG);

		// "noBGM" leaves the current BGM playing, "stopSE" stops it, and any other value names a
		// clip under Global/Sound.
		if (dataArray[5] == "noBGM")
		{
			Debug.Log("BGMはなしです");
		}
		else if (dataArray[5] == "stopSE")
		{
			L3_Sound.StopBGM();
			Debug.Log("BGMとめます");
		} 
		else
		{
			L3_Sound.PlayBGM(Resources.Load("Global/Sound/" + dataArray[5]) as AudioClip, true, 0.4f);
		}

		if (dataArray[6] == "noSE")
		{
			Debug.Log("SEはなしです");
		}
		else
		{
			L3_Sound.PlaySEAutoChannel(Resources.Load("Global/Sound/" + dataArray[6]) as AudioClip, 0.4f);
		}
	}

	/// <summary>
	/// An empty name fades the CG out over 0.8 seconds if it is shown and does nothing otherwise. A
	/// new name fades the CG in when it is hidden; when it is already shown, the sprite is swapped
	/// with no fade.
	/// </summary>
	private void SetEventCG(string CGName)
	{
		bool isEventCGShowing = Find("EventCG").activeSelf;
		SpriteRenderer CGSR = Find("EventCG").GetComponent<SpriteRenderer>();

		if (CGName == string.Empty && !isEventCGShowing)
		{
			return;
		}

		if (CGName == string.Empty && isEventCGShowing)
		{
			AddAnimationTask("CGout", 0.8f, 0f, 0f, 0f, 1f, 0f, L3_Easing.Linear, delegate ()
			{
			},
			delegate ()
			{
			},
			delegate (float r)
			{
				CGSR.color = new Color(1f, 1f, 1f, r);
			},
			delegate ()
			{
				Hide("EventCG");
			});
			return;
		}

		CGSR.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/BG/" + CGName);

		if (!isEventCGShowing)
		{
			CGSR.color = new Color(1f, 1f, 1f, 0.0f);
			Show("EventCG");

			AddAnimationTask("BGout", 0.8f, 0f, 0f, 0f, 0f, 1f, L3_Easing.Linear, delegate ()
			{
			},
			delegate ()
			{
			},
			delegate (float r)
			{
				CGSR.color = new Color(1f, 1f, 1f, r);
			},
			delegate ()
			{
			});
		};
	}

	/// <summary>
	/// The reserved names are WineKakoFire, which spawns a prefab, blackAlpha, which fades to
	/// black, and Oudo, which layers the Oudo object. Any other name is a sprite under the BG
	/// folder, faded in over 0.2 seconds only when BG was hidden.
	/// </summary>
	private void SetBackgroundImage(string imageName)
	{
		if (imageName == "WineKakoFire")
		{
			WineKakoFire();
			return;
		}

		bool isBGShowing = Find("BG").activeSelf;

		SpriteRenderer bgSR = Find("BG").GetComponent<SpriteRenderer>();
		SpriteRenderer alphaSR = Find("Alpha").GetComponent<SpriteRenderer>();



		// Any other background name removes the fire prefab and makes Alpha opaque, so the next
		// fade starts from black.
		if (isWineKakoFire)
		{
			Destroy(WineKakoFireGO);
			alphaSR.color = new Color(1f, 1f, 1f, 1f);
			isWineKakoFire = false;
		}

		if (imageName == "blackAlpha" && !isBGShowing)
		{
			return;
		}

		if (imageName == "blackAlpha" && isBGShowing)
		{
			AddAnimationTask("BGout", 0.2f, 0f, 0f, 0f, 1f, 0f, L3_Easing.Linear, delegate ()
			{
			},
			delegate ()
			{
			},
			delegate (float r)
			{
				bgSR.color = new Color(1f, 1f, 1f, r);
				alphaSR.color = new Color(1f, 1f, 1f, 1 - r);
			},
			delegate ()
			{
				Hide("BG");
			});
			return;
		}

		// Oudo only fades its own object in; BG is left untouched and Oudo is not hidden here.
		if (imageName != "Oudo")
		{
			bgSR.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/BG/" + imageName);

			if (!isBGShowing)
			{
				bgSR.color = new Color(1f, 1f, 1f, 0.0f);
				Show("BG");

				AddAnimationTask("BGout", 0.2f, 0f, 0f, 0f, 0f, 1f, L3_Easing.Linear, delegate ()
				{
				},
				delegate ()
				{
				},
				delegate (float r)
				{
					bgSR.color = new Color(1f, 1f, 1f, r);
					alphaSR.color = new Color(1f, 1f, 1f, 1 - r);
				},
				delegate ()
				{
				});
			};
		} 
		else
		{
			if (!Find("Oudo").activeSelf)
			{
				SpriteRenderer oudo = Find("Oudo").GetComponent<SpriteRenderer>();

				oudo.color = new Color(1f, 1f, 1f, 0.0f);
				Show("Oudo");

				AddAnimationTask("OudoIn", 0.5f, 0f, 0f, 0f, 0f, 1f, L3_Easing.Linear, delegate ()
				{
				},
				delegate ()
				{
				},
				delegate (float r)
				{
					oudo.color = new Color(1f, 1f, 1f, r);
				},
				delegate ()
				{
				});
			}
		}
	}

	/// <summary>
	/// The isWineKakoFire check keeps repeated WineKakoFire lines from spawning a second copy.
	/// </summary>
	private void WineKakoFire()
	{
		if (isWineKakoFire)
		{
			return;
		}

		WineKakoFireGO = Instantiate(Resources.Load("Scenes/MainScene/Layout/Story/Image/BG/WineCellarFire", typeof(GameObject))) as GameObject;
		WineKakoFireGO.transform.parent = transform;

		WineKakoFireGO.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		WineKakoFireGO.transform.localPosition = new Vector3(0f, 0f, 50.0f);
		Hide("BG");
		isWineKakoFire = true;
	}

	/// <summary>
	/// A change is a new character name, or a new face for Mob, since Mob faces are whole sprites.
	/// In that case the old character fades out first, and this coroutine waits on characterHiding
	/// before swapping sprites and fading the new one in over 0.2 seconds.
	/// </summary>
	private IEnumerator SetCharacter(string charaName, string faceName)
	{
		bool isCharaChange = false;
		
		if (charaName != viewingCharaName || (viewingCharaName == "Mob" && viewingFaceName != faceName))
		{
			isCharaChange = true;
			StartCoroutine(CharacterHide());
		}

		while (characterHiding)
		{
			yield return null;
		}

		viewingCharaName = charaName;
		viewingFaceName = faceName;

		SpriteRenderer animationTarget = null;
		SpriteRenderer eyeSR = null;
		SpriteRenderer mouthSR = null;


		// Eye and mouth overlays are hidden on every line. Only the blink and lip animations show
		// them again, and only for Mary and Reone.
		Hide("MaryFaseBase/Eye");
		Hide("MaryFaseBase/Mouth");
		Hide("ReoneFaseBase/Eye");
		Hide("ReoneFaseBase/Mouth");
		if (viewingCharaName == "Mary")
		{
			animationTarget = Find("MaryFaseBase/charaBase").GetComponent<SpriteRenderer>();

			animationTarget.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/Mary/" + viewingFaceName + "/Mary_" + viewingFaceName);
			eyeSR = Find("MaryFaseBase/Eye").GetComponent<SpriteRenderer>();
			mouthSR = Find("MaryFaseBase/Mouth").GetComponent<SpriteRenderer>();

			Show("MaryFaseBase");
			Hide("ReoneFaseBase");
			Hide("MobFaseBase");
		} 
		else if (viewingCharaName == "Reone")
		{
			animationTarget = Find("ReoneFaseBase/charaBase").GetComponent<SpriteRenderer>();

			animationTarget.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/Reone/" + viewingFaceName + "/Reone_" + viewingFaceName);
			eyeSR = Find("ReoneFaseBase/Eye").GetComponent<SpriteRenderer>();
			mouthSR = Find("ReoneFaseBase/Mouth").GetComponent<SpriteRenderer>();

			Hide("MaryFaseBase");
			Show("ReoneFaseBase");
			Hide("MobFaseBase");
		} 
		else if (viewingCharaName == "Mob")
		{
			animationTarget = Find("MobFaseBase/charaBase").GetComponent<SpriteRenderer>();

			animationTarget.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/Mob/" + viewingFaceName);

			Hide("MaryFaseBase");
			Hide("ReoneFaseBase");
			Show("MobFaseBase");
		} 
		else
		{
			Hide("MaryFaseBase");
			Hide("ReoneFaseBase");
			Hide("MobFaseBase");
		}

		if (animationTarget != null && isCharaChange)
		{
			animationTarget.color = new Color(1f, 1f, 1f, 0.0f);

			AddAnimationTask("CharaIn", 0.2f, 0f, 0f, 0f, 0f, 1f, L3_Easing.Linear, delegate ()
			{
			},
			delegate ()
			{
			},
			delegate (float r)
			{
				animationTarget.color = new Color(1f, 1f, 1f, r);
			},
			delegate ()
			{
			});
		}

		// Mob and unknown names leave eyeSR and mouthSR null, so this only stops the running face
		// animations.
		SetFaceAnimation(eyeSR, mouthSR);

		yield return null;
	}

	/// <summary>
	/// When no character base is active, it exits without setting characterHiding, so callers that
	/// wait on that flag go on at once. Otherwise all three bases fade out together over 0.1
	/// seconds and the flag clears when the fade ends.
	/// </summary>
	private IEnumerator CharacterHide()
	{
		if (eyeAnimation != null)
		{
			StopCoroutine(eyeAnimation);
		}

		if (mouthAnimation != null)
		{
			StopCoroutine(mouthAnimation);
		}

		if (!Find("MaryFaseBase").activeSelf && !Find("ReoneFaseBase").activeSelf && !Find("MobFaseBase").activeSelf)
		{
			yield break;
		}

		characterHiding = true;

		SpriteRenderer MaryFaseBase = Find("MaryFaseBase/charaBase").GetComponent<SpriteRenderer>();
		SpriteRenderer ReoneFaseBase = Find("ReoneFaseBase/charaBase").GetComponent<SpriteRenderer>();
		SpriteRenderer MobFaseBase = Find("MobFaseBase/charaBase").GetComponent<SpriteRenderer>();
		Hide("MaryFaseBase/Eye");
		Hide("MaryFaseBase/Mouth");
		Hide("ReoneFaseBase/Eye");
		Hide("ReoneFaseBase/Mouth");
		{
			AddAnimationTask("CharaOut", 0.1f, 0f, 0f, 0f, 1f, 0f, L3_Easing.Linear, delegate ()
			{
			},
			delegate ()
			{
			},
			delegate (float r)
			{
				MaryFaseBase.color = new Color(1f, 1f, 1f, r);
				ReoneFaseBase.color = new Color(1f, 1f, 1f, r);
				MobFaseBase.color = new Color(1f, 1f, 1f, r);
			},
			delegate ()
			{
				characterHiding = false;
			});
		}

		yield return null;
	}

	private void SetFaceAnimation(SpriteRenderer eyeSR, SpriteRenderer mouthSR)
	{
		if (eyeAnimation != null)
		{
			StopCoroutine(eyeAnimation);
		}

		if (mouthAnimation != null)
		{
			StopCoroutine(mouthAnimation);
		}

		if (eyeSR == null || mouthSR == null)
		{
			return;
		}

		eyeAnimation = StartCoroutine(EyeAnimation(eyeSR));
		mouthAnimation = StartCoroutine(MouthAnimation(mouthSR));
	}

	/// <summary>
	/// After a 1 second delay it blinks at random gaps of 0.2 to 3 seconds, going half, closed,
	/// half over about 0.09 seconds. The eye overlay is shown only during a blink.
	/// </summary>
	private IEnumerator EyeAnimation(SpriteRenderer eyeSR)
	{
		yield return new WaitForSeconds(1f);

		while (true)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 3f));

			eyeSR.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/" + viewingCharaName + "/" + viewingFaceName + "/Eye_" + viewingFaceName + "Hanme");
			eyeSR.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.02f);
			eyeSR.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/" + viewingCharaName + "/" + viewingFaceName + "/Eye_" + viewingFaceName + "Close");
			yield return new WaitForSeconds(0.05f);
			eyeSR.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/" + viewingCharaName + "/" + viewingFaceName + "/Eye_" + viewingFaceName + "Hanme");
			yield return new WaitForSeconds(0.02f);
			eyeSR.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The mouth toggles every 0.1 seconds until the typing ends or a tap completes the text. It
	/// stops for good then, because the loop only checks isTextRuning.
	/// </summary>
	private IEnumerator MouthAnimation(SpriteRenderer mouthSR)
	{
		yield return new WaitForSeconds(0.2f);

		while (isTextRuning)
		{
			mouthSR.sprite = Resources.Load<Sprite>("Scenes/MainScene/Layout/Story/Image/" + viewingCharaName + "/" + viewingFaceName + "/Mouth_" + viewingFaceName + "Kutipaku");
			mouthSR.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			mouthSR.gameObject.SetActive(false);
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Shows one more character every 0.05 seconds; the loop bound is inclusive so the full string
	/// is shown. For example, "Hi" shows "", "H" and then "Hi".
	/// </summary>
	private IEnumerator TextRunView(string text)
	{
		isTextRuning = true;

		viewingText = text;

		int textValueCount = viewingText.Length;
		for (int i = 0; i <= textValueCount; i++)
		{
			string shownText = viewingText.Substring(0, i);

			storyTF.Find("TapText/TextDetail").GetComponent<TextMeshPro>().text = shownText;
			storyTF.Find("TapText2/TextDetail").GetComponent<TextMeshPro>().text = shownText;

			yield return new WaitForSeconds(0.05f);
		}

		TextAllView();

		yield return null;
	}

	/// <summary>
	/// Also reached by tapping mid-line. It clears isTextRuning, which ends the mouth loop, and
	/// writes the whole text at once.
	/// </summary>
	private void TextAllView()
	{
		isTextRuning = false;

		if (textRunView != null)
		{
			StopCoroutine(textRunView);
		}
		storyTF.Find("TapText/TextDetail").GetComponent<TextMeshPro>().text = viewingText;
		storyTF.Find("TapText2/TextDetail").GetComponent<TextMeshPro>().text = viewingText;
	}

	/// <summary>
	/// While text is still typing, the first tap completes it and the next tap moves to the next
	/// line.
	/// </summary>
	private void Click()
	{
		if (!isEnableClick)
		{
			return;
		}

		if (isTextRuning)
		{
			TextAllView();
			return;
		}

		OneLine();
	}

	/// <summary>
	/// Waits for the character fade-out before the final fade. Alpha is set to opaque and then
	/// fades to 0 over 0.3 seconds, after which the flags are set and the scene object is
	/// destroyed.
	/// </summary>
	private IEnumerator End()
	{
		if (antiEnd)
		{
			yield break;
		}
		
		isEnableClick = false;

		Hide("TapText");
		Hide("TapText2");
		yield return null;

		StartCoroutine(CharacterHide());

		while (characterHiding)
		{
			yield return null;
		}

		SpriteRenderer alpha = Find("Alpha").GetComponent<SpriteRenderer>();
		alpha.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		self.AddAnimationTask("EndAlha", 0.3f, 0f, 0f, 0f, 1f, 0f, L3_Easing.Linear, delegate ()
		{
		},
		delegate ()
		{
		},
		delegate (float r)
		{
			alpha.color = new Color(1f, 1f, 1f, r);
		},
		delegate ()
		{
			StoryFlagSet(thisStoryID);
			Destroy(gameObject);
		});
	}

	/// <summary>
	/// Public and static, so flags can be set without a scene. Story1 also opens the tutorial
	/// popup, Story10 sets an extra flag, and Story11 or any unlisted ID sets nothing.
	/// </summary>
	public static void StoryFlagSet(string thisStoryID)
	{
		if (thisStoryID == "Story1")
		{
			Popup_TutoRial1.View();
			FlagModel.SetFlag(FlagModel.Key.Story1, true);
		}
		else if (thisStoryID == "Story2")
		{
			FlagModel.SetFlag(FlagModel.Key.Story2, true);
		}
		else if (thisStoryID == "Story3")
		{
			FlagModel.SetFlag(FlagModel.Key.Story3, true);
		}
		else if (thisStoryID == "Story4")
		{
			FlagModel.SetFlag(FlagModel.Key.Story4, true);
		}
		else if (thisStoryID == "Story5")
		{
			FlagModel.SetFlag(FlagModel.Key.Story5, true);
		}
		else if (thisStoryID == "Story6")
		{
			FlagModel.SetFlag(FlagModel.Key.Story6, true);
		}
		else if (thisStoryID == "Story7")
		{
			FlagModel.SetFlag(FlagModel.Key.Story7, true);
		}
		else if (thisStoryID == "Story8")
		{
			FlagModel.SetFlag(FlagModel.Key.Story8, true);
		}
		else if (thisStoryID == "Story9")
		{
			FlagModel2.SetFlag(FlagModel2.Key.Story9, true);
		}
		else if (thisStoryID == "Story10")
		{
			FlagModel2.SetFlag(FlagModel2.Key.Story10, true);
			FlagModel2.SetFlag(FlagModel2.Key.ShinbunshiFrow, true);
		}
		else if (thisStoryID == "Story11")
		{

		}
	}
}
