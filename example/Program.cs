// The start: does Unity's part for the game's scripts. It builds the scene in code, reads
// commands from standard input, plays frames of 1/30 s and prints what the scene shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The length of one played frame; each frame moves Time.time on by this times Time.timeScale,
	/// so a time scale of 0 freezes Time.time.
	/// </summary>
	const float frameLength = 1 / 30f;
	/// <summary>
	/// Objects made through Make, in the order they were made; Play and Print go through this list
	/// only, so objects made with new GameObject directly (MainMenu, Speech, ContinueNotice) are
	/// never printed, though GameObject.Find still finds them.
	/// </summary>
	static List<GameObject> scene = new List<GameObject>();
	static GameEventManager manager;

	public static void Main()
	{
		// The invariant culture makes float.Parse read "0.5" and the printed numbers use a point,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		BuildScene();
		// This first print comes before any frame is played, so no Start method has run yet.
		Print();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces give no empty words, and a blank line gives no words at all.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				// A missing argument or an unparsable number throws; only its message is printed
				// and the next line is read.
				Console.WriteLine(e.Message);
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words.Length > 0 ? words[0] : "")
		{
			case "axis":
				Input.SetAxis(words[1], float.Parse(words[2]));
				break;
			case "hold":
				Input.SetButton(words[1], true);
				break;
			case "release":
				Input.SetButton(words[1], false);
				break;
			case "press":
				// down now, seen released on the next frame
				Input.SetButton(words[1], true);
				Input.SetButton(words[1], false);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "pause":
				manager.Pause();
				break;
			case "unpause":
				manager.Unpause();
				break;
			case "frames":
				Play(int.Parse(words[1]));
				Print();
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: axis NAME VALUE, hold NAME, release NAME, press NAME, mouse X Y, frames N, pause, unpause");
				break;
		}
	}

	// A BurstMovement's "Move" clip calls Jet() as an animation event; clips are not played, so this does
	public static void Play(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			// Frames are played one at a time so that the Move trigger check below runs after
			// every frame, not once at the end.
			Engine.Play(1, frameLength);
			foreach (GameObject o in scene)
			{
				Animator animator = o.GetComponent<Animator>();
				if (o.GetComponent<BurstMovement>() && animator.GetBool("Move"))
				{
					// The trigger is reset before Jet is called, so each SetTrigger("Move") gives
					// exactly one Jet.
					animator.ResetTrigger("Move");
					o.GetComponent<BurstMovement>().Jet();
				}
			}
		}
	}

	public static GameObject Make(string name, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		// The GameObject constructor registers the object with the engine too; adding it here also
		// makes it printed and checked each frame.
		scene.Add(o);
		return o;
	}

	// A creature as the game's spawner makes one
	public static T Creature<T>(string name, float x, float y, float z) where T : BasicMovement, new()
	{
		GameObject o = Make(name, x, y, z);
		o.AddComponent<Rigidbody>();
		o.AddComponent<Animator>();
		o.AddComponent<BoxCollider>();
		return o.AddComponent<T>();
	}

	public static void BuildScene()
	{
		Engine.Clear();
		scene.Clear();
		// With the 1280 x 720 screen the mouse starts at the centre, (640, 360).
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		GameObject player = Make("Player", 0, 5, 0);
		player.tag = "Player";
		player.AddComponent<PlayerMovement>();
		GameObject mainCamera = Make("Main Camera", 0, 5, 0);
		mainCamera.tag = "MainCamera";
		mainCamera.transform.parent = player.transform;
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<LightLevel>();
		Make("Sunlight", 0, 20, 0).AddComponent<Light>();
		GameObject water = Make("Water", 0, 12, 0);
		water.AddComponent<MeshRenderer>();
		water.AddComponent<WaterScroll>();
		Make("Kelp", 4, 2, 14).AddComponent<Billboarding>().rotationVector = new Vector3(0, 180, 0);
		GameObject rock = Make("Rock", -4, 1, 16);
		Make("Crab", -3, 1, 16).AddComponent<RandomMovement>().center = rock.transform;

		GameObject eventManager = Make("EventManager", 0, 0, 0);
		eventManager.tag = "EventManager";
		manager = eventManager.AddComponent<GameEventManager>();
		// Only the asset named "End" becomes the final event; if none has that name,
		// finalGameEvent keeps its value.
		foreach (UnityEngine.Object gameEvent in Resources.LoadAll("GameEvents", typeof(GameEvent)))
		{
			if (gameEvent.name == "End")
			{
				manager.finalGameEvent = (GameEvent)gameEvent;
			}
		}
		manager.tutorialEvents.Add("Select");
		// Not added to the scene list; Print notes the menu while GameObject.Find can find this
		// object.
		new GameObject("MainMenu");

		// One empty list is shared by every Initialize call below.
		List<Vector3> noPath = new List<Vector3>();
		Vector3 reef = new Vector3(0, 0, 20);
		for (int i = 0; i < 3; i++)
		{
			Creature<BasicMovement>("Fish", 0, 0, 0).Initialize(reef, ProceduralPathType.Circle, 4, 6, 6, 30, true, noPath);
		}
		Creature<BasicMovement>("Clownfish", 0, 0, 0).Initialize(reef, ProceduralPathType.Random, 6, 7, 3, 360, true, noPath);
		BurstMovement squid = Creature<BurstMovement>("Squid", 0, 0, 0);
		squid.burstDuration = 2;
		squid.Initialize(reef, ProceduralPathType.Circle, 7, 5, 5, 360, true, noPath);
		BasicMovement seahorse = Creature<BasicMovement>("Seahorse", 3, 3, 8);
		seahorse.Initialize(seahorse.transform.position, ProceduralPathType.Follow, 3, 3, 3, 360, true, noPath);
		seahorse.SetFollowTarget(player);

		BasicMovement guide = Creature<BasicMovement>("Guide", 6, 5, 25);
		guide.speed = 3;
		guide.rotationSpeed = 2;
		CharacterInteraction interaction = guide.gameObject.AddComponent<CharacterInteraction>();
		interaction.speechText = new GameObject("Speech").AddComponent<Text>();
		interaction.continueNotice = new GameObject("ContinueNotice");
		// The notice starts hidden; Print reports it only while it is active.
		interaction.continueNotice.SetActive(false);
		guide.Initialize(guide.transform.position, ProceduralPathType.Approach, 5, 0, 0, 0, false, noPath);
	}

	static void Print()
	{
		// Camera.main gives the first enabled, active camera tagged MainCamera; if there is none,
		// WorldToScreenPoint below throws.
		Camera view = Camera.main;
		foreach (GameObject o in scene)
		{
			if (!o.activeSelf)
			{
				continue;
			}
			string line = string.Format("{0}: position {1} rotation {2}", o.name, o.transform.position, o.transform.rotation.eulerAngles);
			Animator animator = o.GetComponent<Animator>();
			if (animator)
			{
				line += string.Format(" speed {0:F2}", animator.GetFloat("Speed"));
			}
			Vector3 pixel = view.WorldToScreenPoint(o.transform.position);
			// A positive z puts the object in front of the camera; an object straight ahead lands
			// at (640, 360), and one behind it is left out even if x and y fall inside the screen.
			if (o.GetComponent<Collider>() && pixel.z > 0 && pixel.x >= 0 && pixel.x <= Screen.width && pixel.y >= 0 && pixel.y <= Screen.height)
			{
				line += string.Format(" on screen at {0:F0} {1:F0}", pixel.x, pixel.y);
			}
			Console.WriteLine(line);
		}
		Console.WriteLine("Sunlight intensity {0:F2}, water offset {1}, time scale {2}{3}",
			GameObject.Find("Sunlight").GetComponent<Light>().intensity,
			GameObject.Find("Water").GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex"), Time.timeScale,
			GameObject.Find("MainMenu") ? ", main menu shown" : "");
		if (GameEventManager.currentEvent)
		{
			Console.WriteLine("Event {0} ({1}, {2})", GameEventManager.currentEvent.name, GameEventManager.currentEvent.eventType, GameEventManager.eventState);
		}
		// CharacterInteraction.Start sets this on the guide's first frame, so neither guide line
		// is printed before a frame has been played.
		GameObject guide = GameEventManager.character;
		if (guide && guide.activeSelf)
		{
			CharacterInteraction interaction = guide.GetComponent<CharacterInteraction>();
			Console.WriteLine("Guide says \"{0}\"{1}", interaction.speechText.text, interaction.continueNotice.activeSelf ? " (press Fire2 to continue)" : "");
		}
		else if (guide)
		{
			Console.WriteLine("The guide has left");
		}
		// Unity's editor draws the gizmos of the selected object
		GameObject selected = GameEventManager.selectedGameObject;
		if (selected)
		{
			// Gizmo lines are cleared first so the count holds only the selected object's lines;
			// SendMessage calls OnDrawGizmosSelected on each of its scripts.
			Gizmos.lines.Clear();
			selected.SendMessage("OnDrawGizmosSelected");
			Console.WriteLine("Selected {0}: {1} gizmo lines", selected.name, Gizmos.lines.Count);
		}
	}
}
