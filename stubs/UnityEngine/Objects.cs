// Stand-in for the Unity engine: game objects, their components and the transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string sName;
		public virtual string name { get { return sName; } set { sName = value; } }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>Copies the object with its children and components; references inside the
		/// original point at the copies.</summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, t => { t.position = position; t.rotation = rotation; });
		}
	}

	public class GameObject : Object
	{
		/// <summary>Stand-in only: an asset that never runs itself; only its copies do.</summary>
		public bool isPrefab;
		internal readonly List<Component> components = new List<Component>();
		internal bool bActiveSelf = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}
		public bool activeSelf { get { return bActiveSelf; } }
		public bool activeInHierarchy { get { return bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (value == bActiveSelf) return;
			bActiveSelf = value;
			// Only activation reaches the engine in this stub. Unity also sends OnDisable to the
			// object's behaviours when it is deactivated.
			if (value) Engine.Wake(this);
		}
		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake, and OnEnable, on a new component of an active object at once. This
			// stub only adds the component to the list.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		/// <summary>By a type name, which matches the component's type or one of its base types.</summary>
		public Component GetComponent(string type)
		{
			return components.Find(c => { for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true; return false; });
		}
		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bAwoken, bStarted;
		/// <summary>Calls the method by name after the given seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call { mb = this, method = methodName, due = Time.time + time }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(c => c.mb == this && c.method == methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Children follow their parent's position, rotation and scale.</summary>
	public class Transform : Component
	{
		Transform tParent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		Vector3 lossyScale { get { return tParent == null ? localScale : Vector3.Scale(tParent.lossyScale, localScale); } }
		Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
		public Vector3 position
		{
			get { return tParent == null ? localPosition : tParent.TransformPoint(localPosition); }
			set { localPosition = tParent == null ? value : tParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return tParent == null ? localRotation : tParent.rotation * localRotation; }
			set { localRotation = tParent == null ? value : Quaternion.Inverse(tParent.rotation) * value; }
		}
		/// <summary>A new parent keeps the child's world position and rotation.</summary>
		public Transform parent
		{
			get { return tParent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}
		internal void SetParent(Transform value)
		{
			if (tParent != null) tParent.children.Remove(this);
			tParent = value;
			if (value != null) value.children.Add(this);
		}
		public void Translate(Vector3 translation) { position += rotation * translation; }
	}
}
