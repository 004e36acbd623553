// Stand-in for UnityEngine.GameObject: components, tag, activation with Unity's rules (Awake on first activation,
// OnEnable/OnDisable, coroutines stop when deactivated), the Unity 4 shortcut properties, hierarchy cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool isAsset;
		bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.buildingAsset;
			AddComponentInternal(typeof(Transform));
			if (!isAsset) Engine.Register(this);
		}
		public GameObject(string name, params Type[] types) : this(name)
		{
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.ActivationChanged(this, now);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = AddComponentInternal(type);
			Engine.ComponentAdded(c);
			return c;
		}

		Component AddComponentInternal(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeSelf) return;
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.CallByName(mb, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only the name is matched, so a name with a slash is compared as written, while Unity's
		/// GameObject.Find treats a slash as a hierarchy path and walks down it.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that is not defined only gives null here, while Unity throws for it.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// This stub adds only a MeshRenderer and one collider: a SphereCollider for the sphere and
		/// a BoxCollider for every other shape, with no MeshFilter. Unity also adds a MeshFilter,
		/// gives capsules and cylinders a CapsuleCollider, and gives planes and quads a
		/// MeshCollider.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else go.AddComponent<BoxCollider>();
			return go;
		}

		// Instantiate: copy every object of the hierarchy and each of its components, then point the copies'
		// references to objects of the original hierarchy at their copies (as Unity's serialized clone does).
		internal static GameObject CloneHierarchy(GameObject source, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = Engine.buildingAsset;
			Engine.buildingAsset = false;
			GameObject root = CopyObjects(source, null, map);
			Engine.buildingAsset = wasBuilding;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			// The root copy has no parent and keeps the source's local position, rotation and
			// scale as its world values. So without a position, a source under a moved or rotated
			// parent lands elsewhere, while Unity's Instantiate keeps the original's world
			// position and rotation.
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			if (source.isAsset == false && source.transform.parent != null && !position.HasValue)
				root.transform.SetParentKeepLocal(null);
			root.name = source.name + "(Clone)";
			Engine.Instantiated(root);
			return root;
		}

		static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.isAsset = false;
			copy.tag = source.tag;
			copy.active = source.active;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.SetParentKeepLocal(parent);
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			for (int i = 1; i < source.components.Count; i++)
			{
				Component c = source.components[i].CloneComponent();
				c.gameObject = copy;
				copy.components.Add(c);
				map[source.components[i]] = c;
			}
			foreach (Transform child in st.children.ToArray()) CopyObjects(child.gameObject, ct, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o) { if (map.TryGetValue(o, out Object n)) f.SetValue(c, n); }
					else if (v is Array a && !(v is string))
					{
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
						f.SetValue(c, na);
					}
					else if (v != null && !(v is string) && v.GetType().IsClass && v.GetType().IsDefined(typeof(SerializableAttribute), false))
					{
						// a serialized plain class is copied, and its references into the hierarchy point to the clone
						object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
						foreach (FieldInfo inner in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
							if (inner.GetValue(copy) is Object io && map.TryGetValue(io, out Object no)) inner.SetValue(copy, no);
						f.SetValue(c, copy);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						IList nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e);
						f.SetValue(c, nl);
					}
				}
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
