using UnityEngine;

public class DotTrigger : MonoBehaviour
{

    //fields
    trajectoryScript PlayerBall;

    // Use this for initialization
    void Start()
    {
        PlayerBall = GameObject.Find("Ball").GetComponent<trajectoryScript>();
    }

    // An obstacle in this dot's trigger hides the dots after it; leaving shows them again.
    void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerBall.collided(gameObject);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        PlayerBall.uncollided(gameObject);
    }
}
