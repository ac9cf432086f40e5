// Stand-in for the Unity engine, not Unity itself: the frame loop, time, input, physics and the rest the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

// The host's side: it hands in the levels, runs frames and reads the scene
public static class Engine {
	public static string[] levels;
	public static Action<int> build;
	public static bool quit;
	public static readonly List<GameObject> scene = new List<GameObject>();
	internal static List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
	internal static List<(MonoBehaviour owner, IEnumerator routine, float time)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
	internal static int pendingLevel = -1;

	// Replaces the scene with the host's build of the level
	public static void LoadLevel(int level) {
		foreach (GameObject g in scene) g.live = false;
		scene.Clear();
		destroys.Clear();
		coroutines.Clear();
		Physics.touching.Clear();
		pendingLevel = -1;
		Application.loadedLevel = level;
		build(level);
	}

	// A template kept out of the scene: never updated, never found
	public static GameObject Prefab(GameObject obj) {
		Remove(obj);
		return obj;
	}

	public static void Frame() {
		// Game time advances a fixed 0.02 s times the time scale each frame, where Unity uses the
		// real duration of the frame.
		Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach (MonoBehaviour b in Behaviours()) if (!b.started) { b.started = true; b.Call("Start", null); }
		// One FixedUpdate and one physics step run per frame, and none while paused, whereas Unity
		// runs as many fixed steps as the elapsed time calls for.
		if (Time.timeScale > 0f) {
			Send("FixedUpdate");
			Physics.Step();
		}
		Send("Update");
		foreach (var c in coroutines.ToArray()) if (c.time <= Time.time) {
			coroutines.Remove(c);
			if (c.owner.gameObject.live) Resume(c.owner, c.routine);
		}
		GUILayout.drawn.Clear();
		GUI.drawn.Clear();
		Send("OnGUI");
		foreach (var d in destroys.ToArray()) if (d.time <= Time.time) {
			destroys.Remove(d);
			Remove(d.obj);
		}
		Input.keys.Clear();
		if (pendingLevel >= 0) LoadLevel(pendingLevel);
	}

	static MonoBehaviour[] Behaviours() {
		return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
	}

	static void Send(string message) {
		foreach (MonoBehaviour b in Behaviours()) if (b.started) b.Call(message, null);
	}

	// Runs the coroutine to its next yield; WaitForSeconds waits game time
	internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
		if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
	}

	static void Remove(GameObject g) {
		g.transform.Attach(null);
		Unlink(g);
	}

	static void Unlink(GameObject g) {
		g.live = false;
		scene.Remove(g);
		foreach (Transform child in g.transform.children) Unlink(child.gameObject);
	}
}

public static class Time {
	public const float fixedDeltaTime = 0.02f;
	public static float timeScale = 1f;
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
}

public class WaitForSeconds {
	internal float seconds;

	public WaitForSeconds(float seconds) {
		this.seconds = seconds;
	}
}

public enum KeyCode { Space, E, Q }

// Fed by the host: an axis keeps its value until changed, a key is down for one frame
public static class Input {
	static Dictionary<string, float> axes = new Dictionary<string, float>();
	internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

	/// <summary>
	/// An axis that was never set reads 0 in this stub, whereas Unity throws an ArgumentException
	/// for an axis that is not set up.
	/// </summary>
	public static float GetAxis(string axisName) {
		return axes.TryGetValue(axisName, out float value) ? value : 0f;
	}

	public static bool GetKeyDown(KeyCode key) {
		return keys.Contains(key);
	}

	public static void ResetInputAxes() {
		axes.Clear();
		keys.Clear();
	}

	public static void SetAxis(string axisName, float value) {
		axes[axisName] = value;
	}

	public static void PressKey(KeyCode key) {
		keys.Add(key);
	}
}

public static class Random {
	static System.Random generator = new System.Random();

	public static int seed { set { generator = new System.Random(value); } }

	// max is left out
	public static int Range(int min, int max) {
		return max > min ? generator.Next(min, max) : min;
	}

	/// <summary>
	/// This never returns max, since NextDouble stays below 1, unlike Unity's float Range, which
	/// includes max.
	/// </summary>
	public static float Range(float min, float max) {
		return min + (float)generator.NextDouble() * (max - min);
	}
}

public static class Application {
	public static int loadedLevel { get; internal set; }

	// The scene is replaced at the end of the frame
	public static void LoadLevel(int index) {
		Engine.pendingLevel = index;
	}

	public static void LoadLevel(string name) {
		LoadLevel(Array.IndexOf(Engine.levels, name));
	}

	public static void Quit() {
		Engine.quit = true;
	}
}

public static class Screen {
	/// <summary>
	/// The size is fixed at 800 by 600 in this stub, where Unity reports the real screen size.
	/// </summary>
	public static int width { get { return 800; } }
	public static int height { get { return 600; } }
}

public static class Debug {
	public static void Log(object message) {
		Console.WriteLine(message);
	}
}

// What the last frame drew, for the host to read
public static class GUI {
	public static readonly List<Rect> drawn = new List<Rect>();

	public static void DrawTexture(Rect position, Texture image) {
		drawn.Add(position);
	}
}

public static class GUILayout {
	public static readonly List<string> drawn = new List<string>();

	public static void Label(string text) {
		drawn.Add(text);
	}
}

public struct RaycastHit {
	public Collider collider;
	public float distance;
}

public static class Physics {
	internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	static void Box(Collider c, out Vector3 min, out Vector3 max) {
		Vector3 half = c.transform.localScale / 2f;
		min = c.transform.position - half;
		max = c.transform.position + half;
	}

	// Rigidbody motion, then contacts between boxes that begin to overlap
	internal static void Step() {
		foreach (GameObject g in Engine.scene) {
			Rigidbody body = g.rigidbody;
			if (body != null) g.transform.position += body.velocity * Time.deltaTime;
		}
		Collider[] all = Engine.scene.Select(g => g.collider).Where(c => c != null).ToArray();
		var min = new Vector3[all.Length];
		var max = new Vector3[all.Length];
		for (int i = 0; i < all.Length; i++) Box(all[i], out min[i], out max[i]);
		var now = new HashSet<(Collider, Collider)>();
		var begun = new List<(Collider a, Collider b)>();
		for (int i = 0; i < all.Length; i++)
			for (int j = i + 1; j < all.Length; j++) {
				// Overlaps count even when neither collider has a Rigidbody, whereas Unity sends
				// collision and trigger messages only when at least one of the two has a
				// Rigidbody.
				if (!(min[i].x < max[j].x && min[j].x < max[i].x && min[i].y < max[j].y && min[j].y < max[i].y && min[i].z < max[j].z && min[j].z < max[i].z)) continue;
				now.Add((all[i], all[j]));
				now.Add((all[j], all[i]));
				if (!touching.Contains((all[i], all[j]))) begun.Add((all[i], all[j]));
			}
		touching = now;
		foreach (var (a, b) in begun) {
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.Send("OnTriggerEnter", b);
				b.gameObject.Send("OnTriggerEnter", a);
			} else {
				a.gameObject.Send("OnCollisionEnter", new Collision { collider = b });
				b.gameObject.Send("OnCollisionEnter", new Collision { collider = a });
			}
		}
	}

	// The nearest box the ray enters within distance, triggers too, not the one it starts in
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
		hitInfo = new RaycastHit();
		Vector3 d = direction.normalized;
		foreach (GameObject g in Engine.scene) {
			if (g.collider == null) continue;
			Box(g.collider, out Vector3 min, out Vector3 max);
			float enter = 0f, exit = distance;
			bool inside = true;
			for (int k = 0; k < 3; k++) {
				float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
				enter = Math.Max(enter, Math.Min(t1, t2));
				exit = Math.Min(exit, Math.Max(t1, t2));
				inside &= min[k] < origin[k] && origin[k] < max[k];
			}
			if (!inside && enter <= exit && (hitInfo.collider == null || enter < hitInfo.distance)) hitInfo = new RaycastHit { collider = g.collider, distance = enter };
		}
		return hitInfo.collider != null;
	}
}

}
