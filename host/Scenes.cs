// The host's scenes: builds the objects that the game's scenes hold, wired as the scenes wire them, with blank
// placeholders for art. A screen's unset UI fields get a child widget named after the field (GameObjects start hidden).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// the data files, copied beside the host's program
	public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");

	/// <summary>
	/// An unknown name only logs, so nothing is built and nothing is thrown; the game, logo and
	/// shot-derby scenes have their own builders.
	/// </summary>
	public static void Build(string name)
	{
		switch (name)
		{
			// The logo scene is a single object carrying UI_Logo, with nothing to wire.
			case "1. Logo": new GameObject("UI_Logo").AddComponent<UI_Logo>(); break;
			case "2. Game": Game(); break;
			case "3. ShotDerby": ShotDerbyScene(); break;
			default:
				// Array.IndexOf returns -1 for a missing name, so only names listed in courts
				// build a court scene.
				if (Array.IndexOf(courts, name) >= 0) CourtScene(name);
				else Debug.Log("host: no scene " + name);
				break;
		}
	}

	// ---------- helpers ----------
	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// With worldPositionStays false the child keeps its local transform, so it sits at the
		// parent's origin; a null parent leaves the object at the scene root.
		if (parent != null) go.transform.SetParent(parent, false);
		// Screens and popups pass false so they start hidden until a game script shows them.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel l = Add<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	static UISprite Sprite(string name, Transform parent, string spriteName)
	{
		UISprite s = Add<UISprite>(name, parent);
		s.spriteName = spriteName;
		return s;
	}

	static UIButton Button(string name, Transform parent, string spriteName)
	{
		// normalSprite is copied from the sprite so the button's idle look matches the sprite it
		// was built with.
		UIButton b = Sprite(name, parent, spriteName).gameObject.AddComponent<UIButton>();
		b.normalSprite = spriteName;
		return b;
	}

	// NGUI's UIRoot scale: a unit of a screen's UI is a screen pixel from the screen's centre; the point at screen (x, y)
	static void PixelUnits(Transform ui) { ui.localScale = Vector3.one * (2f / Screen.height); }
	/// <summary>
	/// Example: on a 1280 by 720 screen, (200, 160) becomes (-440, -200, 0), left of and below the
	/// centre.
	/// </summary>
	static Vector3 ScreenPixel(float x, float y) { return new Vector3(x - Screen.width / 2f, y - Screen.height / 2f, 0f); }

	static UI_Follow3D Follow(string name, Transform parent, string text)
	{
		// The label's object starts hidden; UI_Follow3D and its UILabel share that object.
		GameObject go = Obj(name, parent, false);
		UI_Follow3D follow = go.AddComponent<UI_Follow3D>();
		follow.label = go.AddComponent<UILabel>();
		follow.label.text = text;
		return follow;
	}

	static GameObject Find(string name)
	{
		// Returns the first scene object with the exact name, or null; where names repeat, the
		// result depends on the order Engine.SceneObjects gives.
		foreach (GameObject go in Engine.SceneObjects())
			if (go.name == name) return go;
		return null;
	}

	// Fills each unset UI field of the script: an object of the scene with the field's name, else a new child.
	static void Wire(MonoBehaviour script)
	{
		// Only public instance fields are looked at, so private or static fields are never filled.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// The bool test on UnityEngine.Object treats destroyed objects as false, so only a
			// live value keeps the field as it is; null or destroyed values are refilled.
			if (f.GetValue(script) is UnityEngine.Object o && o) continue;
			Type t = f.FieldType;
			// Only these UI types are filled; fields of other types, such as arrays, lists or
			// audio sources, are left as they are.
			bool ui = t == typeof(GameObject) || t == typeof(Transform) || typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIButton) || t == typeof(UI_Follow3D) || t == typeof(TweenPosition);
			if (!ui) continue;
			// The search covers the whole scene, so an object built anywhere under the field's
			// name, such as a popup root made in Game, is bound rather than duplicated.
			GameObject go = Find(f.Name);
			if (go == null)
			{
				// Only GameObject fields get a hidden child; widgets and transforms start visible.
				go = Obj(f.Name, script.transform, t != typeof(GameObject));
				// A button gets its sprite first, as Button builds it; the UIButton itself is
				// added by the AddComponent below.
				if (t == typeof(UIButton)) go.AddComponent<UISprite>();
				// A follow label is built like Follow builds it: hidden, with its own UILabel.
				if (t == typeof(UI_Follow3D)) { go.SetActive(false); go.AddComponent<UI_Follow3D>().label = go.AddComponent<UILabel>(); }
				else if (t != typeof(GameObject) && t != typeof(Transform)) go.AddComponent(t);
			}
			// An object found by name is expected to carry the field's component already, since
			// GetComponent does not add one.
			f.SetValue(script, t == typeof(GameObject) ? (object)go : t == typeof(Transform) ? go.transform : go.GetComponent(t));
		}
	}

	// The match's screen: score, time and quarter labels, the quarter texts, the virtual pad with the joystick,
	// the labels that follow the players, the result and pause popups.
	static UI_InGame InGameUI(Transform ui)
	{
		// The in-game screen starts hidden, and all of its parts are built under that inactive
		// root.
		UI_InGame inGame = Add<UI_InGame>("root_InGameUI", ui, false);
		Transform t = inGame.transform;
		// The screen and the joystick share the UI root's camera, so both convert touches the same
		// way.
		inGame.uiCam = ui.GetComponent<Camera>();
		inGame.startArray = new UISprite[4];
		inGame.endArray = new UISprite[4];
		// Quarter n is at index n - 1; for example, index 0 holds start_Quater1 with sprite
		// txt_start_quater1.
		for (int i = 0; i < 4; i++)
		{
			inGame.startArray[i] = Sprite("start_Quater" + (i + 1), t, "txt_start_quater" + (i + 1));
			inGame.startArray[i].gameObject.SetActive(false);
			inGame.endArray[i] = Sprite("end_Quater" + (i + 1), t, "txt_end_quater" + (i + 1));
			inGame.endArray[i].gameObject.SetActive(false);
		}
		inGame.root_Special = Obj("root_Special", t, false);
		inGame.illustArray = new UISprite[6];
		for (int i = 0; i < 6; i++)
		{
			inGame.illustArray[i] = Sprite("illust" + i, inGame.root_Special.transform, "illust" + i);
			inGame.illustArray[i].gameObject.SetActive(false);
		}
		// labels over the players
		Transform playerText = (inGame.root_PlayerText = Obj("root_PlayerText", t)).transform;
		inGame.uf_Guard = Follow("uf_Guard", playerText, "GUARD");
		inGame.uf_Foward = Follow("uf_Foward", playerText, "FORWARD");
		inGame.uf_Center = Follow("uf_Center", playerText, "CENTER");
		inGame.uf_A = Follow("uf_A", playerText, "A");
		inGame.uf_B = Follow("uf_B", playerText, "B");
		inGame.uf_SpecialShoot = Follow("uf_SpecialShoot", playerText, "");
		inGame.uf_RedShootSuccess = Follow("uf_RedShootSuccess", playerText, "");
		inGame.uf_BlueShootSuccess = Follow("uf_BlueShootSuccess", playerText, "");
		// The list must already exist on UI_InGame, because only Add is called on it.
		for (int i = 0; i < 3; i++) inGame.list_ActionLabel.Add(Follow("actionLabel" + i, playerText, ""));
		inGame.label_Quater = Label("label_Quater", t);
		inGame.label_ShootTiming = Label("label_ShootTiming", t);
		inGame.label_ShootTiming.gameObject.SetActive(false);
		inGame.alaram_OverOffenseTime = Obj("alaram_OverOffenseTime", t, false);
		Label("label_OverOffenseTime", inGame.alaram_OverOffenseTime.transform, "OFFENSE TIME OVER");
		inGame.alaram_HalfCourtViolation = Obj("alaram_HalfCourtViolation", t, false);
		Label("label_HalfCourtViolation", inGame.alaram_HalfCourtViolation.transform, "HALF COURT VIOLATION");
		inGame.root_Pause = Obj("root_Pause", t, false);
		Label("label_Pause", inGame.root_Pause.transform, "PAUSE");

		// the result: win, lose or draw and the rewards
		Transform result = (inGame.root_Result = Obj("root_Result", t, false)).transform;
		inGame.root_SingleResult = Obj("root_SingleResult", result, false);
		inGame.root_CareerResult = Obj("root_CareerResult", result, false);
		inGame.sprite_Win = Sprite("sprite_Win", result, "txt_win");
		inGame.sprite_Lose = Sprite("sprite_Lose", result, "txt_lose");
		inGame.sprite_Draw = Sprite("sprite_Draw", result, "txt_draw");
		inGame.sprite_ChampLeague = Sprite("sprite_ChampLeague", inGame.root_CareerResult.transform, "txt_champ_league");
		inGame.sprite_ChampShip = Sprite("sprite_ChampShip", inGame.root_CareerResult.transform, "txt_champ_ship");
		// Only the renderers are turned off, so these objects stay active under the career result.
		inGame.sprite_ChampLeague.enabled = inGame.sprite_ChampShip.enabled = false;
		foreach (string reward in new[] { "label_BasicReward", "label_WinReward", "label_SkillReward", "label_TotalReward" })
			typeof(UI_InGame).GetField(reward).SetValue(inGame, Label(reward, result));
		inGame.button_Next = Button("button_Next", inGame.root_CareerResult.transform, "btn_next");
		inGame.root_Joystick = Obj("root_Joystick", t, false);
		// the pad sits in the lower left (screen 200, 160); a touch off its centre moves the handle up to the radius
		PixelUnits(t);
		UI_JoyStick pad = inGame.root_Joystick.AddComponent<UI_JoyStick>();
		pad.uiCam = inGame.uiCam;
		pad.centerPos = Obj("centerPos", pad.transform).transform;
		pad.centerPos.localPosition = ScreenPixel(200f, 160f);
		pad.handle = Obj("handle", pad.centerPos).transform;
		// The radius is in pixel units, so the handle moves at most 50 screen pixels from the
		// centre.
		pad.radius = 50f;
		inGame.arrowToPlayer = Obj("arrowToPlayer", t, false);
		inGame.arrowToPlayer.AddComponent<UISprite>().spriteName = "arrow";
		return inGame;
	}

	// ---------- 2. Game: the lobby, its screens, the managers and the court with both teams ----------
	static void Game()
	{
		// Game builds in this order: UI root, screens, lobby, account, match screen, menus,
		// managers, court and shot-derby screens. Wiring comes last so that Find can see
		// everything built before it.
		GameObject uiRoot = Obj("UI Root", null);
		uiRoot.AddComponent<Camera>().orthographic = true;
		uiRoot.AddComponent<UICamera>();
		Transform ui = uiRoot.transform;

		// screens, hidden until opened
		UI_SingleTeamSelect singleSelect = Add<UI_SingleTeamSelect>("root_SingleTeamSelect", ui, false);
		singleSelect.label_Quater = Label("label_Quater", singleSelect.transform);
		foreach (string screen in new[] { "root_Tutorial", "root_PopupSelectPlay",
			"root_PopupCheckCareer", "root_PopupNeedSign", "black_BeforeLogin" })
			Obj(screen, ui, false);
		UI_LeagueSelect leagueSelect = Add<UI_LeagueSelect>("root_LeagueSelect", ui, false);
		UI_MyTeam myTeam = Add<UI_MyTeam>("root_MyTeam", ui, false);
		UI_ShotDerby shotDerby = Add<UI_ShotDerby>("root_ShotDerby", ui, false);
		// root_Tutorial comes from the loop above, which must run first, or Find returns null.
		UI_Tutorial tutorial = Find("root_Tutorial").AddComponent<UI_Tutorial>();

		// lobby
		UI_Lobby lobby = Add<UI_Lobby>("root_Lobby", ui);
		UILabel title = Label("Label_Title", lobby.transform);
		UILabel play = Label("Label_Play", lobby.transform);
		lobby.button_Sound = Button("button_Sound", lobby.transform, "btn_sound_on");
		lobby.button_Language = Button("button_Language", lobby.transform, "btn_language");
		foreach (string button in new[] { "button_Play", "button_MyTeam", "button_ShotDerby" })
			Button(button, lobby.transform, "btn_" + button.Substring(7).ToLower());
		foreach (string button in new[] { "button_Single", "button_Career", "button_Close" })
			Button(button, Find("root_PopupSelectPlay").transform, "btn_" + button.Substring(7).ToLower());

		UI_Account account = Add<UI_Account>("UI_Account", ui);
		UI_InGame inGameUI = InGameUI(ui);
		// Menus finds root_LeagueSelect and root_MyTeam by name, so it must come after they are
		// added.
		MonoBehaviour[] menus = Menus(ui, account);

		// managers
		Add<Account_Manager>("Account_Manager", null);
		Add<AndroidManager>("AndroidManager", null);
		// The input manager's pad is the match screen's joystick root, which stays hidden until
		// the match shows it.
		Add<Input_Manager>("Input_Manager", null).virtualPad = inGameUI.root_Joystick;
		Add<UI_GameEvent>("UI_GameEvent", null);
		Sound_Manager sound = Add<Sound_Manager>("Sound_Manager", null);
		sound.source_BGM = Add<AudioSource>("source_BGM", sound.transform);
		sound.source_Effect = Add<AudioSource>("source_Effect", sound.transform);
		sound.source_BGM2 = Add<AudioSource>("source_BGM2", sound.transform);
		foreach (FieldInfo f in typeof(Sound_Manager).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip(f.Name));
		foreach (SoundClipType type in Enum.GetValues(typeof(SoundClipType)))
			sound.soundInfoList.Add(new SoundClipInfo { clipType = type, clip = new AudioClip(type.ToString()) });

		InPlayManager inPlay = Court(inGameUI);
		inPlay.title_text = title;
		inPlay.play_text = play;
		inPlay.gameLogic.uiJoystick = inGameUI.root_Joystick.GetComponent<UI_JoyStick>();

		// the shot derby's screens (the in-game one beside root_ShotDerby, which hides when the game starts)
		ShotDerbyUI(ui, shotDerby);

		// The joystick's UI_JoyStick is wired here too, for the fields that InGameUI left unset.
		foreach (MonoBehaviour script in new MonoBehaviour[] { lobby, singleSelect, leagueSelect, myTeam, shotDerby, tutorial, account, inGameUI, inGameUI.root_Joystick.GetComponent<UI_JoyStick>() })
			Wire(script);
		foreach (MonoBehaviour script in menus)
			Wire(script);
	}
}
