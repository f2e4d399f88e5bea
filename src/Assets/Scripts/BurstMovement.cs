/*
 * Moves a creature in timed bursts instead of continuously. MoveToTarget waits for the cooldown to
 * pass, fires the Animator's Move trigger and marks a burst as charging. Jet then starts the
 * MoveForward coroutine, which turns toward the target and sets a velocity that decays to zero.
 * SlowToStop then zeroes the animator's Speed.
 */
using System.Collections;
using UnityEngine;

public class BurstMovement : BasicMovement
{
	[Header("Burst Movement Properties")]
	[Tooltip("The duration of movement during a burst")]
	public float burstDuration = 10f;
	[Tooltip("The duration of rest between bursts")]
	public float burstCooldown = 3f;

	float lastBurstTime;
	bool burstMovementCharging;
	float currentBurstDuration;
	float currentBurstCooldown;

	// Use this for initialization
	void Initialize(Vector3 origin, ProceduralPathType type, float height, float radius,
			float minpathradius, float spawnAngleLimit, bool looppath, System.Collections.Generic.List<Vector3> p)
	{
		// Duration gets 0 to 0.3 s of float jitter; the int Range(1, 3) excludes its max, so the
		// cooldown gains 1 or 2 s (3 becomes 4 or 5).
		currentBurstDuration = burstDuration + UnityEngine.Random.Range(0f, 0.3f);
		currentBurstCooldown = burstCooldown + UnityEngine.Random.Range(1, 3);
		base.Initialize(origin, type, height, radius, minpathradius, spawnAngleLimit, looppath, p);
	}

	protected override void MoveToTarget()
	{
		if (!movementAllowed) return;
		// If we ready to move to our target
		// and we haven't already started jet propelling
		// start jet propelling
		if (Time.time - lastBurstTime > currentBurstCooldown && !burstMovementCharging)
		{
			GetComponent<Animator>().SetTrigger("Move");
			// Stops the trigger from re-firing every frame until Jet clears this flag; the
			// cooldown counts from lastBurstTime, which Jet sets when a burst starts.
			burstMovementCharging = true;
		}
	}

	public void Jet()
	{
		// Runs before the movementAllowed check, so a disallowed Jet still halts a running burst,
		// and two MoveForward loops never both write the velocity.
		StopAllCoroutines();
		if (!movementAllowed) return;
		burstMovementCharging = false;
		lastBurstTime = Time.time;
		currentBurstCooldown = burstCooldown + UnityEngine.Random.Range(1, 3);
		currentBurstDuration = burstDuration + UnityEngine.Random.Range(0f, 0.3f);
		// The heading is captured once, so the burst does not follow a target that moves
		// mid-burst.
		Vector3 relativePoint = moveTarget - transform.position;
		StartCoroutine(MoveForward(relativePoint));
	}

	IEnumerator MoveForward(Vector3 lookTarget)
	{
		float burstRemaining = currentBurstDuration;
		while (burstRemaining > 0)
		{
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(lookTarget, Vector3.up), (burstDuration - burstRemaining) / burstDuration * rotationSpeed);
			burstRemaining = Mathf.Max(0, burstRemaining - Time.deltaTime);
			// Speed falls linearly with the time left: with burstDuration 10 and 5 s left it is
			// half of speed, and it is zero on the last frame.
			rb.velocity = transform.forward * (speed * (burstRemaining / burstDuration));
			yield return new WaitForEndOfFrame();
		}
		SlowToStop();
	}

	// Once the current burst is complete, stop the movement animation
	protected override void SlowToStop()
	{
		GetComponent<Animator>().SetFloat("Speed", 0);
	}
}
