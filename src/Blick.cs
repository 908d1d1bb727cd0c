/*
 * Keeps this object at the offset (x, y) from the object named "Ball" each frame, and destroys it
 * once the ball is gone or trajectoryScript.isCollisionGameOverOrFinish is set.
 */
using UnityEngine;

public class Blick : MonoBehaviour
{
    /// <summary>
    /// Offset from the ball's position, in world units.
    /// </summary>
    public float x;
    public float y;

    //fields
    GameObject PlayerBall;

    // Use this for initialization
    void Start()
    {
        PlayerBall = GameObject.Find("Ball");
    }
	

	void Update ()
	{
		 if(PlayerBall != null)
		 {
         transform.position = new Vector3(PlayerBall.transform.position.x + x, PlayerBall.transform.position.y + y, PlayerBall.transform.position.z);
        }
        else
        {
            Destroy(gameObject);
        }

        if(trajectoryScript.isCollisionGameOverOrFinish)
        {
            Destroy(gameObject);
        }
	}
}
