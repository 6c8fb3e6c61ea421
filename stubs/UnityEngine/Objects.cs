// Stand-in for the engine's scene objects (UnityEngine): GameObject, its components and the
// engine's own components, holding the state that the scripts set and read. Nothing is drawn or
// heard; the frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceID = 1;
		readonly int instanceID = nextInstanceID++;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() { return instanceID; }

		// A destroyed object compares equal to null, as in the engine.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return instanceID; }

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		// The array's element type is the one asked for, so callers may cast it to T[].
		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).Cast<Object>().ToArray();
			Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return typed;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		string objectTag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Register(this);
		}

		public override string name { get; set; }
		/// <summary>
		/// Any string is taken as a tag here, unlike the engine, which throws for a tag not defined
		/// in the project's settings.
		/// </summary>
		public string tag { get { return objectTag; } set { objectTag = value; } }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeInHierarchy { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null)
					AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.owner = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		internal Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

		// Like the engine, these search active objects only.
		public T GetComponentInChildren<T>() where T : class { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			if (activeInHierarchy)
				CollectComponents(found);
			return found.ToArray();
		}

		void CollectComponents<T>(List<T> found) where T : class
		{
			found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeSelf)
					child.gameObject.CollectComponents(found);
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (wasActive != activeInHierarchy)
				Engine.ActiveChanged(this, activeInHierarchy);
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
			{
				foreach (GameObject g in child.gameObject.Hierarchy())
					yield return g;
			}
		}

		/// <summary>
		/// Only a whole name matches here, unlike the engine, which also takes a path of parent and
		/// child names joined by slashes.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		/// <summary>
		/// An undefined tag just finds nothing here, while the engine throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Collider collider { get { return owner.GetComponent<Collider>(); } }
		public ParticleEmitter particleEmitter { get { return owner.GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Only the world position is kept here; the engine also keeps the world rotation and
		/// scale, which here change with the new parent.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The engine keeps the world position when the parent changes.
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		internal Quaternion rotation { get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; } }
		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Quaternion r = parentTransform.rotation;
				Vector3 local = new Quaternion(-r.x, -r.y, -r.z, r.w) * (value - parentTransform.position);
				Vector3 s = parentTransform.lossyScale;
				localPosition = new Vector3(s.x == 0f ? 0f : local.x / s.x, s.y == 0f ? 0f : local.y / s.y, s.z == 0f ? 0f : local.z / s.z);
			}
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }

		/// <summary>
		/// With Space.World the turn goes in front of the local rotation. That is a turn about a
		/// world axis only while no parent is rotated, whereas the engine turns about the world
		/// axis in every case.
		/// </summary>
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			localRotation = relativeTo == Space.Self ? localRotation * turn : turn * localRotation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };

		public Color GetColor(string propertyName)
		{
			Color color;
			return colors.TryGetValue(propertyName, out color) ? color : Color.clear;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		internal Material Copy()
		{
			Material copy = new Material();
			foreach (KeyValuePair<string, Color> pair in colors)
				copy.colors[pair.Key] = pair.Value;
			return copy;
		}
	}

	/// <summary>A box collider: a box of this size around the object's position, scaled with it.</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera is orthographic here, unlike the engine, where a new camera starts in
		/// perspective.
		/// </summary>
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		float PixelWidth { get { return rect.width * Screen.width; } }
		float PixelHeight { get { return rect.height * Screen.height; } }

		/// <summary>
		/// The camera's rotation is ignored and the view always looks along world +z, unlike the
		/// engine, which maps the point through the camera's transform.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * PixelWidth / PixelHeight;
			float u = (position.x - rect.x * Screen.width) / PixelWidth * 2f - 1f;
			float v = (position.y - rect.y * Screen.height) / PixelHeight * 2f - 1f;
			return new Vector3(eye.x + u * halfWidth, eye.y + v * halfHeight, eye.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float halfHeight = orthographicSize, halfWidth = orthographicSize * PixelWidth / PixelHeight;
			float u = (position.x - eye.x) / halfWidth, v = (position.y - eye.y) / halfHeight;
			return new Vector3(rect.x * Screen.width + (u + 1f) / 2f * PixelWidth, rect.y * Screen.height + (v + 1f) / 2f * PixelHeight, position.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
			return new Ray(origin, Vector3.forward);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts one second here, unlike the engine, where the length is the clip's own
		/// duration.
		/// </summary>
		internal float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		internal float playedTime = -1f;
		/// <summary>host: how many one-shot sounds the source has played.</summary>
		public int oneShots { get; private set; }

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float time { get; set; }

		public bool isPlaying { get { return playedTime >= 0f; } }

		public void Play() { playedTime = 0f; time = 0f; }
		public void Stop() { playedTime = -1f; time = 0f; }
		public void Pause() { playedTime = -1f; }
		/// <summary>
		/// Only counts the call and ignores the clip, where the engine would play it.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { oneShots++; }

		internal void Advance(float delta)
		{
			if (!isPlaying)
				return;
			playedTime += delta;
			time += delta;
			if (!loop && (clip == null || playedTime >= clip.length))
				Stop();
		}
	}

	public class ParticleSystem : Component
	{
		internal int plays;

		public Color startColor { get; set; } = Color.white;
		public float startSpeed { get; set; } = 5f;

		public void Play() { plays++; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}
}
