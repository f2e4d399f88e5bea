// Stand-in for the Unity engine: the frame loop, time, input, screen and log. Engine is not
// Unity's API: it is what the start and the tests use to play frames and clear the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();

		// each frame: Start before a script's first Update, then Update, coroutines and bodies
		public static void Play(int frames, float frameLength)
		{
			for (int i = 0; i < frames; i++)
			{
				Time.deltaTime = frameLength * Time.timeScale;
				Time.time += Time.deltaTime;
				Input.NextFrame();
				List<MonoBehaviour> scripts = Scripts();
				foreach (MonoBehaviour script in scripts)
				{
					if (!script.started && Running(script))
					{
						script.started = true;
						Call(script, "Start");
					}
				}
				foreach (MonoBehaviour script in scripts)
				{
					if (script.started && Running(script))
					{
						Call(script, "Update");
					}
				}
				foreach (MonoBehaviour script in scripts)
				{
					foreach (IEnumerator routine in script.coroutines.ToArray())
					{
						if (script.coroutines.Contains(routine) && !Step(routine))
						{
							script.coroutines.Remove(routine);
						}
					}
				}
				foreach (GameObject o in objects.ToArray())
				{
					Rigidbody body = o.GetComponent<Rigidbody>();
					if (o.activeSelf && body && !body.isKinematic)
					{
						o.transform.position += body.velocity * Time.deltaTime;
					}
				}
			}
		}

		public static void Clear()
		{
			objects.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear();
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
			{
				foreach (Component component in o.components)
				{
					if (component is MonoBehaviour)
					{
						scripts.Add((MonoBehaviour)component);
					}
				}
			}
			return scripts;
		}

		static bool Running(MonoBehaviour script)
		{
			return script.enabled && script.gameObject.activeSelf;
		}

		// a message is found by name, the most derived declaration, private or not;
		// what a script throws is printed and the frame goes on, as in Unity
		internal static void Call(MonoBehaviour script, string methodName)
		{
			for (Type type = script == null ? null : script.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
				{
					try
					{
						method.Invoke(script, null);
					}
					catch (TargetInvocationException e)
					{
						Console.WriteLine(e.InnerException);
					}
					return;
				}
			}
		}

		static bool Step(IEnumerator routine)
		{
			try
			{
				return routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return false;
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>();
		static HashSet<string> released = new HashSet<string>();
		static HashSet<string> up = new HashSet<string>();

		public static bool GetButton(string buttonName)
		{
			return held.Contains(buttonName);
		}

		// true on the one frame after a release
		public static bool GetButtonUp(string buttonName)
		{
			return up.Contains(buttonName);
		}

		public static float GetAxisRaw(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		// not Unity's API: the start and the tests set the input
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void SetButton(string buttonName, bool down)
		{
			if (down)
			{
				held.Add(buttonName);
			}
			else if (held.Remove(buttonName))
			{
				released.Add(buttonName);
			}
		}

		internal static void NextFrame()
		{
			up = released;
			released = new HashSet<string>();
		}

		internal static void Clear()
		{
			mousePosition = Vector3.zero;
			axes.Clear();
			held.Clear();
			released.Clear();
			up.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// the coroutine goes on next frame
	public class WaitForEndOfFrame
	{
	}
}
