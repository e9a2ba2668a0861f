// Stand-in for the engine's object model (UnityEngine): objects, components and the few
// built-in components that the scripts use. Written from the scripts' calls; see Player.cs for
// the host that runs them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>
		/// Copies only the object's own components, member by member, and ignores rotation; Unity
		/// also clones the child objects.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.active = false;
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component part in source.components)
			{
				if(!(part is Transform))
				{
					Component clone = (Component)part.MemberwiseClone();
					clone.gameObject = copy;
					clone.awake = false;
					clone.started = false;
					copy.components.Add(clone);
				}
			}
			copy.SetActive(true);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			Player.toDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject target = obj as GameObject ?? ((Component)obj).gameObject;
			target.kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake;
		internal bool started;

		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.GetComponent<Collider>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Disabling sends no OnDisable here, while Unity does.
			set
			{
				bool wasEnabled = isEnabled;
				isEnabled = value;
				if(value && !wasEnabled && awake && gameObject.active)
				{
					Player.Send(this, "OnEnable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Renderer renderer => GetComponent<Renderer>();

		public static GameObject Find(string name)
		{
			return Player.objects.Find(obj => obj.active && obj.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Player.objects.Find(obj => obj.active && obj.tag == tag);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(part => part is T && !part.destroyed);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			// While a level is being built, Awake is held back until the level is done, whereas
			// Unity calls Awake inside AddComponent on an active object.
			if(active && !Player.building)
			{
				Player.Wake(part);
			}
			return part;
		}

		public void SetActive(bool value)
		{
			if(value == active)
			{
				return;
			}
			active = value;
			if(value && !Player.building)
			{
				foreach(Component part in components.ToArray())
				{
					if(!part.awake)
					{
						Player.Wake(part);
					}
					else if(part is Behaviour && ((Behaviour)part).enabled)
					{
						Player.Send(part, "OnEnable");
					}
				}
			}
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach(Component part in components.ToArray())
			{
				received |= Player.Send(part, methodName);
			}
			if(!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if(parentTransform)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				// A null parent throws here, while Unity accepts null to make the transform a
				// root.
				value.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Color GetColor(string property)
		{
			Color color;
			colors.TryGetValue(property, out color);
			return color;
		}

		public void SetColor(string property, Color color)
		{
			colors[property] = color;
		}

		public Vector2 GetTextureOffset(string property)
		{
			Vector2 offset;
			offsets.TryGetValue(property, out offset);
			return offset;
		}

		public void SetTextureOffset(string property, Vector2 offset)
		{
			offsets[property] = offset;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool isPlaying;

		public void Play()
		{
			// No sound plays and isPlaying stays true from here on; Unity clears it when the clip
			// ends.
			isPlaying = true;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
