/*
 * Runs a sequence of GameEvent assets and turns player input into a character's spoken responses.
 * It plays the starting event, then the tutorial events in list order, then the main events in
 * random order without repeats, then finalGameEvent, after which the character leaves. Each event
 * passes through Introduction, Active and Return. Fire1, Menu and Fire2 feed static handlers that
 * check the selection against currentEvent and call CorrectChoice or WrongChoice. Nearly all state
 * is static and reached through singleton, which Start sets, so the static methods need Start to
 * have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum EventState { Introduction, Active, Return };

public class GameEventManager : MonoBehaviour
{
	// String of current game event name
	private static string currentEventName;
	// Dictionary of all game events 
	private static Dictionary<string, GameEvent> gameEvents = new Dictionary<string, GameEvent>();
	// Current selected GameObject
	public static string selectedObjectName = string.Empty;
	public static GameObject selectedGameObject;

	public static EventState eventState;
	public static GameEvent currentEvent;
	public static GameObject character;
	public static GameEventManager singleton;
	public GameEvent finalGameEvent;

	private bool tutorialMode = true;
	public string startingEventName = "Start";

	[Tooltip("This is an ordered (0 being the first) list of tutorial game events that will play before any main events")]
	public List<string> tutorialEvents = new List<string>();

	[Tooltip("This is an ordered (0 being the first) list of game events that will play after all of the tutorial game events. If this array is left empty, it will be filled with all of the game events in the Resources/GameEvents folder, otherwise only the game events in the list will be played.")]
	public List<string> mainEvents = new List<string>();
	private static bool finalEvent = false;
	private static int mainEventCount = 0;
	private static int completedEventCount = 0;

	public void Pause()
	{
		// Scaled time stops, but Update still runs, so input handling keeps working while paused.
		Time.timeScale = 0;
	}

	public void Unpause()
	{
		Time.timeScale = 1;
		// GameObject.Find returns only active objects, so this needs the menu to be active when it
		// is called.
		GameObject mainMenu = GameObject.Find("MainMenu");
		mainMenu.SetActive(false);
	}

	public static void StartEvent()
	{
		CharacterInteraction charInteract = character.GetComponent<CharacterInteraction>();
		charInteract.SetContinueNotice(true);
		charInteract.Speak(currentEvent.introduction, -1, true);
	}
	
	public static void CorrectChoice()
	{
		switch (currentEvent.eventType)
		{
			case GameEventType.Touch:
				character.GetComponent<CharacterInteraction>().Speak(currentEvent.right, 5, false, false); // Speak right  
				character.GetComponent<CharacterInteraction>().TouchTarget(selectedGameObject);

				// Freezes the chosen object: kinematic with zero velocity, and its movement
				// scripts are disabled so they stop driving it. This needs a Rigidbody on the
				// selection. GetComponent<BasicMovement> can also return a BurstMovement, since it
				// derives from BasicMovement.
				selectedGameObject.GetComponent<Rigidbody>().isKinematic = true;
				selectedGameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				if (selectedGameObject.GetComponent<BurstMovement>())
				{
					selectedGameObject.GetComponent<BurstMovement>().enabled = false;
				}
				if (selectedGameObject.GetComponent<BasicMovement>())
				{
					selectedGameObject.GetComponent<BasicMovement>().enabled = false;
				}
				break;
			case GameEventType.Companion:
				character.GetComponent<CharacterInteraction>().Speak(currentEvent.right, 5, false, false); // Speak right  
				character.GetComponent<CharacterInteraction>().CollectTarget(selectedGameObject);

				selectedGameObject.GetComponent<Rigidbody>().isKinematic = true;
				selectedGameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
				if (selectedGameObject.GetComponent<BurstMovement>())
				{
					selectedGameObject.GetComponent<BurstMovement>().enabled = false;
				}
				if (selectedGameObject.GetComponent<BasicMovement>())
				{
					selectedGameObject.GetComponent<BasicMovement>().enabled = false;
				}
				break;
			default:
				character.GetComponent<CharacterInteraction>().Speak(currentEvent.right, 5, false, true); // Speak right  
				break;
		}
	}

	/// <summary>
	/// OpenHUD, SelectTarget and ActionButton events say nothing on a wrong choice; the others
	/// speak the event's wrong line.
	/// </summary>
	public static void WrongChoice()
	{
		// What to say when choice is WRONG
		switch (currentEvent.eventType)
		{
			case GameEventType.Touch:
				character.GetComponent<CharacterInteraction>().Speak(currentEvent.wrong, 5, false, false); // Speak wrong  
				break;
			case GameEventType.Companion:
				character.GetComponent<CharacterInteraction>().Speak(currentEvent.wrong, 5, false, false); // Speak wrong  
				break;
			case GameEventType.OpenHUD:
				break;
			case GameEventType.SelectTarget:
				break;
			case GameEventType.ActionButton:
				break;
			default:
				character.GetComponent<CharacterInteraction>().Speak(currentEvent.wrong, 5, false, false); // Speak wrong  
				break;
		}
	}

	public static void NextEvent(bool won)
	{
		singleton.SpeakConclusion(won);
	}

	/// <summary>
	/// The won flag is not used; every conclusion moves straight on.
	/// </summary>
	private void SpeakConclusion(bool won)
	{
		ContinueToNext();
	}

	private void ContinueToNext()
	{
		string nextEvent = null;

		// The tutorial entry is only read here and is removed after StartEvent. Once the list is
		// empty, the next call falls through to a random main event.
		if (tutorialMode)
		{
			if (tutorialEvents.Count > 0)
			{
				nextEvent = tutorialEvents[0];
			}
			else
			{
				tutorialMode = false;
			}
		}

		// GetEvent sets finalEvent when it picks the final event, so that event still plays, and
		// the next call ends with Leave.
		if (finalEvent)
		{
			character.GetComponent<CharacterInteraction>().Leave();
			return;
		}

		currentEventName = GetEvent(nextEvent);

		currentEvent = GetCurrentEvent();
		InitializeEvent();
		StartEvent();

		// When tutorialMode is off this list is already empty, so this only removes the tutorial
		// event that just started.
		if (tutorialEvents.Count > 0)
		{
			tutorialEvents.RemoveAt(0);
		}
	}

	public static void OnReachedDestination(CharacterInteraction charInteraction)
	{
		switch (GameEventManager.eventState)
		{
			case EventState.Introduction:
				StartEvent();
				break;
			case EventState.Active:
				GameObject target = charInteraction.GetEventTarget();
				if (target && charInteraction.IsTouching())
				{
					charInteraction.OnTouchingTarget(target);
				}
				else if (target && charInteraction.IsCollecting())
				{
					Debug.Log("Collecting");
					charInteraction.OnCollectingCompanion(target);
				}
				break;
			// Getting back to the character's destination after an event completes moves on to the
			// next event.
			case EventState.Return:
				GameEventManager.NextEvent(true);
				break;
		}
	}

	// Update is called once per frame
	void Update()
	{
		// GetButtonUp is true only on the frame the button is released, so each press acts once.
		if (Input.GetButtonUp("Fire1"))
		{
			TargetSelection();
		}
		if (Input.GetButtonUp("Menu"))
		{
			OpenMenuHUD();
		}
		// Action button (easy way out)
		if (Input.GetButtonUp("Fire2"))
		{
			ActionButtonPressed();
		}
	}

	public static void TargetSelection(Transform hitObj = null)
	{
		CharacterInteraction charInteract = character.GetComponent<CharacterInteraction>();
		// A caller can pass the hit directly and skip the raycast. A raycast that hits nothing
		// within 256 units keeps the previous selection.
		if (hitObj == null)
		{
			Vector3 mousePos = Input.mousePosition;

			Ray ray = Camera.main.ScreenPointToRay(mousePos);

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 256))
			{
				SetCurrentSelectedObject(hit.transform.name, hit.transform.gameObject);
			}
		}
		else
		{
			SetCurrentSelectedObject(hitObj.name, hitObj.gameObject);
		}

		switch (GameEventManager.eventState)
		{
			case EventState.Introduction:
				break;
			case EventState.Active:
				switch (currentEvent.eventType)
				{
					// Wait for mouse to press or button press on select target
					case GameEventType.Touch:
						break;
					case GameEventType.Companion:
						break;
					case GameEventType.OpenHUD:
						break;
					// Only SelectTarget events accept the click at once; the others wait for the
					// action button. CorrectChoice is held off while the character is speaking.
					case GameEventType.SelectTarget:
						if (!charInteract.speaking)
						{
							CorrectChoice();
						}
						break;
					default:
						break;
				}
				break;
		}
	}

	public static void SetCurrentSelectedObject(string objectName, GameObject gObj)
	{
		selectedObjectName = objectName;
		selectedGameObject = gObj;
	}

	public static void OpenMenuHUD(bool open = true)
	{
		CharacterInteraction charInteract = character.GetComponent<CharacterInteraction>();

		// Passing false has no effect.
		if (open)
		{
			// Wait for mouse to press or button press on select target
			switch (eventState)
			{
				case EventState.Active:
					if (currentEvent.eventType == GameEventType.OpenHUD && !charInteract.speaking)
					{
						CorrectChoice();
					}
					break;
				default:
					break;
			}
		}
	}

	public static void ActionButtonPressed()
	{
		CharacterInteraction charInteract = character.GetComponent<CharacterInteraction>();
		switch (GameEventManager.eventState)
		{
			// The first action press in an introduction clears any wait, hides the continue notice
			// and speaks the instructions.
			case EventState.Introduction:
				if (charInteract.waiting)
				{
					charInteract.waiting = false;
				}
				charInteract.SetContinueNotice(false);
				charInteract.Speak(currentEvent.instructions, -2);
				break;
			case EventState.Active:
				switch (currentEvent.eventType)
				{
					//If Choice Is Correct - say last response and reset things && If Choice Is Wrong - say correct response and reset things
					// Wait for mouse to press or button press on select target
					case GameEventType.Touch:
						// If the character is waiting or already touching, the press only clears
						// waiting. Otherwise "None" or an empty name counts as no selection, and a
						// selection is judged against acceptableInput.
						if (!charInteract.waiting && !charInteract.IsTouching())
						{
							if (selectedObjectName != "None" && selectedObjectName != string.Empty)
							{
								if (currentEvent.acceptableInput.Contains(selectedObjectName))
								{
									CorrectChoice();
								}
								else
								{
									WrongChoice();
								}
							}
						}
						else
						{
							charInteract.waiting = false;
						}
						break;
					case GameEventType.Companion:
						if (!charInteract.waiting && !charInteract.IsCollecting())
						{
							if (selectedObjectName != "None" && selectedObjectName != string.Empty)
							{
								if (currentEvent.acceptableInput.Contains(selectedObjectName))
								{
									CorrectChoice();
								}
								else
								{
									WrongChoice();
								}
							}
						}
						else
						{
							charInteract.waiting = false;
						}
						break;
					case GameEventType.ActionButton:
						if (!charInteract.speaking)
						{
							CorrectChoice();
						}
						break;
				}
				break;
		}
	}

	/// <summary>
	/// Only loads the events and puts the starting one into Introduction. The introduction is
	/// spoken later through StartEvent.
	/// </summary>
	void Start()
	{
		singleton = this;
		currentEventName = startingEventName;
		Initialize();
		currentEvent = GetCurrentEvent();
		InitializeEvent();
	}

	public void Initialize()
	{
		// Loads all GameEvent assets inside of Resources/GameEvents folder
		UnityEngine.Object[] loadedEvents = Resources.LoadAll("GameEvents", typeof(GameEvent));

		// Main events are filled automatically only when the inspector list starts empty. The
		// starting event, finalGameEvent and tutorial events are kept out of the pool.
		bool setMainEvents = mainEvents.Count <= 0;

		foreach (UnityEngine.Object gameEvent in loadedEvents)
		{
			GameEvent eventScript = (GameEvent)gameEvent;

			// Dictionary.Add throws on a duplicate key, so asset names must be unique and the
			// static dictionary must be empty before this runs.
			gameEvents.Add(eventScript.name, eventScript);

			if (eventScript.name != startingEventName
					&& eventScript != finalGameEvent
					&& setMainEvents
					&& !tutorialEvents.Contains(eventScript.name))
			{
				mainEvents.Add(eventScript.name);
				mainEventCount++;
			}
		}

		if (!setMainEvents)
		{
			// With a hand-made list, the count is the list length.
			mainEventCount = mainEvents.Count;
		}
	}

	public static GameEvent GetCurrentEvent()
	{
		GameEvent ge;
		// On a missing name ge stays null. The final event is returned directly even when it is
		// not in the dictionary, which needs finalGameEvent to be assigned.
		gameEvents.TryGetValue(currentEventName, out ge);

		if (currentEventName == singleton.finalGameEvent.name)
		{
			// Conclusion game event
			return singleton.finalGameEvent;
		}

		return ge;
	}

	private static string GetEvent(string eventName = null)
	{
		if (eventName == null)
		{
			string[] events = singleton.mainEvents.ToArray();

			// We've picked out a random game event if the number of completed
			// game events is less than the number of main events
			if (events.Length > 0 &&
					completedEventCount < mainEventCount)
			{
				// The int Range excludes its max, so the index is always valid. Removing the pick
				// prevents repeats: with three main events the pool shrinks 3, 2, 1, 0, and the
				// next call picks the final event.
				eventName = events[UnityEngine.Random.Range(0, events.Length)];

				// Remove it from selection pool
				singleton.mainEvents.Remove(eventName);
			}
			else
			{
				// We're ready to go to the final game event
				finalEvent = true;
				eventName = singleton.finalGameEvent.name;
			}
		}

		// Return the name of the chosen game event
		return eventName;
	}

	protected static void SetState(EventState state)
	{
		eventState = state;
	}

	public static void InitializeEvent()
	{
		SetState(EventState.Introduction);
	}

	public static void ActivateEvent()
	{
		SetState(EventState.Active);
	}

	public static void CompleteEvent()
	{
		// Counts only events whose name is still in mainEvents.
		if (singleton.mainEvents.Contains(currentEventName))
		{
			completedEventCount++;
		}
		SetState(EventState.Return);
	}

}
