// Stand-in for Unity's engine (UnityEngine.dll): objects, components and their data, without
// drawing or sound output. Not Unity's code; written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; } = "";

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object x ? this == x : o == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name; }

		/// <summary>
		/// Only a GameObject passes the cast here, so any other Object throws InvalidCastException,
		/// unlike Unity, which also clones components; the same cast limits DestroyImmediate and
		/// DontDestroyOnLoad below, where Unity also accepts a component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Instantiate((GameObject)original, position, rotation); }

		public static void DestroyImmediate(Object obj) { Host.Destroy((GameObject)obj); }

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";

		internal bool active = true, keep, prefab;

		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag is set, and no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		/// <summary>Adds a component by its class name, as Unity 4 does.</summary>
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour b)
			{
				Host.Serialize(b, 0);
				if (!Host.building && !prefab)
					Host.Load(b);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Calls the method on every behaviour of the object; an IEnumerator one runs as a coroutine.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				found |= Host.Call(b, methodName, value);
			if (!found)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only the whole name matches; unlike Unity, a path with slashes is not walked through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Host.Active().FirstOrDefault(g => g.name == name); }

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Renderer renderer { get { return gameObject.renderer; } }

		public Collider collider { get { return gameObject.collider; } }

		public AudioSource audio { get { return gameObject.audio; } }

		public Camera camera { get { return gameObject.camera; } }

		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	/// <summary>World position = parent's position + local offset; moving a parent moves its children.</summary>
	public sealed class Transform : Component
	{
		Vector3 worldPosition;

		Transform parentTransform;

		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return worldPosition; }
			set { Shift(value - worldPosition); worldPosition = value; }
		}

		void Shift(Vector3 delta)
		{
			foreach (var child in children)
			{
				child.Shift(delta);
				child.worldPosition += delta;
			}
		}

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if ((object)parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if ((object)value != null)
					value.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		/// <summary>Calls the method after the delay, or logs that it couldn't be called.</summary>
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Routine { owner = this, name = methodName, wake = Host.time + time, frame = Host.frameCount }); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Camera : Behaviour
	{
		/// <summary>Half the view's height in world units; the view is orthographic.</summary>
		public float orthographicSize = 5;

		float unit { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>
		/// The ray always points along +z, and the camera's rotation and projection setting are
		/// ignored, unlike Unity, which uses both.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			var c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var c = transform.position;
			return new Vector3((w.x - c.x) / unit + Screen.width / 2f, (w.y - c.y) / unit + Screen.height / 2f, w.z - c.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>A box of this size centred on its object.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>Hits the nearest active object with an enabled BoxCollider under the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			// Unlike Unity, only BoxColliders count, the ray's direction and the object's rotation
			// and scale are ignored, and the hit carries just the collider, with no point or
			// distance.
			foreach (var g in Host.Active())
			{
				var box = g.GetComponent<BoxCollider>();
				var p = g.transform.position;
				float d = p.z - ray.origin.z;
				if (box != null && box.enabled && d >= 0 && d <= distance && d < best
					&& Math.Abs(ray.origin.x - p.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y / 2)
				{
					best = d;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public Color color = Color.white;

		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source) { shader = source.shader; color = source.color; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public Rect rect;

		public float pixelsPerUnit;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// The pivot is ignored here, and SpriteRenderer.bounds below is centred on the
			// object's position, whereas Unity offsets both by the pivot.
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public Material sharedMaterial = new Material((Shader)null);

		bool ownMaterial;

		/// <summary>The renderer's own copy of its material.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial)
					sharedMaterial = new Material(sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		public Color color = Color.white;

		public Bounds bounds
		{
			get
			{
				var s = transform.localScale;
				var size = sprite == null ? Vector3.zero : new Vector3(sprite.rect.width / sprite.pixelsPerUnit * s.x, sprite.rect.height / sprite.pixelsPerUnit * s.y, 0);
				return new Bounds { center = transform.position, extents = size * 0.5f };
			}
		}
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public float startWidth, endWidth;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class AnimationState : Object { }

	public class Animation : Behaviour
	{
		public string[] clips = new string[0];

		public bool Play(string animation) { return this[animation] != null; }

		/// <summary>Null for a clip the animation lacks.</summary>
		public AnimationState this[string clip] { get { return clips.Contains(clip) ? new AnimationState { name = clip } : null; } }
	}

	/// <summary>A blank placeholder with a name and a length.</summary>
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool loop, playOnAwake = true;

		public float volume = 1, panLevel = 1;

		public AudioRolloffMode rolloffMode;

		double playedAt = -1;

		/// <summary>Until Stop, or the clip's length for a clip that doesn't loop.</summary>
		public bool isPlaying { get { return playedAt >= 0 && clip != null && (loop || Host.time - playedAt < clip.length); } }

		public void Play() { playedAt = Host.time; }

		/// <summary>
		/// An empty body: no clip is played, unlike Unity, which plays the clip once on this
		/// source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }

		public void Stop() { playedAt = -1; }
	}
}
