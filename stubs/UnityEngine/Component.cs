// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the Unity 4 shortcut properties,
// coroutines, Invoke and SendMessage, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Camera camera { get { return owner.camera; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }

		/// <summary>
		/// Compares plainly, so an undefined tag just gives false here, where Unity logs an error
		/// for it.
		/// </summary>
		public bool CompareTag(string t) { return owner.tag == t; }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				Engine.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil = -1f;
		internal Coroutine waitFor;
		internal bool done;
		internal int steppedFrame = -1;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Engine.CallReturning(this, methodName, value) as IEnumerator;
			if (e == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine(e, methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = this, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.methodName == methodName) co.done = true;
			coroutines.RemoveAll(c => c.done);
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in coroutines)
				if (co.stack.Contains(routine)) co.done = true;
			coroutines.RemoveAll(c => c.done);
		}
		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) return;
			routine.done = true;
			coroutines.Remove(routine);
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines) co.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }

		internal override Component CloneComponent()
		{
			MonoBehaviour c = (MonoBehaviour)base.CloneComponent();
			c.CopyRuntimeState();
			// as Unity's clone, a game script's fields that are not serialized (not public, or [NonSerialized]) start as in a new instance
			if (GetType().Assembly != typeof(MonoBehaviour).Assembly)
			{
				object fresh = Activator.CreateInstance(GetType(), true);
				// Private fields marked [SerializeField] are reset here too, though Unity copies
				// them, and public fields come from MemberwiseClone, so a public list or array is
				// shared with the original instead of duplicated as in Unity.
				for (Type t = GetType(); t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsPublic || f.IsNotSerialized) f.SetValue(c, f.GetValue(fresh));
			}
			return c;
		}
		void CopyRuntimeState()
		{
			awoken = false;
			started = false;
			coroutines = new List<Coroutine>();
			invokes = new List<KeyValuePair<string, float>>();
		}
	}
}
