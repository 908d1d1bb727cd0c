/*
 * Drives the menu and level UI. It opens and closes panels and toggles sound, music and vibration
 * settings kept in PlayerPrefs. It unlocks level buttons and ball icons from saved progress and
 * lets the player spend 10 coins or watch a rewarded ad for a 50% chance at the next ball. The
 * static flags are read by other scripts, and feedback plays only while the matching flag is
 * false. HandleShowResult runs later as the ad callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PanelHelper : MonoBehaviour
{
    private const string GameID = "YOUR_GAME_ID";

    public GameObject panelLevels;      //панель с уровнями (выбрать уровень)
    public GameObject settingPanel;     //панель с настройками
    public GameObject[] buttons;       //кнопки уровней  

    //BallPanel
    public GameObject ballsPanel;    //панель с менюшкой мячей 
    public Sprite[] balls;           //спрайт с мячами
    public GameObject[] icons;       //иконки мячей
    public GameObject characterBall;  

    public GameObject levelsPanel;  //тут выбираешь уровни


    //GetBall
    public GameObject panelGetBall;   //панель "Получешь шарик". куча кнопок и что имеешь 
    public Image imageBall;  //тут будет отображен выигранный мячик. когда получишь этот мячик, селектед устанавливается "true"
    public Sprite standartImageBall; //тут стандартное изображение

    private bool yes;             //выиграл или проиграл
    public GameObject buttonGetForCoins; //кнопка получить за монетки

    public Text textCoins; //тут количество монет
    public Text textWon;  //тут текст, что выиграл игрок
    public Text textLose; //тут текст, что проиграл игрок


    

    public GameObject menuSpriteBall; //изображение мячика в меню


    /// <summary>
    /// When true, button vibration is suppressed; Start sets it from the stored value 1.
    /// </summary>
    public static bool isVibrate;
    /// <summary>
    /// When true, sound effects are muted; every sound call checks !isSound.
    /// </summary>
    public static bool isSound;
    /// <summary>
    /// When true, music is stopped; Start plays music when the stored value is 0, which is also
    /// what a missing key returns.
    /// </summary>
    public static bool isMusic;

    public AudioClip winSound;
    public AudioClip loseSound;

    public Text textLevel; //текст для отображения уровня
    public Text textLevel1; //текст для отображения уровня

    public AudioSource music; //источник музыки

    void Start()
    {
        // Scene 0 is the one Exit returns to; any other scene shows its build index as the level
        // number.
        if(SceneManager.GetActiveScene().buildIndex > 0)
        {
            textLevel.text = SceneManager.GetActiveScene().buildIndex.ToString();
            textLevel1.text = SceneManager.GetActiveScene().buildIndex.ToString();
        }

        //Load settings
        if (PlayerPrefs.GetInt("isMusic") == 0)
        {
            music.Play();
        }

        if (PlayerPrefs.GetInt("isSound") == 1) isSound = true;

        if (PlayerPrefs.GetInt("isVibrate") == 1) isVibrate = true; 

        if (PlayerPrefs.GetInt("isMusic") == 1) isMusic = true;

        // The saved choice indexes balls directly, so ballnumber must stay below balls.Length; a
        // missing key gives ball 0.
        menuSpriteBall.GetComponent<Image>().sprite = balls[PlayerPrefs.GetInt("ballnumber")];

        // Ads are initialized here, ahead of any ShowRewardedVideo call.
        Advertisement.Initialize(GameID); //инициализируем рекламу

        textCoins.text = PlayerPrefs.GetInt("stars").ToString() + " coins";

    }

    public static void VibrateButton50()
    {
        Vibration.Vibrate(50);
    }

    public static void VibrateButton25()
    {
        Vibration.Vibrate(25);
    }

    public static void VibrateButton35()
    {
        Vibration.Vibrate(35); //для кнопок
    }
    
    // Update is called once per frame
    void Update ()
    {
      
        //Logic of unlocking buttons buttons and displaying the score
        for (int i = 0; i < PlayerPrefs.GetInt("level") + 1; i++)
        {
            // Runs every frame. Buttons 0 through saved level are unlocked, so with level 2
            // buttons 0–2 become clickable and show scores schotchicSave1–3; buttons needs at
            // least level + 1 entries.
            buttons[i].GetComponent<Button>().interactable = true;
            buttons[i].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("schotchicSave" + (i+1)) + "s";
        }


        //our balls
        for (int i = 0; i < PlayerPrefs.GetInt("wined_balls") + 1; i++)
        {
            // Icons 0 through wined_balls get their real sprite and become clickable; with the cap
            // of 23 used by the rewards, icons and balls need 24 entries.
            icons[i].GetComponent<Image>().sprite = balls[i];
            icons[i].GetComponent<Button>().interactable = true;
        }

      
    }

    public void SoundWin()
    {
        // Plays at half volume on this object's AudioSource.
        if(!isSound) gameObject.GetComponent<AudioSource>().PlayOneShot(winSound, 0.5f);
    }

    public void SOUNDButtons()
    {
        if(!isSound) gameObject.GetComponent<AudioSource>().Play();
    }

    public void OpenLevels()
    {
        if (!isVibrate)  VibrateButton35(); //вибрация

        panelLevels.SetActive(true);  //показать панель с уровнями 
    }

    public void ClosePanelLevels()
    {
        if (!isVibrate)  VibrateButton35(); //вибрация

        panelLevels.SetActive(false);   //спрятать панель с уровнями
    }

    public void OpenSetting()
    {
        if (!isVibrate) VibrateButton35(); //вибрация

        settingPanel.SetActive(true);  //показать панель с настройками
    }

    public void CloseSettingPanel()
    {
        if (!isVibrate) VibrateButton35(); //вибрация

        settingPanel.SetActive(false);   //закрыть панель с настройками
    }

    public void ButtonEnterToSound()
    {
        // Muting stores 2 and unmuting stores 1; Start treats anything but 1, a missing key
        // included, as sound on.
        if(isSound) //выключаем
        {
            isSound = false;
            PlayerPrefs.SetInt("isSound", 2);

        }
        else if(!isSound) //включаем
        {
            isSound = true;
            PlayerPrefs.SetInt("isSound", 1);      
        }
    }

    public void ButtonToMusic()
    {
        // Unlike sound, music stores 0 for playing and 1 for stopped, matching the check in Start.
        if (isMusic) //выключаем
        {
            isMusic = false;
            PlayerPrefs.SetInt("isMusic", 0);
            music.Play();
        }
        else if (!isMusic) //включаем
        {
            isMusic = true;
            PlayerPrefs.SetInt("isMusic", 1);
            music.Stop();
        }
    }

    public void ButtonEnterToVibration()
    {
        // The feedback fires before the toggle, so it buzzes when vibration is being turned off
        // and not when it is turned on.
        if (!isVibrate) VibrateButton35(); //вибрация 

        if (isVibrate) //выключаем
        {
            isVibrate = false;
            PlayerPrefs.SetInt("isVibrate", 2);
        }
        else if (!isVibrate) //включаем
        {
            isVibrate = true;
            PlayerPrefs.SetInt("isVibrate", 1);  
        }
    }  

    public void Exit()
    {
        if (!isVibrate) VibrateButton35(); //вибрация

        SceneManager.LoadScene(0);    //загрузка первой сцены для выбора уровней
    }

    public void BallsPanelOpen()
    {
        if (!isVibrate) VibrateButton35(); //вибрация

        ballsPanel.SetActive(true);  //показать панель с мячами
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void MyGames()
    {
    }

   public void BallsPanelClose()
    {
        if (!isVibrate) VibrateButton35(); //вибрация

        ballsPanel.SetActive(false);   //закрыть панель с мячами
    }

    public void OpenGetPanel()
    {
        if (!isVibrate) VibrateButton35(); //вибрация

        panelGetBall.SetActive(true);  //показать панель "Получешь шарик"
    }   

    public void ButtonExitToBallPanel()
    {
        if (!isVibrate) VibrateButton35(); //вибрация

        panelGetBall.SetActive(false);   //закрыть панель "Получешь шарик"
    }

    /// <summary>
    /// Called from a ball icon with its index; the choice is saved, shown at once, and shown again
    /// whenever Start runs.
    /// </summary>
    public void ChangerBalls(int number)
    {
        if(!isSound) gameObject.GetComponent<AudioSource>().Play();

        if (!isVibrate) VibrateButton35(); //вибрация

        PlayerPrefs.SetInt("ballnumber", number);
        menuSpriteBall.GetComponent<Image>().sprite = balls[number];
    }

    /// <summary>
    /// number is a scene build index, passed straight to LoadScene.
    /// </summary>
    public void LevelChangerButton(int number) 
    {
        if (!isSound) gameObject.GetComponent<AudioSource>().Play();

        if (!isVibrate) VibrateButton35(); //вибрация 
        SceneManager.LoadScene(number);
    }

    /// <summary>
    /// type 1 buys a roll for 10 coins and type 2 earns one through a rewarded ad; any other value
    /// only vibrates.
    /// </summary>
    public void GetBallMethed(int type)
    {
        if (!isVibrate) VibrateButton35(); //вибрация 

        if (type == 1)
        {
            //Logic from coins
            if (PlayerPrefs.GetInt("stars") >= 10)
            {
                // With fewer than 10 coins nothing happens beyond the vibration; the coins are
                // spent and saved before the roll, whatever its result.
                int numberStars = PlayerPrefs.GetInt("stars");
                numberStars -= 10;
                PlayerPrefs.SetInt("stars", numberStars);
                PlayerPrefs.Save();
                // Reloads the won-ball count from storage so the static copy matches saved
                // progress before it is raised.
                StaticHelper.Wined_Balls = PlayerPrefs.GetInt("wined_balls");

                //--- logic

                int value = Random.Range(0, 10);

                // Random.Range with ints excludes 10, so value is 0–9 and 0–4 win: a 50% chance.
                if (value < 5)
                {
                    if (!isSound) gameObject.GetComponent<AudioSource>().PlayOneShot(winSound, 0.7f);
                    

                    textWon.gameObject.SetActive(true);
                    textLose.gameObject.SetActive(false);

                    //upgrade balls

                    StaticHelper.Wined_Balls += 1;

                    // Caps progress at the last ball: at 23, 23 + 1 becomes 23 again, so the roll
                    // still shows a win but unlocks nothing new.
                    if (StaticHelper.Wined_Balls > 23) StaticHelper.Wined_Balls = 23;

                    imageBall.sprite = balls[StaticHelper.Wined_Balls];

                    PlayerPrefs.SetInt("wined_balls", StaticHelper.Wined_Balls);
                    PlayerPrefs.Save();

                    yes = true;
                    
                }
                else
                {
                    if (!isSound) gameObject.GetComponent<AudioSource>().PlayOneShot(loseSound, 0.7f);


                    textWon.gameObject.SetActive(false);
                    textLose.gameObject.SetActive(true);

                    imageBall.sprite = standartImageBall;
                }

                //--- logic

                panelGetBall.SetActive(true);
                // Refreshes the label after spending, e.g. 25 coins becomes 15 coins.
                textCoins.text = PlayerPrefs.GetInt("stars").ToString() + " coins";
            }


          
        }
        else if (type == 2)
        {
            ShowRewardedVideo();
        }
    }

    void ShowRewardedVideo()
    {
        // The outcome reaches HandleShowResult through the callback and is not returned here.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);

    }

     void HandleShowResult(ShowResult result)
    {
        // Only a finished video grants a roll; a skipped or failed video is just logged and the
        // panel stays as it was.
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");

            //Logic of chance of getting a new ball
            StaticHelper.Wined_Balls = PlayerPrefs.GetInt("wined_balls");

            int value = Random.Range(0, 10);

            if(value < 5)
            {
                if (!isSound) gameObject.GetComponent<AudioSource>().PlayOneShot(winSound, 0.7f);

                textWon.gameObject.SetActive(true);
                textLose.gameObject.SetActive(false);

                //upgrade balls

                StaticHelper.Wined_Balls += 1;

                // Same cap as the coin path, done inline: the assignment inside the condition
                // clamps Wined_Balls to 23 before it is used as an index and saved.
                imageBall.sprite = balls[( StaticHelper.Wined_Balls > 23) ? StaticHelper.Wined_Balls = 23 : StaticHelper.Wined_Balls];

                PlayerPrefs.SetInt("wined_balls", StaticHelper.Wined_Balls);
                PlayerPrefs.Save();

                yes = true;
            }
            else
            {
                if (!isSound) gameObject.GetComponent<AudioSource>().PlayOneShot(loseSound, 0.7f);
               
                
                textWon.gameObject.SetActive(false);
                textLose.gameObject.SetActive(true);
                
                imageBall.sprite = standartImageBall;
            }


            panelGetBall.SetActive(true);

        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
