// Starts the game at level 0 and plays the commands typed on standard input, one a line, until input ends or the game quits.
using System.Globalization;
using UnityEngine;

Game.Start();
for (string line; !Engine.quit && (line = System.Console.ReadLine()) != null; ) Game.Command(line);

public static class Game {
	public static void Start() {
		Engine.levels = Levels.names;
		Engine.build = Levels.Build;
		Engine.quit = false;
		Time.timeScale = 1f;
		Input.ResetInputAxes();
		Engine.LoadLevel(0);
	}

	// click NAME, axis NAME VALUE, key KEY, run FRAMES or show NAME
	public static void Command(string line) {
		string[] word = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (word[0]) {
			case "click":
				GameObject button = GameObject.Find(word[1]) ?? throw new System.FormatException();
				button.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				break;
			case "axis": Input.SetAxis(word[1], float.Parse(word[2], CultureInfo.InvariantCulture)); break;
			case "key": Input.PressKey(System.Enum.Parse<KeyCode>(word[1])); break;
			case "run": Run(int.Parse(word[1])); break;
			case "show": Show(word[1]); break;
			default: throw new System.FormatException();
			}
		} catch (System.Exception e) when (e is System.FormatException || e is System.IndexOutOfRangeException || e is System.ArgumentException || e is System.OverflowException) {
			System.Console.WriteLine("bad command: " + line);
		}
	}

	// Then the level, the time scale and what the GUI drew
	static void Run(int frames) {
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
		string drawn = string.Join(" ", GUILayout.drawn);
		foreach (Rect bar in GUI.drawn) drawn += " health bar " + bar.width.ToString("F1", CultureInfo.InvariantCulture);
		System.Console.WriteLine("level " + Application.loadedLevel + " " + Engine.levels[Application.loadedLevel] + ", time scale " + Time.timeScale + ": " + drawn);
	}

	// Each object of that name or tag
	static void Show(string name) {
		foreach (GameObject g in Engine.scene) if (g.name == name || g.tag == name) {
			Transform t = g.transform;
			string on = g.renderer == null ? "" : g.renderer.enabled ? " on" : " off";
			System.Console.WriteLine(g.name + " at " + t.position + " rotation " + t.rotation.eulerAngles + " scale " + t.localScale + on);
		}
	}
}
