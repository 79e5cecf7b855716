// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components and the
// transform hierarchy, with the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Gone(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Gone(o);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Copies a GameObject with its children and components, as a new root object.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject original works here: for any other type the cast gives null and
			// the call throws, whereas Unity clones a component's whole object and returns the
			// copied component.
			GameObject copy = (original as GameObject).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy as T;
		}

		/// <summary>Destroys a GameObject at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Engine.now + t));

		/// <summary>The first component of that type on an active object, as the start's commands need.</summary>
		public static Object FindObjectOfType(Type type) => Engine.objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Wake(this);
		}

		public bool CompareTag(string t) => tag == t;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			Engine.Wake(this);
			return c;
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		internal GameObject Copy(Transform parent)
		{
			// The copy keeps the name unchanged, where Unity's Instantiate appends "(Clone)", so a
			// Find by the original name can return a copy.
			GameObject c = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			c.transform.Attach(parent);
			c.transform.localPosition = transform.localPosition;
			c.transform.localRotation = transform.localRotation;
			foreach (Component k in components.Skip(1))
				c.components.Add(k.CopyTo(c));
			foreach (Transform child in transform.children)
				child.gameObject.Copy(c.transform);
			return c;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.CompareTag(t);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject go)
		{
			// MemberwiseClone copies fields as they stand, so a copied component's references into
			// the original hierarchy still point at the originals, whereas Unity redirects them to
			// the copies.
			Component k = (Component)MemberwiseClone();
			k.gameObject = go;
			k.awoken = k.started = false;
			return k;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class HideInInspector : Attribute
	{
	}

	public class Transform : Component
	{
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform p)
		{
			up?.children.Remove(this);
			up = p;
			p?.children.Add(this);
		}

		public Vector3 position
		{
			get => up ? up.position + up.rotation * localPosition : localPosition;
			set => localPosition = up ? Quaternion.Inverse(up.rotation) * (value - up.position) : value;
		}

		public Quaternion rotation
		{
			get => up ? up.rotation * localRotation : localRotation;
			set => localRotation = up ? Quaternion.Inverse(up.rotation) * value : value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 0)
				rotation = Quaternion.LookRotation(d);
		}
	}
}
