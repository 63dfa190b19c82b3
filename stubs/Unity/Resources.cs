// Stand-in for Unity's Resources folder. No scene, prefab, image or sound files exist: a prefab path listed in the
// table below loads a placeholder prefab (a GameObject holding the project script named beside it, whose missing
// children and components are made when the scripts ask for them); art and sound load as blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		// プレハブのパス → そのルートに付くプロジェクトのスクリプト（null はスクリプトなし）
		static readonly Dictionary<string, string> Prefabs = new Dictionary<string, string>
		{
			{ "L3Asset/Layout_Title", "Layout_Title" },
			{ "L3Asset/Layout_Game", "Layout_Game" },
			{ "L3Asset/Layout_Hint", "Layout_Hint" },
			{ "L3Asset/Layout_HintDetail", "Layout_HintDetail" },
			{ "L3Asset/Layout_Clear", "Layout_Clear" },
			{ "L3Asset/Layout_Gallery", "Layout_Gallery" },
			{ "L3Asset/Layout_Loading", "Layout_Loading" },
			{ "L3Asset/DebugRoom", "DebugRoomController" },
			{ "L3Asset/Story", "StoryController" },
			{ "L3Asset/Popup_CoinConplete", "Popup_CoinConplete" },
			{ "L3Asset/Popup_CoinDisable", "Popup_CoinDisable" },
			{ "L3Asset/Popup_CoinUseConfirm", "Popup_CoinUseConfirm" },
			{ "L3Asset/Popup_DataDeleteConfirm", "Popup_DataDeleteConfirm" },
			{ "L3Asset/Popup_EnableGetPopup", "Popup_EnableGetPopup" },
			{ "L3Asset/Popup_GetCoin", "Popup_GetCoin" },
			{ "L3Asset/Popup_GetHintCoin", "Popup_GetHintCoin" },
			{ "L3Asset/Popup_ItemGet", "Popup_ItemGet" },
			{ "L3Asset/Popup_KakinAllOpen", "Popup_KakinAllOpen" },
			{ "L3Asset/Popup_Maintenance", "Popup_Maintenance" },
			{ "L3Asset/Popup_NeedUpdate", "Popup_NeedUpdate" },
			{ "L3Asset/Popup_NotEnablePopup", "Popup_NotEnablePopup" },
			{ "L3Asset/Popup_NotEnableWatchMovie", "Popup_NotEnableWatchMovie" },
			{ "L3Asset/Popup_NotNetConnect", "Popup_NotNetConnect" },
			{ "L3Asset/Popup_PleaseLeview", "Popup_PleaseLeview" },
			{ "L3Asset/Popup_PleaseLeviewAllOpen", "Popup_PleaseLeviewAllOpen" },
			{ "L3Asset/Popup_ServerError", "Popup_ServerError" },
			{ "L3Asset/Popup_TutoRial1", "Popup_TutoRial1" },
			{ "L3Asset/Popup_TutoRial2", "Popup_TutoRial2" },
			{ "L3Asset/Entry", "EntryController" },
			{ "L3Asset/EntranceWineCellar", "EntranceWineCellarController" },
			{ "L3Asset/WineCellar", "WineCellarController" },
			{ "L3Asset/Corridor1", "Corridor1Controller" },
			{ "L3Asset/Corridor1_Reverse", "Corridor1_ReverseController" },
			{ "L3Asset/Corridor2", "Corridor2Controller" },
			{ "L3Asset/Corridor2_Closet", "Corridor2_ClosetController" },
			{ "L3Asset/Corridor3", "Corridor3Controller" },
			{ "L3Asset/Corridor4", "Corridor4Controller" },
			{ "L3Asset/Corridor5", "Corridor5Controller" },
			{ "L3Asset/Corridor5_Revease", "Corridor5_ReveaseController" },
			{ "L3Asset/ChildRoom", "ChildRoomController" },
			{ "L3Asset/Study", "StudyController" },
			{ "L3Asset/Living", "LivingController" },
			{ "L3Asset/FujinRoom", "FujinRoomController" },
			{ "L3Asset/HostRoom", "HostRoomController" },
			{ "L3Asset/Loft", "LoftController" },
			{ "Scenes/MainScene/Layout/Story/Image/BG/WineCellarFire", null },
		};

		// プレハブ以外：フォルダまたはパス → 空のアセットの型
		static readonly Dictionary<string, Type> Assets = new Dictionary<string, Type>
		{
			{ "Global/Sound/", typeof(AudioClip) },
			{ "Scenes/MainScene/Layout/Title/ButtonAction", typeof(RuntimeAnimatorController) },
			{ "Scenes/MainScene/Layout/Game/Room/Corridor3/Popup/PopupAnimation", typeof(RuntimeAnimatorController) },
		};

		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type type)
		{
			if (loaded.TryGetValue(path, out Object asset) && (type == null || type.IsInstanceOfType(asset))) return asset;
			if (Prefabs.TryGetValue(path, out string script))
			{
				if (type != null && !type.IsAssignableFrom(typeof(GameObject))) return null;
				var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true, true);
				// The script is found by class name across every loaded assembly. Its fields keep
				// their defaults, unlike a real prefab's saved values.
				if (script != null) prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null));
				asset = prefab;
			}
			else
			{
				// When a type is given, any path that is not listed as a prefab yields a new blank
				// asset of that type. In Unity, Resources.Load returns null when the path holds no
				// asset.
				Type blank = type ?? Assets.Where(pair => path.StartsWith(pair.Key)).Select(pair => pair.Value).FirstOrDefault();
				if (blank == null || blank == typeof(GameObject) || blank == typeof(Object)) return null;
				asset = (Object)Activator.CreateInstance(blank);
				asset.name = path;
			}
			loaded[path] = asset;
			return asset;
		}
	}
}
