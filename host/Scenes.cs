// The host's scenes: builds the objects that the game's scenes hold, wired as the scenes wire them, with blank
// placeholders for art. A screen's unset UI fields get a child widget named after the field (GameObjects start hidden).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public static string DataFolder = FindData();

	static string FindData()
	{
		for (string dir = AppContext.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
			if (Directory.Exists(Path.Combine(dir, "data")) && File.Exists(Path.Combine(dir, "data", "DifficultTable.csv"))) return Path.Combine(dir, "data");
		return "data";
	}

	public static void RegisterAssets() { }

	public static void Build(string name)
	{
		switch (name)
		{
			case "1. Logo": new GameObject("UI_Logo").AddComponent<UI_Logo>(); break;
			case "2. Game": Game(); break;
			default: Debug.Log("host: no scene " + name); break;
		}
	}

	// ---------- helpers ----------
	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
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
		Sprite(name, parent, spriteName);
		UIButton b = Find(name).AddComponent<UIButton>();
		b.normalSprite = spriteName;
		return b;
	}

	static GameObject Find(string name)
	{
		foreach (GameObject go in Engine.SceneObjects())
			if (go.name == name) return go;
		return null;
	}

	// Fills each unset UI field of the script: an object of the scene with the field's name, else a new child.
	static void Wire(MonoBehaviour script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(script) is UnityEngine.Object o && o) continue;
			Type t = f.FieldType;
			bool ui = t == typeof(GameObject) || t == typeof(Transform) || typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIButton) || t == typeof(UI_Follow3D) || t == typeof(TweenPosition);
			if (!ui) continue;
			GameObject go = Find(f.Name);
			if (go == null)
			{
				go = Obj(f.Name, script.transform, t != typeof(GameObject));
				if (t == typeof(UIButton)) go.AddComponent<UISprite>();
				if (t == typeof(UI_Follow3D)) { go.SetActive(false); go.AddComponent<UI_Follow3D>().label = go.AddComponent<UILabel>(); }
				else if (t != typeof(GameObject) && t != typeof(Transform)) go.AddComponent(t);
			}
			f.SetValue(script, t == typeof(GameObject) ? (object)go : t == typeof(Transform) ? go.transform : go.GetComponent(t));
		}
	}

	// ---------- 2. Game: the lobby, its screens, the managers and the court with both teams ----------
	static void Game()
	{
		GameObject uiRoot = Obj("UI Root", null);
		uiRoot.AddComponent<Camera>().orthographic = true;
		uiRoot.AddComponent<UICamera>();
		Transform ui = uiRoot.transform;

		// screens, hidden until opened
		foreach (string screen in new[] { "root_MyTeamSelect", "root_SingleTeamSelect", "root_Tutorial", "root_PopupSelectPlay",
			"root_PopupCheckCareer", "root_PopupNeedSign", "black_BeforeLogin" })
			Obj(screen, ui, false);
		UI_LeagueSelect leagueSelect = Add<UI_LeagueSelect>("root_LeagueSelect", ui, false);
		UI_MyTeam myTeam = Add<UI_MyTeam>("root_MyTeam", ui, false);
		UI_ShotDerby shotDerby = Add<UI_ShotDerby>("root_ShotDerby", ui, false);
		Find("root_Tutorial").AddComponent<UI_Tutorial>();

		// lobby
		UI_Lobby lobby = Add<UI_Lobby>("root_Lobby", ui);
		UILabel title = Label("Label_Title", lobby.transform);
		UILabel play = Label("Label_Play", lobby.transform);
		lobby.button_Sound = Button("button_Sound", lobby.transform, "btn_sound_on");
		lobby.button_Language = Button("button_Language", lobby.transform, "btn_language");

		UI_Account account = Add<UI_Account>("UI_Account", ui);
		UI_InGame inGameUI = Add<UI_InGame>("root_InGameUI", ui, false);

		// managers
		Add<Account_Manager>("Account_Manager", null);
		Add<AndroidManager>("AndroidManager", null);
		Add<Input_Manager>("Input_Manager", null);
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

		foreach (MonoBehaviour script in new MonoBehaviour[] { lobby, leagueSelect, myTeam, shotDerby, account, inGameUI })
			Wire(script);
	}
}
