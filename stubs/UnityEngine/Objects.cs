// Stand-in for the Unity engine, not Unity itself: the scene's objects and their components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public string name;

	// A clone in the scene; its references to the original's own objects point at the clone's own
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var own = new Dictionary<Object, Object>();
		// Only a GameObject can be cloned in this stub, and passing a component throws
		// InvalidCastException, while Unity's Instantiate also accepts components.
		GameObject clone = Clone((GameObject)original, own);
		clone.name += "(Clone)";
		foreach (Component c in own.Values.OfType<Component>())
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.GetValue(c) is Object o && own.ContainsKey(o)) f.SetValue(c, own[o]);
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		return clone;
	}

	static GameObject Clone(GameObject original, Dictionary<Object, Object> own) {
		var clone = new GameObject(original.name) { tag = original.tag };
		own[original] = clone;
		foreach (Component c in original.components) own[c] = c.CopyTo(clone);
		foreach (Transform child in original.transform.children) Clone(child.gameObject, own).transform.Attach(clone.transform);
		return clone;
	}

	// The object and its children leave the scene at the end of the frame, or t game seconds later
	public static void Destroy(Object obj, float t = 0f) {
		// Anything but a GameObject is ignored here, whereas Unity's Destroy also removes single
		// components.
		if (obj is GameObject g) Engine.destroys.Add((g, Time.time + t));
	}

	public static void DestroyObject(Object obj, float t = 0f) {
		Destroy(obj, t);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	internal List<Component> components = new List<Component>();
	internal bool live = true;

	public GameObject(string name) {
		this.name = name;
		AddComponent<Transform>();
		Engine.scene.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return (Transform)components[0]; } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }

	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}

	// Adds first the components that [RequireComponent] asks for
	public T AddComponent<T>() where T : Component {
		return (T)AddComponent(typeof(T));
	}

	Component AddComponent(Type type) {
		foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!components.Exists(r.type.IsInstanceOfType)) AddComponent(r.type);
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	// The object itself first, then its descendants
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
		return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
	}

	public void SendMessage(string methodName, SendMessageOptions options) {
		Send(methodName, null);
	}

	internal void Send(string message, object arg) {
		foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(message, arg);
	}

	public static GameObject Find(string name) {
		// This matches the exact name only, while Unity's Find also accepts a path with slashes.
		return Engine.scene.Find(g => g.name == name);
	}

	public static GameObject FindGameObjectWithTag(string tag) {
		return Engine.scene.Find(g => g.tag == tag);
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		return Engine.scene.FindAll(g => g.tag == tag).ToArray();
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Collider collider { get { return gameObject.collider; } }
	public string tag { get { return gameObject.tag; } }

	public T[] GetComponentsInChildren<T>() {
		return gameObject.GetComponentsInChildren<T>();
	}

	internal virtual Component CopyTo(GameObject owner) {
		var c = (Component)MemberwiseClone();
		c.gameObject = owner;
		owner.components.Add(c);
		return c;
	}
}

public class MonoBehaviour : Component {
	static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
	internal bool started;

	public void StartCoroutine(IEnumerator routine) {
		Engine.Resume(this, routine);
	}

	// Calls the script's method of that name, whatever its access; an exception is printed and the frame goes on
	internal void Call(string message, object arg) {
		if (!methods.TryGetValue((GetType(), message), out MethodInfo m))
			methods[(GetType(), message)] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return;
		try {
			m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
		} catch (TargetInvocationException e) {
			Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + GetType().Name + "." + message + ")");
		}
	}
}

// Position and rotation are kept relative to the parent, so children move with it
public class Transform : Component {
	internal Vector3 localPosition;
	internal Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1f, 1f, 1f);
	Transform parentTransform;
	internal List<Transform> children = new List<Transform>();

	public Vector3 position {
		// The parent's scale plays no part in the world position here, unlike Unity, where a
		// scaled parent also scales its children's offsets.
		get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
		set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
	}

	public Quaternion rotation {
		get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}

	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public int childCount { get { return children.Count; } }

	// Keeps the world position and rotation
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			Attach(value);
			position = p;
			rotation = r;
		}
	}

	internal void Attach(Transform to) {
		if (parentTransform != null) parentTransform.children.Remove(this);
		parentTransform = to;
		if (to != null) to.children.Add(this);
	}

	public Transform Find(string name) {
		return children.Find(t => t.gameObject.name == name);
	}

	// In the object's own axes
	public void Translate(float x, float y, float z) {
		position += rotation * new Vector3(x, y, z);
	}

	public void Rotate(Vector3 eulerAngles) {
		localRotation = localRotation * Quaternion.Euler(eulerAngles);
	}

	public void Rotate(float xAngle, float yAngle, float zAngle) {
		Rotate(new Vector3(xAngle, yAngle, zAngle));
	}

	internal override Component CopyTo(GameObject owner) {
		Transform t = owner.transform;
		t.localPosition = localPosition;
		t.localRotation = localRotation;
		t.localScale = localScale;
		return t;
	}
}

// Mass 1; moved by the frame's physics step
public class Rigidbody : Component {
	public Vector3 velocity;

	/// <summary>
	/// No gravity is ever applied in this stub, unlike a default Rigidbody in Unity, so velocity
	/// changes only through these force calls.
	/// </summary>
	public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
		velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime : force;
	}

	// Pushes away from the point, falling off linearly to nothing at the radius
	public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
		Vector3 away = transform.position - explosionPosition;
		if (away.magnitude < explosionRadius) AddForce(away.normalized * explosionForce * (1f - away.magnitude / explosionRadius));
	}
}

// A box: the object's position ± localScale / 2
public class Collider : Component {
	public bool isTrigger;
}

public class Renderer : Component {
	/// <summary>
	/// Nothing in this stub draws, so this flag only records a state, unlike Unity, where false
	/// hides the object.
	/// </summary>
	public bool enabled = true;
}

public class Collision {
	public Collider collider { get; internal set; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	internal Type type;

	public RequireComponent(Type requiredComponent) {
		type = requiredComponent;
	}
}

public enum SendMessageOptions { DontRequireReceiver }
public enum ForceMode { Force, VelocityChange }

}
