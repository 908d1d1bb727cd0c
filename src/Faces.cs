/*
 * Each frame, moves this object onto the position of the object named "Ball"; if none was found at
 * start, it stays where it is.
 */
using UnityEngine;
using UnityEngine.UI;


public class Faces : MonoBehaviour
{

    //fields
    GameObject PlayerBall;
    
	// Use this for initialization
	void Start ()
    {

        PlayerBall =  GameObject.Find("Ball"); 
               
    }
	
	void Update ()
	{
		 if(PlayerBall != null)
		 {
            transform.position = new Vector3(PlayerBall.transform.position.x , PlayerBall.transform.position.y , PlayerBall.transform.position.z);

        }

        
	}
}
