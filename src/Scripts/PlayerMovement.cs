/*
 * Moves the player only along the y axis, between minDepth and maxDepth, using the Vertical axis.
 * Holding Sprint multiplies the speed. Outside VR, it turns the player toward the mouse when the
 * cursor is near the screen edges, with limited pitch.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	///////////////////////
	// public properties //
	///////////////////////

	public bool VR = false;
	public bool sprinting;
	public float speed = 4.0f;
	public float sprintingSpeed = 10.0f;
	/// <summary>
	/// rotation speed.
	/// </summary>
    public float rotationSpeed = 1.0f;
    public float maxDepth = 10f;
    public float minDepth = 1f;

    // Update is called once per frame
    void Update()
    {
		// move up and down
        if (Input.GetButton("Sprint"))
        {
			sprinting = true;
        }
        else
        {
            sprinting = false;
        }
        // GetAxisRaw gives unsmoothed -1, 0 or 1 from keys. Times speed, this is 4 units/s
        // normally and 40 while sprinting.
        float movementAmount = Input.GetAxisRaw("Vertical") * ((sprinting == true) ? sprintingSpeed : 1.0f);
		float newYPos = Mathf.Clamp(transform.position.y + (movementAmount * Time.deltaTime * speed), minDepth, maxDepth);
		transform.position = new Vector3(transform.position.x, newYPos, transform.position.z);

		// rotate towards the mouse when it is near the screen edges
        if (!VR)
        {
            int screenWidth = Screen.width;
            int screenHeight = Screen.height;

            Vector3 mousePos = Input.mousePosition;
            // z sets how far in front of the camera ScreenToWorldPoint places the point.
            mousePos.z = 5;

            // Integer division: at width 1920 the centre is 960 and a third is 640, so turning
            // happens only when x > 1600 or x < 320, and the same applies vertically.
            if (mousePos.x > (screenWidth / 2) + (screenWidth / 3) || mousePos.x < (screenWidth / 2) - (screenWidth / 3) || mousePos.y > (screenHeight / 2) + (screenHeight / 3) || mousePos.y < (screenHeight / 2) - (screenHeight / 3))
            {
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);

                Quaternion playerRotation;

                playerRotation = Quaternion.LookRotation(worldPos - Camera.main.transform.position);

                Vector3 rotation = playerRotation.eulerAngles;

				// prevent player from flipping
                if (rotation.x < 180)
                {
                    rotation.x = Mathf.Clamp(rotation.x, 0, 30);
                }
                else
                {
                    rotation.x = Mathf.Clamp(rotation.x, 360 - 45, 360);
                }

                playerRotation = Quaternion.Euler(rotation);

				// applies rotation
                transform.rotation = Quaternion.Slerp(transform.rotation, playerRotation, Time.deltaTime * rotationSpeed);
            }
        }
    }
}
