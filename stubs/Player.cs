// Stand-in for the engine's player loop: it keeps the scene, sends the scripts their messages in
// the engine's frame order, loads the levels that the start registers and prints the screen in
// place of a renderer.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static bool building;
		internal static int levelToLoad = -1;
		internal static Dictionary<string, int> levelIndices = new Dictionary<string, int>();
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static GameObject pointedAt;
		static GameObject pointer;
		static GameObject pressed;
		public static bool Quitting;

		public static void AddLevel(int index, string name, Action build)
		{
			levels[index] = build;
			levelIndices[name] = index;
		}

		/// <summary>
		/// Empties the scene and sets time, input and quitting back as the player starts them.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			toDestroy.Clear();
			levelToLoad = -1;
			pointedAt = pointer = pressed = null;
			Quitting = false;
			Time.timeScale = 1.0f;
			Input.Clear();
		}

		/// <summary>
		/// Moves the mouse pointer onto an object, or off every object with null.
		/// </summary>
		public static void Point(GameObject target)
		{
			pointedAt = target;
		}

		public static void Frame()
		{
			Broadcast("Start");
			foreach(Event released in Input.NextFrame())
			{
				Event.current = released;
				Broadcast("OnGUI");
			}
			if(pointedAt != pointer)
			{
				MouseMessage("OnMouseExit");
				pointer = pointedAt;
				MouseMessage("OnMouseEnter");
			}
			// As in the engine, OnMouseUp reaches only the object that the button went down on.
			if(Input.GetKeyDown(KeyCode.Mouse0))
			{
				pressed = MouseMessage("OnMouseDown") ? pointer : null;
			}
			if(Input.GetKeyUp(KeyCode.Mouse0) && pressed == pointer)
			{
				MouseMessage("OnMouseUp");
			}
			Broadcast("Update");
			foreach(Object obj in toDestroy.ToArray())
			{
				Remove(obj);
			}
			toDestroy.Clear();
			if(levelToLoad >= 0)
			{
				Load();
			}
		}

		static void Load()
		{
			int index = levelToLoad;
			levelToLoad = -1;
			List<GameObject> kept = objects.FindAll(obj => obj.kept);
			foreach(GameObject obj in objects.ToArray())
			{
				if(!obj.kept)
				{
					Remove(obj);
				}
			}
			building = true;
			levels[index]();
			building = false;
			foreach(GameObject obj in objects.ToArray())
			{
				if(obj.active)
				{
					foreach(Component part in obj.components.ToArray())
					{
						if(!part.awake)
						{
							Wake(part);
						}
					}
				}
			}
			foreach(GameObject obj in kept)
			{
				foreach(Component part in obj.components.ToArray())
				{
					if(part is Behaviour && ((Behaviour)part).enabled)
					{
						Send(part, "OnLevelWasLoaded", index);
					}
				}
			}
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if(gameObject == null)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
				return;
			}
			objects.Remove(gameObject);
			foreach(Component part in gameObject.components)
			{
				part.destroyed = true;
			}
			foreach(Transform child in gameObject.transform.children)
			{
				Remove(child.gameObject);
			}
		}

		internal static void Wake(Component part)
		{
			part.awake = true;
			AudioSource source = part as AudioSource;
			if(source && source.clip)
			{
				source.Play();
			}
			Send(part, "Awake");
			if(part is Behaviour && ((Behaviour)part).enabled)
			{
				Send(part, "OnEnable");
			}
		}

		/// <summary>
		/// Sends a message to the enabled behaviours of active objects that have started; Start
		/// goes to those that have not, which then count as started.
		/// </summary>
		static void Broadcast(string message)
		{
			bool starting = message == "Start";
			foreach(GameObject obj in objects.ToArray())
			{
				foreach(Component part in obj.components.ToArray())
				{
					Behaviour behaviour = part as Behaviour;
					if(behaviour && behaviour.enabled && obj.active && behaviour.started != starting)
					{
						behaviour.started = true;
						Send(behaviour, message);
					}
				}
			}
		}

		static bool MouseMessage(string message)
		{
			if(!pointer || !pointer.active || !pointer.GetComponent<Collider>() || !pointer.GetComponent<Collider>().enabled)
			{
				return false;
			}
			foreach(Component part in pointer.components.ToArray())
			{
				if(part is Behaviour && ((Behaviour)part).enabled)
				{
					Send(part, message);
				}
			}
			return true;
		}

		/// <summary>
		/// Calls the named method of a component, private ones included; false when it has none.
		/// </summary>
		internal static bool Send(Component target, string message, params object[] args)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method == null || method.GetParameters().Length != args.Length)
			{
				return false;
			}
			try
			{
				method.Invoke(target, args);
			}
			catch(TargetInvocationException error)
			{
				Debug.LogError(error.InnerException);
			}
			return true;
		}

		/// <summary>
		/// The screen in words: each shown object, and each sound that plays.
		/// </summary>
		public static string Print()
		{
			StringBuilder screen = new StringBuilder();
			foreach(GameObject obj in objects)
			{
				Renderer renderer = obj.renderer;
				if(obj.active && renderer && renderer.enabled)
				{
					TextMesh text = obj.GetComponent<TextMesh>();
					screen.AppendLine(obj.name + " at " + obj.transform.position + " scale " + obj.transform.localScale + " colour " + renderer.sharedMaterial.GetColor("_MainColor") + " mask " + renderer.sharedMaterial.GetTextureOffset("_Mask") + (text ? " text \"" + text.text.Replace("\n", " / ") + "\"" : ""));
				}
				AudioSource source = obj.GetComponent<AudioSource>();
				if(obj.active && source && source.isPlaying)
				{
					screen.AppendLine("sound " + source.clip.name + " from " + obj.name + " at volume " + source.volume.ToString("0.00"));
				}
			}
			return screen.ToString();
		}
	}
}
