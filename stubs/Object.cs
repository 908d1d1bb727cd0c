// Stand-in for Unity's objects (Object, GameObject, Component, Transform, MonoBehaviour): not Unity, only
// the members that src/ calls and that the host in example/ needs to build a scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal virtual bool alive => true;

		/// <summary>
		/// A destroyed object, its components and its Transform compare equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || !a.alive;
			bool bNull = (object)b == null || !b.alive;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Removes a GameObject, with its children, at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject) Engine.Destroy(gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool destroyed;

		/// <summary>
		/// Creates the object in the loaded scene, as the host's scene builder does.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = Add(new Transform());
			Engine.objects.Add(this);
		}

		internal override bool alive => !destroyed;

		public GameObject gameObject => this;

		public bool active => activeSelf;

		public bool activeInHierarchy => activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Engine.WakeActive();
		}

		public T AddComponent<T>() where T : Component, new() => Add(new T());

		T Add<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var component in components)
				if (component is T found) return found;
			return null;
		}

		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (var child in Engine.objects)
			{
				if ((object)found != null) break;
				if ((object)child.transform.parent == transform) found = child.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Only objects active in the hierarchy of the loaded scene are found.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

		/// <summary>
		/// Calls the message on each script of this object, if it is active, as collisions and triggers do.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			foreach (var component in components.ToArray())
				if (component is MonoBehaviour behaviour) Engine.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		internal override bool alive => gameObject.alive;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// Setting the parent keeps the world position; from then on the child moves with its parent.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform = value;
				position = world;
			}
		}

		public Vector3 position
		{
			get => (object)parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = (object)parentTransform == null ? value : value - parentTransform.position;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

		public static void print(object message) => System.Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
