/*
 * Sets the Sunlight intensity from the parent player's height relative to PlayerMovement.maxDepth.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightLevel : MonoBehaviour
{
	GameObject player;
	Light sunlight;
	float maxDepth = 10f;
	public float defaultLightLevel = 0.1f;

	// Use this for initialization
	void Start()
	{
		sunlight = GameObject.Find("Sunlight").GetComponent<Light>();
		player = transform.parent.gameObject;
		maxDepth = player.GetComponent<PlayerMovement>().maxDepth;
	}

	// Update is called once per frame
	void Update()
	{
		// maxDepth 10, y 5 and default 0.1 give (0.5 + 0.1) * 2 = 1.2; the clamp caps it at 2.
		sunlight.intensity = Mathf.Clamp((player.transform.position.y / maxDepth + defaultLightLevel) * 2, 0, 2);
	}
}
