// The host's part: builds a scene in code as the Unity editor held it, runs the engine's frames and
// feeds it the commands typed on stdin (or read from a file), one a line.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a scene registered with Engine from a line-based script. Main picks the scene and the
/// script source from its arguments, loads level 0, steps one frame and hands each line to Run. Run
/// splits a line into a command word and its argument, acts on input, UI or GUI state, and mostly
/// steps a frame so the effect shows before the next line. Find, Objects and Path share one naming
/// scheme, slash-joined names from the root, which show, pose and find print and press, click and
/// pose accept. A failing line prints its message and the loop goes on.
/// </summary>
static class Program
{
	static int Main(string[] args)
	{
		// An argument naming an existing file is the script and any other first argument the
		// scene: "parts cmds.txt" runs parts from cmds.txt, while "cmds.txt" alone keeps game.
		string scene = args.Length > 0 && !File.Exists(args[0]) ? args[0] : "game";
		string file = args.FirstOrDefault(File.Exists);
		// Each scene keeps its prefs in its own file unless PLAYERPREFS names one.
		PlayerPrefs.FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? scene + ".prefs";
		Engine.Reset();
		switch (scene)
		{
			case "game": GameScene.Register(); break;
			case "parts": PartsScene.Register(); break;
			case "effects": EffectsScene.Register(); break;
			// An unknown scene exits with 2 before anything loads; a normal run returns 0.
			default: Console.Error.WriteLine("Unknown scene '" + scene + "': game, parts, effects"); return 2;
		}
		Engine.LoadLevel(0);
		Engine.Step(Engine.FrameTime);
		TextReader input = file != null ? new StreamReader(file) : Console.In;
		string line;
		// Ends at end of input or once a command has asked the engine to quit.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Run(line); }
			catch (Exception e) { Console.WriteLine(e.Message); }
		}
		// Running out of input quits as a quit command would, unless one already did.
		if (!Engine.QuitRequested) Application.Quit();
		return 0;
	}

	static void Run(string line)
	{
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		// "wait 0.5" gives command wait and argument "0.5"; a line without a space has an empty
		// argument.
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (command)
		{
			case "wait":
				// The invariant culture reads "0.5" the same under any system locale.
				Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "tap":
				// One tap without a count; each touches the screen centre and runs its own frame.
				for (int i = 0, n = arg == "" ? 1 : int.Parse(arg); i < n; i++)
				{
					Input.AddTouch(new Vector2(Screen.width / 2, Screen.height / 2));
					Engine.Step(Engine.FrameTime);
				}
				break;
			case "press":
				Button button = Find(arg).GetComponent<Button>();
				if (button == null) throw new Exception("No button at " + arg);
				button.onClick.Invoke();
				Engine.Step(Engine.FrameTime);
				break;
			case "click":
				Engine.Click(Find(arg));
				Engine.Step(Engine.FrameTime);
				// Mouse button 0 is released a frame after the click, so the whole click ends
				// within this command.
				Input.ReleaseMouse(0);
				Engine.Step(Engine.FrameTime);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Engine.Step(Engine.FrameTime);
				break;
			case "hold":
			case "release":
				// A key name holds that key, any other name an axis (at 1 when no value follows).
				string[] held = arg.Split(' ');
				if (Enum.TryParse(held[0], true, out KeyCode heldKey))
				{
					if (command == "hold") Input.PressKey(heldKey, true);
					else Input.ReleaseKey(heldKey);
				}
				else Input.SetAxis(held[0], command == "release" ? 0 : held.Length > 1 ? float.Parse(held[1], System.Globalization.CultureInfo.InvariantCulture) : 1);
				break;
			case "name":
				var board = (LeaderBoardSample)UnityEngine.Object.FindObjectOfType(typeof(LeaderBoardSample));
				if (board == null) throw new Exception("Nothing asks for a name here.");
				board.SetPlayerName(arg);
				Engine.Step(Engine.FrameTime);
				break;
			case "show":
				foreach (GameObject go in Objects(arg == "" ? null : Find(arg)))
				{
					Text text = go.GetComponent<Text>();
					if (text != null && text.isActiveAndEnabled && text.text != "") Console.WriteLine(Path(go) + ": " + text.text);
				}
				break;
			case "pose":
				Transform t = Find(arg).transform;
				Camera cam = t.GetComponent<Camera>();
				AudioSource sound = t.GetComponent<AudioSource>();
				Animator anim = t.GetComponent<Animator>();
				// Matches layer 0's current state against the hash of "Base Layer." plus each
				// state's name, so states of other layers are not reported.
				AnimatorState state = anim == null || anim.runtimeAnimatorController == null ? null
					: anim.runtimeAnimatorController.states.FirstOrDefault(s => Animator.StringToHash("Base Layer." + s.name) == anim.GetCurrentAnimatorStateInfo(0).nameHash);
				Console.WriteLine(arg + ": position " + F2(t.position) + " rotation " + t.eulerAngles + " scale " + F2(t.localScale)
					+ (cam != null ? string.Format(" rect ({0:F2}, {1:F2}, {2:F2}, {3:F2})", cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height) : "")
					+ (sound != null ? string.Format(" volume {0:F2}{1}", sound.volume, sound.isPlaying ? "" : " (stopped)") : "")
					+ (state != null ? " state " + state.name : ""));
				break;
			case "gui":
				foreach (string drawn in GUI.Drawn) Console.WriteLine(drawn);
				break;
			case "guiclick":
				GUI.Click(arg);
				Engine.Step(Engine.FrameTime);
				break;
			case "hover":
				if (!GUI.Hover(arg)) throw new Exception("No GUI control \"" + arg + "\"");
				// The control sees the pointer in the next pass, and what it shows comes in the one after.
				Engine.Step(Engine.FrameTime);
				Engine.Step(Engine.FrameTime);
				break;
			case "find":
				foreach (GameObject go in Objects(null))
					if (Path(go).Contains(arg)) Console.WriteLine(Path(go));
				break;
			case "prefs":
				foreach (var pair in PlayerPrefs.All()) Console.WriteLine(pair.Key + " = " + pair.Value);
				break;
			case "ad":
				AdStandIn.Loaded = arg == "on";
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("Commands: wait S, tap [N], press PATH, click PATH, key NAME, hold NAME [V], release NAME, name TEXT, show [PATH], pose PATH, gui, guiclick TEXT, hover TEXT, find [TEXT], prefs, ad on|off, quit");
				break;
		}
	}

	static string F2(Vector3 v) { return string.Format("({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z); }

	// PATH#N is the N-th object at that path, as clones share their names.
	static GameObject Find(string path)
	{
		// "Canvas/Button#2" gives path "Canvas/Button" and n 2, skipping the first match; a
		// leading # or a non-numeric suffix keeps the whole text as the path with n 1.
		int hash = path.LastIndexOf('#'), n;
		if (hash <= 0 || !int.TryParse(path.Substring(hash + 1), out n)) n = 1;
		else path = path.Substring(0, hash);
		GameObject found = Objects(null).Where(go => Path(go) == path).Skip(n - 1).FirstOrDefault();
		if (found == null) throw new Exception("No active object at " + path);
		return found;
	}

	// The active objects under root (all of the scene when none), parents first.
	static System.Collections.Generic.IEnumerable<GameObject> Objects(GameObject root)
	{
		// Without a root, every parentless transform is a start; an inactive object is skipped
		// along with all its children.
		GameObject[] roots = root != null ? new[] { root }
			: UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToArray();
		foreach (GameObject go in roots)
		{
			if (!go.activeInHierarchy) continue;
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject d in Objects(child.gameObject)) yield return d;
		}
	}

	static string Path(GameObject go)
	{
		// Names are joined from the topmost parent down, giving for example Canvas/StopFire.
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}
}
