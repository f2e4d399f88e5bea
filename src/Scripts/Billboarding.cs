using UnityEngine;
using UnityEngine.UI;

public class Billboarding : MonoBehaviour
{
	GameObject player;
	public Vector3 rotationVector;
	// Use this for initialization
	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 diff = Camera.main.transform.position - transform.position;
		// The look point is the camera at this object's height, so only yaw changes.
		diff.x = diff.z = 0;
		transform.LookAt(Camera.main.transform.position - diff);
		transform.Rotate(rotationVector);
	}
}
