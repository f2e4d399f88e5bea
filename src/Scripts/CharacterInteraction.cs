using UnityEngine;
using UnityEngine.UI;

// The guide: speaks the game events' lines and swims to the creatures they name
public class CharacterInteraction : MonoBehaviour
{
	[Tooltip("The guide's speech bubble")]
	public Text speechText;
	[Tooltip("Shown while the guide waits for the action button")]
	public GameObject continueNotice;

	// A timed line is being said
	public bool speaking;
	// The line waits for the action button
	public bool waiting;

	float speechEndTime;
	bool completeEventAfterSpeech;
	GameObject eventTarget;
	bool touching;
	bool collecting;

	void Start()
	{
		GameEventManager.character = gameObject;
	}

	void Update()
	{
		// End a timed line
		if (speaking && Time.time >= speechEndTime)
		{
			speaking = false;
			speechText.text = string.Empty;
			if (completeEventAfterSpeech)
			{
				completeEventAfterSpeech = false;
				CompleteEvent();
			}
		}
	}

	// A positive duration clears the text after that many seconds; -1 keeps it up,
	// -2 keeps it up and activates the current event
	public void Speak(string text, float duration, bool wait = false, bool completeEvent = false)
	{
		speechText.text = text;
		waiting = wait;
		speaking = duration > 0;
		speechEndTime = Time.time + duration;
		completeEventAfterSpeech = completeEvent;
		if (duration == -2)
		{
			GameEventManager.ActivateEvent();
		}
	}

	public void SetContinueNotice(bool show)
	{
		continueNotice.SetActive(show);
	}

	public void TouchTarget(GameObject target)
	{
		touching = true;
		SwimTo(target);
	}

	public void CollectTarget(GameObject target)
	{
		collecting = true;
		SwimTo(target);
	}

	void SwimTo(GameObject target)
	{
		eventTarget = target;
		GetComponent<BasicMovement>().GetPathToTarget(transform.position, target);
	}

	public bool IsTouching()
	{
		return touching;
	}

	public bool IsCollecting()
	{
		return collecting;
	}

	public GameObject GetEventTarget()
	{
		return eventTarget;
	}

	public void OnTouchingTarget(GameObject target)
	{
		ReleaseTarget(target);
	}

	// The collected creature becomes the player's companion
	public void OnCollectingCompanion(GameObject target)
	{
		target.GetComponent<BasicMovement>().SetFollowTarget(GameObject.FindGameObjectWithTag("Player"));
		ReleaseTarget(target);
	}

	// The creature swims on and the event completes
	void ReleaseTarget(GameObject target)
	{
		target.GetComponent<Rigidbody>().isKinematic = false;
		target.GetComponent<BasicMovement>().enabled = true;
		touching = false;
		collecting = false;
		eventTarget = null;
		CompleteEvent();
	}

	// Complete the event and swim back to the player
	void CompleteEvent()
	{
		GameEventManager.CompleteEvent();
		GetComponent<BasicMovement>().GetPathToPlayer(transform.position);
	}

	public void Leave()
	{
		gameObject.SetActive(false);
	}

	public void ReachedDestination()
	{
		GameEventManager.OnReachedDestination(this);
	}
}
