// Stand-in for the Unity engine (not the engine): objects and components, the calls the scripts make
// to the player, and the player loop that the host drives one frame at a time. It draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
	}

	public class Component : Object
	{
		internal GameObject gameObject;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		// The object joins the scene that the player runs.
		public GameObject(string name)
		{
			Player.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// The legacy shortcut to the Camera on the same object.
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Camera : Component
	{
		public Color backgroundColor;
	}

	public class GUIText : Component
	{
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}

	// Set by the host.
	public static class Screen
	{
		public static int width, height;
	}

	public static class Input
	{
		// The pointer with y from the bottom of the screen.
		public static Vector3 mousePosition { get { return new Vector3(Player.pointer.x, Screen.height - Player.pointer.y, 0); } }

		// True only in the frame of the release.
		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && Player.released;
		}
	}

	public static class Application
	{
		public static void ExternalCall(string functionName, params object[] args)
		{
			if (Player.page != null)
			{
				Player.page(functionName, args);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: page takes Application.ExternalCall, Frame runs one frame with
	/// the pointer (GUI coordinates, top-left origin), the left button, the wheel and a typed key
	/// ('\b' is Backspace), and Quit ends the program.
	/// </summary>
	public static class Player
	{
		public static Action<string, object[]> page;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static Vector2 pointer;
		internal static bool down, released;
		internal static float wheel;
		internal static char key;

		public static void Frame(Vector2 pointer, bool left, float wheel = 0, char key = '\0')
		{
			EventType type = key != '\0' ? EventType.KeyDown
				: wheel != 0 ? EventType.ScrollWheel
				: left && !down ? EventType.MouseDown
				: !left && down ? EventType.MouseUp
				: left ? EventType.MouseDrag : EventType.MouseMove;
			released = down && !left;
			down = left;
			Player.pointer = pointer;
			Player.wheel = wheel;
			Player.key = key;

			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				Send(behaviour, "Update");
			}
			GUI.BeginFrame(type);
			foreach (MonoBehaviour behaviour in behaviours)
			{
				Send(behaviour, "OnGUI");
			}
		}

		// OnApplicationQuit on every component, then the scene is unloaded.
		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				Send(behaviour, "OnApplicationQuit");
			}
			scene.Clear();
			down = false;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in scene)
			{
				foreach (Component component in gameObject.components)
				{
					if (component is MonoBehaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		// Messages are private methods called by name; a component without one is passed over.
		static void Send(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
			{
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}
