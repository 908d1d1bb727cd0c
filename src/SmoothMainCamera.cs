/*
 * Eases the camera toward the ball each physics step unless TransformCamera.isPressed is set.
 * Vector3.SmoothDamp keeps its running velocity in the velocity field between steps.
 */
using UnityEngine;

public class SmoothMainCamera : MonoBehaviour
{
    public Transform targetBall;

    public float dampTime = 0.2f;
    private Vector3 velocity = Vector3.zero;

    public float size = -1f;

    // Use this for initialization
    void Start ()
    {
        if(targetBall == null)
        {
            targetBall = GameObject.Find("Ball").GetComponent<Transform>();
        }        
    }
    
    void FixedUpdate ()
    {
        

     if(targetBall != null && !TransformCamera.isPressed)
        {
        Vector3 point = GetComponent<Camera>().WorldToViewportPoint(new Vector3(targetBall.position.x, targetBall.position.y + 0.75f, targetBall.position.z));

        // delta is how far the view centre, taken at the ball's viewport depth, must move to sit
        // on a point 0.75 above the ball and shifted by size along x; with size -1 the ball sits
        // one unit right of centre.
        Vector3 delta = new Vector3(targetBall.position.x + size, targetBall.position.y + 0.75f, targetBall.position.z) - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));

        Vector3 destination = transform.position + delta;

        transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);           
        }
    }
}
