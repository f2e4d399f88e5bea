/*
 * Drives single engine objects directly with Engine.Play at chosen frame lengths: the player's
 * climbing, sprinting and turning toward the mouse, the sunlight's intensity against depth, the
 * water texture's scroll, a sprite's facing and the crab's wandering. Player builds the shared
 * starting scene, a tagged player at a height of 5 with the main camera on it and the mouse
 * centred, so the player starts with no turn.
 */
using UnityEngine;
using Xunit;

// The scene shares the engine's statics, so tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The player, the light, the water, the sprites and the crab
public class SceneTests
{
	// The player at a height of 5 with the main camera, as the start makes them
	static PlayerMovement Player()
	{
		Engine.Clear();
		GameObject player = Program.Make("Player", 0, 5, 0);
		player.tag = "Player";
		GameObject mainCamera = Program.Make("Main Camera", 0, 5, 0);
		mainCamera.tag = "MainCamera";
		mainCamera.transform.parent = player.transform;
		mainCamera.AddComponent<Camera>();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		return player.AddComponent<PlayerMovement>();
	}

	[Fact]
	public void VerticalAxisMovesThePlayerFasterWhenSprintingWithinItsDepths()
	{
		PlayerMovement player = Player();
		Input.SetAxis("Vertical", 1);
		// Ten frames of 0.01 seconds raise the player 0.4, a climb of 4 per second.
		Engine.Play(10, 0.01f);
		Assert.Equal(5.4f, player.transform.position.y, 3);
		Input.SetButton("Sprint", true);
		Engine.Play(1, 0.01f);
		// One sprinting frame of 0.01 seconds adds another 0.4, ten times the normal rate.
		Assert.Equal(5.8f, player.transform.position.y, 3);
		// Frames of 0.1 seconds push past the limit, so the height must end exactly on maxDepth,
		// and then on minDepth going down.
		Engine.Play(10, 0.1f);
		Assert.Equal(player.maxDepth, player.transform.position.y);
		Input.SetAxis("Vertical", -1);
		Engine.Play(10, 0.1f);
		Assert.Equal(player.minDepth, player.transform.position.y);
	}

	[Fact]
	public void PlayerTurnsTowardTheMouseNearTheScreenEdge()
	{
		PlayerMovement player = Player();
		Input.mousePosition = new Vector3(Screen.width, Screen.height / 2, 0);
		// 300 frames of 0.1 seconds give the turn 30 seconds to settle.
		Engine.Play(300, 0.1f);
		// the right edge lies atan(tan 30 x 16 / 9) to the right
		Assert.Equal(45.7f, player.transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void TurningHoldsThePitchAndStopsInTheMiddle()
	{
		PlayerMovement player = Player();
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height * 10, 0);
		Engine.Play(300, 0.1f);
		// A mouse far above the screen pitches up 45 degrees, which Euler angles read as 315; far
		// below, it pitches down 30.
		Assert.Equal(360 - 45, player.transform.rotation.eulerAngles.x, 1);
		Input.mousePosition = new Vector3(Screen.width / 2, -Screen.height * 10, 0);
		Engine.Play(300, 0.1f);
		Assert.Equal(30, player.transform.rotation.eulerAngles.x, 1);
		Quaternion held = player.transform.rotation;
		// The mouse point (0.8, 0.2) of the screen is expected to leave the rotation exactly as it
		// was.
		Input.mousePosition = new Vector3(Screen.width * 0.8f, Screen.height * 0.2f, 0);
		Engine.Play(10, 0.1f);
		Assert.Equal(held, player.transform.rotation);
	}

	[Fact]
	public void SunlightDimsWithDepthWithinItsClamp()
	{
		PlayerMovement player = Player();
		Program.Make("Sunlight", 0, 20, 0).AddComponent<Light>();
		LightLevel level = GameObject.Find("Main Camera").AddComponent<LightLevel>();
		Engine.Play(1, 0.1f);
		Light sunlight = GameObject.Find("Sunlight").GetComponent<Light>();
		// With the light at a height of 20 and the player at 5 the intensity is 1.2; at a height
		// of 10 it reaches 2, and a default level of -2 brings it to 0.
		Assert.Equal(1.2f, sunlight.intensity, 3);
		player.transform.position = new Vector3(0, 10, 0);
		Engine.Play(1, 0.1f);
		Assert.Equal(2, sunlight.intensity);
		level.defaultLightLevel = -2;
		Engine.Play(1, 0.1f);
		Assert.Equal(0, sunlight.intensity);
	}

	[Fact]
	public void WaterTextureScrolls()
	{
		Engine.Clear();
		GameObject water = Program.Make("Water", 0, 12, 0);
		water.AddComponent<MeshRenderer>();
		water.AddComponent<WaterScroll>().scrollSpeed = 2;
		Engine.Play(10, 0.1f);
		// One second of play at a scrollSpeed of 2 is expected to move the x offset of _MainTex by
		// 0.2.
		Assert.Equal(0.2f, water.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").x, 4);
	}

	[Fact]
	public void SpriteFacesTheCameraUprightThenTurns()
	{
		Player();
		Billboarding kelp = Program.Make("Kelp", 0, 2, 10).AddComponent<Billboarding>();
		kelp.rotationVector = new Vector3(0, 90, 0);
		Engine.Play(1, 0.1f);
		// The kelp stands in front of the camera, so facing it upright is a yaw of 180, and the
		// rotationVector adds 90; the vectors are compared as strings, which round away float
		// noise.
		Assert.Equal(new Vector3(0, 180 + 90, 0).ToString(), kelp.transform.rotation.eulerAngles.ToString());
	}

	[Fact]
	public void CrabSwimsForwardNearItsCenterAndIsDrawnBackBeyond()
	{
		Engine.Clear();
		RandomMovement crab = Program.Make("Crab", 0, 1, 1).AddComponent<RandomMovement>();
		crab.center = Program.Make("Rock", 0, 1, 0).transform;
		Engine.Play(1, 0.5f);
		// One frame of half a second moves the crab 0.5 along its forward axis, z.
		Assert.Equal(new Vector3(0, 1, 1.5f), crab.transform.position);
		crab.transform.position = new Vector3(10, 1, 0);
		Engine.Play(1, 0.5f);
		// Placed 10 from its centre, the crab is expected to be drawn halfway back in one frame.
		Assert.Equal(new Vector3(5, 1, 0), crab.transform.position);
	}
}
