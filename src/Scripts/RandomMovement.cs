using UnityEngine;

public class RandomMovement : MonoBehaviour
{
	public Transform center;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Within 4 units it drifts forward. Farther out it returns, faster the farther it is.
		if (Vector3.Distance(center.position, transform.position) < 4)
			transform.Translate(transform.forward * Time.deltaTime, Space.World);
		else
			transform.Translate((center.position - transform.position) * Time.deltaTime, Space.World);
	}
}
