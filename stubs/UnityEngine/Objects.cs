// A stand-in for the Unity engine, which isn't available here: objects, components and the game's scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		public static void Destroy(Object obj, float t = 0) => Engine.Later(t, null, () => obj.Remove());
		internal virtual void Remove() => destroyed = true;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal override void Remove() { base.Remove(); gameObject.components.Remove(this); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Later(time, this, () =>
		{
			if (repeatRate > 0) InvokeRepeating(methodName, repeatRate, repeatRate);
			Call(methodName);
		});

		// Calls the named method, public or not; as in the engine, an exception is logged and the frame goes on.
		internal bool Call(string methodName, object value = null)
		{
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			var p = m.GetParameters();
			// A string argument is converted to the method's parameter type here, which Unity's
			// SendMessage does not do.
			try { m.Invoke(this, p.Length == 0 ? null : new[] { Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) }); }
			catch (Exception e) { Debug.LogError(e.InnerException ?? e); }
			return true;
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any tag string is accepted here, unlike Unity, which rejects a tag not defined in the
		/// project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new()
		{
			// The component keeps a copy of the object's name and no Awake is called. In Unity, a
			// component's name is the object's name.
			var c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SendMessage(string methodName, object value = null)
		{
			var found = false;
			foreach (var s in components.OfType<MonoBehaviour>().ToList())
				found |= s.Call(methodName, value);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
		internal override void Remove()
		{
			base.Remove();
			Engine.objects.Remove(this);
			foreach (var child in transform.children.ToList()) child.gameObject.Remove();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Keeps the world position and rotation, as in the engine.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var (p, r) = (position, rotation);
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				(position, rotation) = (p, r);
			}
		}
		public Vector3 position
		{
			get => parent ? parent.position + parent.rotation * localPosition : localPosition;
			set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
		}
		public Quaternion rotation
		{
			get => parent ? parent.rotation * localRotation : localRotation;
			set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public Transform GetChild(int index) => children[index];
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public class RectTransform : Transform { }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class Camera : Behaviour { }
	public class Material : Object { }
	public class AudioClip : Object { }
	public class HideInInspector : Attribute { }

	// A box of the given size around its object; a trigger reports the rigidbodies that stand inside it.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;
		internal bool Holds(Vector3 p)
		{
			var d = p - transform.position;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true here and nothing sounds. In Unity it turns false when a clip that
		/// doesn't loop ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
}
