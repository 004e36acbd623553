// The host's part of the engine: starts the game in scene "1. Logo", runs frames and feeds input from the
// commands wait, click, key, axis, touch, show and quit.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public class GameHost
{
	readonly TextWriter output;

	public GameHost(int seed, string saveFolder, TextWriter output)
	{
		this.output = output;
		// Debug messages go to the same writer as the host's own replies.
		Debug.output = output;
		Engine.Reset();
		UnityEngine.Random.InitState(seed);
		PlayerPrefs.SetFolder(saveFolder);
		Engine.SceneBuilder = Scenes.Build;
		Application.LoadLevel("1. Logo");
		// One frame runs before the first command is read.
		Frame();
	}

	static void Frame()
	{
		Engine.Frame();
		Input.EndFrame();
	}

	public void Wait(float seconds)
	{
		// The 1e-4 keeps float error from adding a frame: a wait that is exactly three frames
		// long, computed as 3.00001 frames, still runs 3, not 4. Zero or negative seconds run no
		// frames.
		int frames = Mathf.CeilToInt(seconds / Engine.FrameTime - 1e-4f);
		for (int i = 0; i < frames; i++) Frame();
	}

	// Runs one command line; false on quit.
	public bool Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing and keep the script running.
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		// A missing word throws IndexOutOfRangeException. An unparsable number, an unknown key or
		// a failed argument conversion in Click throws one of the three caught types. Each of
		// these prints a message and the script goes on.
		try
		{
			switch (w[0])
			{
				case "quit": return false;
				case "wait": Wait(Number(w[1])); break;
				case "show": Show(); break;
				case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
				// "key down NAME" presses the key; any other first word releases it. The key name
				// is matched ignoring case. This command runs a frame, while "axis" only sets the
				// value for the next frame that runs.
				case "key": Input.SetKey(ParseKey(w[2]), w[1] == "down"); Frame(); break;
				case "axis": Input.SetAxis(w[1], Number(w[2])); break;
				case "touch": Touch(w[1], Number(w[2]), Number(w[3])); break;
				default: output.WriteLine("host: unknown command " + w[0]); break;
			}
		}
		catch (IndexOutOfRangeException) { output.WriteLine("host: missing argument for " + w[0]); }
		catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { output.WriteLine("host: bad argument in: " + line); }
		return true;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static KeyCode ParseKey(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key)) throw new FormatException();
		return key;
	}

	// touch down|move|up X Y: the screen point as NGUI's current touch and the mouse, then one frame.
	void Touch(string phase, float x, float y)
	{
		UICamera.SetTouch(new Vector2(x, y));
		Input.mousePosition = new Vector3(x, y, 0f);
		// "move" changes only the position and keeps the button state.
		if (phase == "down") Input.SetKey(KeyCode.Mouse0, true);
		else if (phase == "up") Input.SetKey(KeyCode.Mouse0, false);
		Frame();
	}

	// What tapping a button does: call Component.Method on the active instance of that script (else, as a button
	// wired to a hidden screen's script, on any instance).
	void Click(string target, string argument)
	{
		int dot = target.LastIndexOf('.');
		if (dot < 0) throw new FormatException();
		string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
		Component script = null;
		// The first instance found is kept unless it is inactive and a later one is active. So the
		// first active instance wins, else the first one of any state.
		foreach (GameObject go in Engine.SceneObjects())
			foreach (Component c in go.GetComponents<Component>())
				if (c.GetType().Name == typeName && (script == null || go.activeInHierarchy && !script.gameObject.activeInHierarchy)) script = c;
		if (script == null) { output.WriteLine("host: no " + typeName); return; }
		// Non-public methods are included so private handlers can be clicked too.
		MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) { output.WriteLine("host: " + typeName + " has no " + method); return; }
		object[] args = null;
		if (m.GetParameters().Length == 1)
		{
			Type p = m.GetParameters()[0].ParameterType;
			// A one-parameter method gets the argument: an object found by that name (null if
			// none), the string itself, or the string converted to the parameter's type. A missing
			// argument is passed as null.
			if (p == typeof(GameObject)) args = new object[] { FindByName(argument) };
			else if (p == typeof(string)) args = new object[] { argument };
			else args = new object[] { Convert.ChangeType(argument, p, CultureInfo.InvariantCulture) };
		}
		// An exception thrown inside the clicked method is logged, and the frame still runs.
		try { m.Invoke(script, args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		Frame();
	}

	static GameObject FindByName(string name)
	{
		foreach (GameObject go in Engine.SceneObjects())
			if (go.name == name) return go;
		return null;
	}

	// One line per active UI widget, in hierarchy order.
	public void Show()
	{
		// Only root objects start a walk. ShowTree then stops at any child that is not activeSelf,
		// so a hidden branch prints nothing.
		foreach (GameObject go in Engine.SceneObjects())
			if (go.transform.parent == null && go.activeInHierarchy) ShowTree(go.transform);
	}

	void ShowTree(Transform t)
	{
		if (!t.gameObject.activeSelf) return;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.enabled) output.WriteLine(t.name + ": \"" + label.text + "\"");
		UISprite sprite = t.GetComponent<UISprite>();
		// The fill is printed with at most two decimals, e.g. 0.333 gives "0.33" and 1 gives "1".
		if (sprite != null && sprite.enabled)
			output.WriteLine(t.name + ": sprite " + sprite.spriteName + " fill " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
		for (int i = 0; i < t.childCount; i++) ShowTree(t.GetChild(i));
	}
}
