/*
 * Plays the full game scene that Program.BuildScene makes, answering each event the guide
 * introduces with the button presses or target selections it asks for, and checks the guide's
 * speech, the event state and the order of events until the guide goes inactive. A second test
 * builds a small scene by hand to check which creature a mouse click picks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The guide's game events, in the start's scene. GameEventManager keeps its state in statics,
// as Unity does for one play, so one test plays the game through.
public class GameTests
{
	/// <summary>
	/// Down then up in the same frame leaves the button in the engine's released set; the next
	/// frame's Input.NextFrame turns that into GetButtonUp being true for exactly the one frame
	/// played here.
	/// </summary>
	static void Press(string buttonName)
	{
		Input.SetButton(buttonName, true);
		Input.SetButton(buttonName, false);
		Program.Play(1);
	}

	[Fact]
	public void GuidePlaysEveryEventThenLeaves()
	{
		Program.BuildScene();
		CharacterInteraction guide = GameObject.Find("Guide").GetComponent<CharacterInteraction>();
		Transform fish = GameObject.Find("Fish").transform;
		List<string> played = new List<string>();
		// Plays in steps of 30 frames, at most 100 steps, until the guide leaves.
		for (int i = 0; i < 100 && guide.gameObject.activeSelf; i++)
		{
			Program.Play(30);
			GameEvent current = GameEventManager.currentEvent;
			// Only an introduction whose continue notice is showing is answered; any other state
			// just plays on.
			if (GameEventManager.eventState != EventState.Introduction || !guide.continueNotice.activeSelf)
			{
				continue;
			}
			Assert.Equal(current.introduction, guide.speechText.text);
			// The pause check runs only during the first event.
			if (played.Count == 0)
			{
				// Pause stops time; Unpause starts it again and hides the menu
				GameEventManager.singleton.Pause();
				Vector3 paused = fish.position;
				Program.Play(30);
				Assert.Equal(paused, fish.position);
				GameEventManager.singleton.Unpause();
				Program.Play(1);
				Assert.NotEqual(paused, fish.position);
				Assert.Null(GameObject.Find("MainMenu"));
			}
			played.Add(current.name);
			Press("Fire2");
			Assert.Equal(EventState.Active, GameEventManager.eventState);
			Assert.Equal(current.instructions, guide.speechText.text);
			switch (current.eventType)
			{
				case GameEventType.ActionButton:
					Press("Fire2");
					break;
				case GameEventType.OpenHUD:
					Press("Menu");
					break;
				case GameEventType.SelectTarget:
					Press("Fire1");
					break;
				default:
					// the menu, nothing selected, then a wrong creature, then the right one
					GameEventManager.SetCurrentSelectedObject(string.Empty, null);
					Press("Menu");
					Press("Fire2");
					Assert.Equal(current.instructions, guide.speechText.text);
					GameEventManager.TargetSelection(GameObject.Find("Squid").transform);
					Press("Fire2");
					Assert.Equal(current.wrong, guide.speechText.text);
					Assert.Equal(EventState.Active, GameEventManager.eventState);
					// The first entry of acceptableInput names the creature the event accepts.
					GameEventManager.TargetSelection(GameObject.Find(current.acceptableInput[0]).transform);
					Press("Fire2");
					// An accepted creature is held with a kinematic body.
					Assert.True(GameEventManager.selectedGameObject.GetComponent<Rigidbody>().isKinematic);
					break;
			}
			Assert.Equal(current.right, guide.speechText.text);
		}
		Assert.False(guide.gameObject.activeSelf);
		// Start and Select come first and End last; the three middle events may come in any order,
		// so they are sorted before comparing.
		Assert.Equal(new[] { "Start", "Select" }, played.GetRange(0, 2));
		List<string> main = played.GetRange(2, 3);
		main.Sort();
		Assert.Equal(new[] { "Companion", "OpenHUD", "Touch" }, main);
		Assert.Equal("End", played[5]);
		// the touched fish swims on; the collected clownfish follows the player
		Assert.False(GameObject.Find("Fish").GetComponent<Rigidbody>().isKinematic);
		Assert.InRange(Vector3.Distance(GameObject.Find("Clownfish").transform.position, GameObject.Find("Player").transform.position), 0, 10);
	}

	[Fact]
	public void ClickSelectsTheNearestCreatureUnderTheMouse()
	{
		Engine.Clear();
		Program.Make("Main Camera", 0, 0, 0).AddComponent<Camera>().gameObject.tag = "MainCamera";
		// The squid's box is centred on the point the mouse is put over.
		Program.Make("Squid", 1, 1, 20).AddComponent<BoxCollider>();
		Program.Make("Fish", 0.5f, 0.5f, 10).AddComponent<BoxCollider>();
		GameEventManager.character = Program.Make("Guide", 0, 0, 0);
		GameEventManager.character.AddComponent<CharacterInteraction>();
		GameEventManager.eventState = EventState.Introduction;
		// The camera sits at the origin with no rotation, so the ray toward (1,1,20) passes
		// (0.5,0.5,10), the fish's centre, and meets the fish's box at about 9.5 along the ray,
		// before the squid's at about 19.5; Raycast keeps the nearer one.
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(1, 1, 20));
		GameEventManager.TargetSelection();
		Assert.Equal("Fish", GameEventManager.selectedObjectName);
	}
}
