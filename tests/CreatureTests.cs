/*
 * Builds a creature with a fixed set of path arguments, plays frames through the program's loop
 * and checks the path points, speed and position of each path type, the squid's bursts and the
 * path gizmo. Each test starts from Engine.Clear, so no scene state carries over from one test to
 * the next. PlayUntilPathEnds caps a run at 1800 frames, which its comment puts at a minute, so
 * one frame of Program.Play is a thirtieth of a second in the numbers below.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Creatures on their generated paths
public class CreatureTests
{
	/// <summary>
	/// Clears the engine, puts a Player-tagged object at (0,5,0) and a creature at (20,5,0), then
	/// calls Initialize about the origin (1,0,2), so the asserts below measure ring points against
	/// (1,3,2).
	/// </summary>
	static T Creature<T>(ProceduralPathType type, bool loop, float minRadius = 6) where T : BasicMovement, new()
	{
		Engine.Clear();
		Program.Make("Player", 0, 5, 0).tag = "Player";
		T creature = Program.Creature<T>("Fish", 20, 5, 0);
		creature.speed = 4;
		creature.rotationSpeed = 4;
		creature.acceleration = 0.1f;
		creature.Initialize(new Vector3(1, 0, 2), type, 3, 6, minRadius, 360, loop, new List<Vector3>());
		return creature;
	}

	// Plays until the path ends, at most a minute
	static void PlayUntilPathEnds(BasicMovement creature)
	{
		// Stops early once the path list is empty.
		for (int i = 0; i < 1800 && creature.path.Count > 0; i++)
		{
			Program.Play(1);
		}
	}

	[Fact]
	public void CirclePathIsARingThatTheCreatureSwimsRoundAgainAndAgain()
	{
		BasicMovement fish = Creature<BasicMovement>(ProceduralPathType.Circle, true);
		// 25 points: the creature's own start, then 24 ring points 15 degrees apart.
		Assert.Equal(25, fish.path.Count);
		Assert.Equal(fish.path[0], fish.transform.position);
		for (int i = 1; i < fish.path.Count; i++)
		{
			Assert.Equal(3, fish.path[i].y);
			// Each ring point sits 6 from the centre, checked to three decimals.
			Assert.Equal(6, Vector3.Distance(fish.path[i], new Vector3(1, 3, 2)), 3);
			// Neighbours on a ring of radius 6 spaced 15 degrees apart are 2 x 6 x sin 7.5° ≈
			// 1.566 apart.
			Assert.Equal(2 * 6 * Mathf.Sin(7.5f * Mathf.Deg2Rad), Vector3.Distance(fish.path[i - 1], fish.path[i]), 3);
		}
		Program.Play(1800);
		// After 1800 frames (a minute) the fish swims at the speed of 4 it was given and stays
		// between 2 and 10 from the ring's centre.
		Assert.Equal(4, fish.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Assert.InRange(Vector3.Distance(fish.transform.position, new Vector3(1, 3, 2)), 2, 10);
	}

	[Fact]
	public void RandomPathTakesRadiiWithinBoundsAndANewPathAroundItsOriginAtEachLoop()
	{
		// The minimum radius here is 3, so every point must fall between 3 and 6 from the centre.
		BasicMovement fish = Creature<BasicMovement>(ProceduralPathType.Random, true, 3);
		foreach (Vector3 point in fish.path)
		{
			Assert.InRange(Vector3.Distance(point, new Vector3(1, 3, 2)), 3, 6);
		}
		// The new origin is only seen once the loop builds a fresh path, which the loop below
		// waits for by watching path[0] change.
		fish.SetPathOrigin(new Vector3(50, 0, 0));
		Vector3 first = fish.path[0];
		for (int i = 0; i < 1800 && fish.path[0].Equals(first); i++)
		{
			Program.Play(1);
		}
		Assert.InRange(Vector3.Distance(fish.path[0], new Vector3(50, 3, 0)), 3, 6);
	}

	[Fact]
	public void ApproachStopsShortOfThePlayer()
	{
		BasicMovement fish = Creature<BasicMovement>(ProceduralPathType.Approach, false);
		Assert.Equal(new Vector3(1, 0, 2), fish.transform.position);
		PlayUntilPathEnds(fish);
		// A finished approach leaves the fish with zero velocity, between one and two approach
		// distances from the player at (0,5,0).
		Assert.Equal(Vector3.zero, fish.GetComponent<Rigidbody>().velocity);
		Assert.InRange(Vector3.Distance(fish.transform.position, new Vector3(0, 5, 0)), fish.approachDistance, 2 * fish.approachDistance);
	}

	[Fact]
	public void FollowTakesTheCircleUntilGivenATargetThenKeepsFollowingIt()
	{
		BasicMovement seahorse = Creature<BasicMovement>(ProceduralPathType.Follow, true);
		Assert.Equal(25, seahorse.path.Count);
		// The target is named Player too, but it carries no tag, so FindGameObjectWithTag still
		// finds the original player first.
		GameObject target = Program.Make("Player", 30, 3, 0);
		seahorse.SetFollowTarget(target);
		Program.Play(600);
		// The target jumps 60 units; the 900 frames after the jump (30 seconds) must be enough for
		// the seahorse to close back within two approach distances.
		target.transform.position = new Vector3(-30, 3, 0);
		Program.Play(900);
		Assert.InRange(Vector3.Distance(seahorse.transform.position, target.transform.position), 0, 2 * seahorse.approachDistance);
	}

	[Fact]
	public void StopsAndLoopsOnlyWhenAllowed()
	{
		// Without looping, the circle is swum once and the path empties.
		BasicMovement fish = Creature<BasicMovement>(ProceduralPathType.Circle, false);
		PlayUntilPathEnds(fish);
		Assert.Empty(fish.path);

		fish = Creature<BasicMovement>(ProceduralPathType.Circle, true);
		Program.Play(30);
		fish.StopMovement();
		Vector3 stopped = fish.transform.position;
		// While stopped, 30 frames must leave the position unchanged to the last bit.
		Program.Play(30);
		Assert.Equal(stopped, fish.transform.position);
		fish.ResumeMovement();
		fish.StopLoop();
		fish.ResumeLoop();
		Program.Play(1800);
		// After StopLoop then ResumeLoop the path is still a full 25-point ring after a minute of
		// play.
		Assert.Equal(25, fish.path.Count);
		fish.StopLoop();
		PlayUntilPathEnds(fish);
		Assert.Empty(fish.path);
	}

	[Fact]
	public void SquidJetsAfterItsCooldownAndSlowsToAStop()
	{
		BurstMovement squid = Creature<BurstMovement>(ProceduralPathType.Circle, true);
		squid.burstDuration = 1;
		squid.burstCooldown = 2;
		Animator animator = squid.GetComponent<Animator>();
		// Speed is set to 1 first so the later assert shows that the squid itself writes 0 once it
		// stops.
		animator.SetFloat("Speed", 1);
		Rigidbody body = squid.GetComponent<Rigidbody>();
		int frames = PlayUntilJet(body);
		float jet = body.velocity.magnitude;
		Assert.InRange(jet, 3.8f, 5.2f);
		Program.Play(15);
		// 15 frames are half a second, and the speed is expected to drop by 2 in that time, a
		// slowing of 4 per second.
		Assert.Equal(jet - 2, body.velocity.magnitude, 3);
		Program.Play(30);
		Assert.Equal(0, body.velocity.magnitude);
		Assert.Equal(0, animator.GetFloat("Speed"));
		// the next burst comes 3 to 4 seconds after the last
		frames = PlayUntilJet(body);
		// 45 frames have passed since the jet began, so 45 + frames counts the frames from one jet
		// to the next: 3 to 4 seconds is 90 to 120 frames, with the upper bound widened to 125.
		Assert.InRange(45 + frames, 90, 125);
	}

	static int PlayUntilJet(Rigidbody body)
	{
		int frames = 0;
		// Returns how many frames passed with the squid at rest, at most 150 (five seconds).
		for (; frames < 150 && body.velocity.magnitude == 0; frames++)
		{
			Program.Play(1);
		}
		return frames;
	}

	[Fact]
	public void PathGizmoIsWhiteLinesFromPointToPoint()
	{
		BasicMovement fish = Creature<BasicMovement>(ProceduralPathType.Circle, true);
		Gizmos.lines.Clear();
		fish.gameObject.SendMessage("OnDrawGizmosSelected");
		// 25 points make 24 segments, the last from path[23] to path[24].
		Assert.Equal(24, Gizmos.lines.Count);
		Assert.Equal(new[] { fish.path[23], fish.path[24] }, Gizmos.lines[23]);
		Assert.Equal(Color.white, Gizmos.color);
	}
}
