/*
 * Handles presses on this object. A press while play is active and tries remain swaps the "Smyle"
 * face sprite, raises trajectoryScript.isMouseDown, spends one try from StaticHelper.helths and
 * refreshes the Try label. Release lowers the flag again.
 */
using UnityEngine;
using UnityEngine.UI;

public class IsClicked : MonoBehaviour
{
    public Sprite[] spritesDown;

    private GameObject smyle;

    public static int smiles;

    //fields   
    public Text textTry;
  

    void Start()
    {
        smyle = GameObject.Find("Smyle");
        textTry.text = "Try: " + StaticHelper.helths.ToString();
       
        
    }

   
    public void OnMouseDown() 
    {
        if(!trajectoryScript.isCollisionGameOverOrFinish && (StaticHelper.helths != 0) && !TransformCamera.isPressed)
        {
            // Integer Random.Range excludes its upper bound, so a press shows sprite 0 or 1 and a
            // release shows 2–5; spritesDown needs six entries.
            smyle.GetComponent<SpriteRenderer>().sprite = spritesDown[Random.Range(0, 2)];
            trajectoryScript.isMouseDown = true;

            //calculate 
            StaticHelper.helths--;

            textTry.text = "Try: " + StaticHelper.helths.ToString();

            // At zero tries the label turns red, and the helths check above ignores further
            // presses.
            if (StaticHelper.helths == 0)
            {
                textTry.color = Color.red; 
                textTry.text = "ENDED: " + StaticHelper.helths.ToString();
            }

        }    
           
    }

    public void OnMouseUp()
    {
        if(!trajectoryScript.isCollisionGameOverOrFinish && !TransformCamera.isPressed)
        {
            // With no tries left, the face keeps its last sprite.
            if (StaticHelper.helths != 0)  smyle.GetComponent<SpriteRenderer>().sprite = spritesDown[Random.Range(2, 6)];


            trajectoryScript.isMouseDown = false;
        }  
    }
}
