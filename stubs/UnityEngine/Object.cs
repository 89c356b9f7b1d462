// Stand-in for UnityEngine's object model (not Unity's code): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, written from the game scripts' calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) {
			Transform t = original is GameObject ? ((GameObject)original).transform : ((Component)original).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is MonoBehaviour)
					CopyFields((MonoBehaviour)pair.Key, (MonoBehaviour)pair.Value, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			Transform st = source.transform, t = go.transform;
			map[st] = t;
			t.parentTransform = parent;
			if (parent != null)
				parent.children.Add(t);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : c.CloneFor();
				copy.gameObject = go;
				if (copy is MonoBehaviour)
					((MonoBehaviour)copy).Reset();
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in st.children)
				CloneTree(child.gameObject, t, map);
			return go;
		}

		// Serialized (public) fields are copied, references into the cloned tree pointing at the clones.
		static void CopyFields(MonoBehaviour from, MonoBehaviour to, Dictionary<Object, Object> map) {
			to.enabled = from.enabled;
			for (Type type = from.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				// Only public fields are copied, whatever their type. Unity also clones private
				// fields marked SerializeField, and it skips public fields whose types it cannot
				// serialize.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(from);
					if (v is Object && map.ContainsKey((Object)v))
						v = map[(Object)v];
					else if (v is Array && v.GetType().GetElementType().IsSubclassOf(typeof(Object))) {
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++) {
							var o = a.GetValue(i) as Object;
							if (o != null && map.ContainsKey(o))
								a.SetValue(map[o], i);
						}
						v = a;
					}
					f.SetValue(to, v);
				}
			}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) {
			if (!obj)
				return;
			// A delay of zero or less destroys the object at once here, so it compares equal to
			// null right after the call. Unity always defers destruction until after the current
			// Update loop.
			if (t > 0f)
				Engine.destroyTimers.Add(new KeyValuePair<Object, double>(obj, Engine.clock + t));
			else
				obj.DestroyNow();
		}

		internal virtual void DestroyNow() {
			destroyed = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return active; } internal set { active = value; } }
		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parentTransform)
					if (!t.gameObject.active)
						return false;
				return true;
			}
		}

		public void SetActive(bool value) {
			if (value == active)
				return;
			bool was = activeInHierarchy;
			if (!value && was)
				Engine.Deactivating(this);
			active = value;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// No Awake or OnEnable is sent from this method. Unity calls them before AddComponent
		/// returns when the GameObject is active.
		/// </summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.requiredType) == null)
					AddComponent(r.requiredType);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed)
					list.Add((T)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T GetComponentInParent<T>() where T : Component {
			for (Transform t = transform; t != null; t = t.parentTransform) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return null;
		}

		/// <summary>
		/// Components on inactive children are collected too. Unity's default call skips inactive
		/// GameObjects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			var list = new List<T>();
			Collect(transform, list);
			return list.ToArray();
		}

		static void Collect<T>(Transform t, List<T> list) where T : Component {
			list.AddRange(t.gameObject.GetComponents<T>());
			foreach (Transform child in t.children)
				Collect(child, list);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		/// <summary>
		/// A name containing slashes is matched here as one whole name. Unity treats it as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag just gives an empty array here. Unity throws a UnityException for a tag
		/// not defined in the Tag Manager.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal override void DestroyNow() {
			if (destroyed)
				return;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			if (activeInHierarchy)
				Engine.Deactivating(this);
			foreach (Component c in components)
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
					Engine.Send((MonoBehaviour)c, "OnDestroy", null);
			foreach (Component c in components)
				c.destroyed = true;
			Transform parent = transform.parentTransform;
			if (parent != null)
				parent.children.Remove(transform);
			Engine.objects.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object {
		internal GameObject gameObjectRef;

		public GameObject gameObject { get { return gameObjectRef; } internal set { gameObjectRef = value; } }
		public Transform transform { get { return gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef.name; } set { gameObjectRef.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObjectRef.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObjectRef.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObjectRef.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObjectRef.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		internal virtual Component CloneFor() { return (Component)MemberwiseClone(); }

		internal override void DestroyNow() {
			if (destroyed)
				return;
			var mb = this as MonoBehaviour;
			if (mb != null) {
				if (mb.enabled && gameObject.activeInHierarchy && mb.awoken)
					Engine.Send(mb, "OnDisable", null);
				Engine.StopCoroutines(mb, null);
				if (mb.awoken)
					Engine.Send(mb, "OnDestroy", null);
			}
			gameObject.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			// Setting true sends no OnEnable from this setter. Unity calls OnEnable at once on an
			// active object.
			set {
				var mb = this as MonoBehaviour;
				if (isEnabled && !value && mb != null && mb.awoken && gameObject.activeInHierarchy)
					Engine.Send(mb, "OnDisable", null);
				isEnabled = value;
			}
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal double resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void Reset() {
			awoken = false;
			started = false;
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Engine.FindMessage(GetType(), methodName);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, double>>(this,
				new KeyValuePair<string, double>(methodName, Engine.clock + time)));
		}
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			// World position and rotation are kept, but localScale is left unchanged. Unity also
			// adjusts the local scale so the world scale stays the same.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform != null ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Only direct children are matched, and only by exact name. Unity's lookup also follows a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild(string name) {
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform != null ? parentTransform.TransformPoint(v) : v;
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 v = parentTransform != null ? parentTransform.InverseTransformPoint(point) : point;
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Divide(v.x, localScale.x), Divide(v.y, localScale.y), Divide(v.z, localScale.z));
		}

		static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero)
				rotation = Quaternion.LookRotation(direction, Vector3.up);
		}

		internal override Component CloneFor() { throw new InvalidOperationException("a Transform is cloned with its GameObject"); }
	}
}
