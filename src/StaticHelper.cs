/*
 * Holds shared static game state (tries left, finish flag, won-ball count) and loads the next
 * scene from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StaticHelper : MonoBehaviour
{
    public static int level;
    public static bool isFinish;

    public static int helths = 10;

    public static int Wined_Balls;
    // Use this for initialization
    void Start ()
    {
        isFinish = false;
    }

    public void LoadLevel()
    {
        int activeLevel = SceneManager.GetActiveScene().buildIndex;

        if (!PanelHelper.isVibrate) PanelHelper.VibrateButton35();

        if (isFinish)
        {
            
            // LoadScene takes effect at the end of the frame, so the flag below is still cleared.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            isFinish = false;
        }
        else if (activeLevel == 0)
        {
            // From scene 0 it opens the scene after the saved level, e.g. saved level 2 loads
            // scene 3; in a level, an unfinished run reloads the same scene.
            SceneManager.LoadScene(PlayerPrefs.GetInt("level") + 1);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        
    }
}
