using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//Game controller
public class trajectoryScript : MonoBehaviour
{
	public Sprite dotSprite; //If want to use different sprites than the default one, assign them here
	public bool changeSpriteAfterStart; //Changes the trajectory sprite after the inicial click
	public float initialDotSize; //Initial trajectory sprite size
	public int numberOfDots; //Number of trajectory sprite shown
	public float dotSeparation; //The higher the number, more distance between each trajectory sprite
	public float dotShift; //The higher the number, more trajectory sprite start shifted from the ball
	public float idleTime; //Time until the help gesture shows up

	private GameObject trajectoryDots; //Container of each trajectory sprite
	private GameObject ball; //The Ball
	private Rigidbody2D ballRB; //Rigibody attached to the ball object
	private Vector3 ballPos; //Ball position

	private Vector3 fingerPos; //Finger position
	private Vector3 ballFingerDiff; //Difference from ball to finger position
	private Vector2 shotForce; //Shoot force in X and in Y	
	private float x1; //Actual X position of the trajectory sprite
	private float y1; //Actual Y position of the trajectory sprite

	private GameObject helpGesture; //Reference to the Help Gesture element
	private bool ballIsClicked; //Check if the ball is being clicked
	private bool ballIsHeld; //Stays set from the grab until the finger is lifted
	private GameObject ballClick; //Ball Click Area
	public float shootingPowerX; //Shooting Power X
	public float shootingPowerY; //Shooting Power Y
	public bool usingHelpGesture; //Check this if want to use Help Gesture
	public bool grabWhileMoving;  //⚠️DEV NOTE⚠️ Activate this in case of grabbing the ball while it is moving and and wants to take control of the ball on mid-flight. Use it if the height is too high
	public GameObject[] dots; //Container of each trajectory sprite
	public bool mask; //Check this if want to set a mask to the trajectory sprites
	BoxCollider2D[] dotColliders; //Reference to the collider
	public static bool isMouseDown; //Mouse down/up check
	
	//The game ID for Android (registered on Unity Project DashBoard)
	const string GameID = "YOUR_UNITY_ADS_GAME_ID";

	//for end game
	public GameObject menuPanel;
	public static bool isCollisionGameOverOrFinish = false;
	public int schotchicNewSave;
	private SpriteRenderer spriteRenderer;
	private GameObject emptyPanel;

	private float schotchicStart;
	public static Sprite characterSprite = null;


	//for schotchic

	private float idleTimer = 3f;
	public Text textTimer;
	public float schotchic = 180f;
	public static int stars = 0;
	private int schotchicSave = 300;
	public static bool schotchicStop = false;

	public Sprite gameOverSmyle;
	public Sprite gameOverSmyle1;
	public Text textTry;

	//add panel
	public GameObject adsPanel;
	public Sprite[] ballsSprite;

	public Text textStars;
	public int HELTHS = 10;

	public AudioClip winSound;
	public AudioClip loseSound;
	public AudioClip kickBall;
	public AudioClip coinsSound;
	void ShowRewardedVideo()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;
		Advertisement.Show("rewardedVideo", options);
	}

	void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			// Tries are topped up only from zero. The flags are cleared so the timer resumes and
			// collisions count again.
			if (StaticHelper.helths == 0)
			{
				StaticHelper.helths += 3;
				textTry.text = "Try: " + StaticHelper.helths.ToString();
				textTry.color = Color.white;
			}
			gameObject.GetComponent<Animation>().Play("ballStay");
			
			isCollisionGameOverOrFinish = false;
			schotchicStop = false;
			GameObject.Find("Smyle").GetComponent<SpriteRenderer>().sprite = gameOverSmyle1;
				adsPanel.SetActive(false);
		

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
	public void Yes()
	{
		if (!PanelHelper.isVibrate)
		{
			PanelHelper.VibrateButton35();

	}
		ShowRewardedVideo();
		TransformCamera.transformIs = false;
		TransformCamera.isPressed = false;
	}

	public void No()
	{
		if (!PanelHelper.isVibrate)
		{
			PanelHelper.VibrateButton35();}
		
		Destroy(gameObject);
		menuPanel.SetActive(true);
		emptyPanel.SetActive(false);
		adsPanel.SetActive(false);
		
	}

    private void Awake()
    {
		// Shows the saved coin total before Start runs.
		textStars.text = PlayerPrefs.GetInt("stars").ToString() + " coins";
	}
    void Start ()
	{
		StaticHelper.helths = HELTHS;
		textTry.text = "Try: " + StaticHelper.helths.ToString();
		if (SceneManager.GetActiveScene().buildIndex > 0) {
			ballRB = GetComponent<Rigidbody2D>();
		}
		Advertisement.Initialize(GameID);
		stars = PlayerPrefs.GetInt("stars");

		// The saved ball index must be within ballsSprite. With no saved value it is 0.
		gameObject.GetComponent<SpriteRenderer>().sprite = ballsSprite[PlayerPrefs.GetInt("ballnumber")];
		isCollisionGameOverOrFinish = false;
		schotchicStop = false;
		// Reads with schotchicNewSave as the default. A zero result seeds 300 seconds, so the
		// first finish at 263 has a higher best time to beat.
		if (PlayerPrefs.GetInt("schotchicSave" + SceneManager.GetActiveScene().buildIndex, schotchicNewSave) == 0) {
			PlayerPrefs.SetInt("schotchicSave" + SceneManager.GetActiveScene().buildIndex, schotchicSave);
		}
		schotchicStart = schotchic;
		emptyPanel = GameObject.Find("EmptyPanel");

		ball = gameObject; //Reference to the ball
		ballClick = GameObject.Find ("Ball Click Area"); //Reference to the ball click area


		trajectoryDots = GameObject.Find ("Trajectory Dots"); //Reference to the trajectory sprites container
		if (usingHelpGesture) {
			helpGesture = GameObject.Find ("Help Gesture"); //Reference to the Help Gesture element
		} 
		
		ballRB = GetComponent<Rigidbody2D>(); //Reference to the Rigidbody component in the ball

		//Trajectory dots control

		trajectoryDots.transform.localScale = new Vector3(initialDotSize,initialDotSize,trajectoryDots.transform.localScale.z); //Assing an inicial size to the trajectory spites

		// Expects exactly five scene objects named "Dot (0)".."Dot (4)", and dots must have at
		// least five slots. They are found while still active, because GameObject.Find skips
		// inactive objects.
		for (int x = 0; x < 5; x++) {
			dots[x] = GameObject.Find ("Dot (" + x + ")"); //Gets each trajectory sprite 
			if (dotSprite != null)
				dots [x].GetComponent<SpriteRenderer> ().sprite = dotSprite; //Changes sprite in case you assign it in the "Dot Sprite" variable
		}


		for (int i = numberOfDots; i < 5; i++) {
			GameObject.Find ("Dot (" + i + ")").SetActive (false); //Deactivate (but still gets a reference to) any trajectory sprite that will not be used
		}



		// The container is deactivated only after its children were found, for the same reason.
		trajectoryDots.SetActive(false); //Deactivate trajectory dots by default
	}

    void Update()
    {   
		// Counts down only while not stopped. Once below zero, GameOver is called.
		if (schotchic > 0 && !schotchicStop)
        {
			schotchic -= Time.deltaTime;
		} else if(schotchic < 0)
        {
			GameOver();
		}
			textTimer.text = Mathf.Round(schotchic).ToString() + "s";
	}

    public void GameOver()
    {
		isCollisionGameOverOrFinish = true;
		schotchicStop = true;
		ballRB.simulated = false;
		gameObject.GetComponent<Animation>().Play();
		GameObject.Find("Smyle").GetComponent<SpriteRenderer>().sprite = gameOverSmyle;
		// The extra-tries offer appears only when tries are used up, an ad is loaded and more than
		// 14 seconds remain. Otherwise the level closes after the delay.
		if (StaticHelper.helths == 0 && Advertisement.IsReady() && schotchic > 14) {
			
			adsPanel.SetActive(true);
			TransformCamera.transformIs = true;
		} else { 
		StartCoroutine(GameOverC());
			
		}
	}
	public void ExitToMenu()
    {
		if (!PanelHelper.isVibrate)
		{
			PanelHelper.VibrateButton35();
		}
		isCollisionGameOverOrFinish = true;
		schotchicStop = true;
		ballRB.simulated = false;
		
		Destroy(gameObject);
		menuPanel.SetActive(true);
		emptyPanel.SetActive(false);
		adsPanel.SetActive(false);
		TransformCamera.isPressed = false;
	}
	IEnumerator GameOverC()
    {
		// The two-second wait lets the end animation and sound play before the ball is destroyed.
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
		menuPanel.SetActive(true);
		emptyPanel.SetActive(false);
		adsPanel.SetActive(false);
		TransformCamera.isPressed = false;
		// The int overload excludes the maximum, so this gives 0..18. Values 12..18 show an ad, 7
		// chances in 19.
		int adsRandom = Random.Range(0, 19);
		if (Advertisement.IsReady() && adsRandom > 11) { 
		Advertisement.Show();
        }
	}
	
	
	public void Finish()
	{
		// Elapsed seconds, truncated. Starting at 180 with 142.6 left gives 37. The value is only
		// saved when it beats the stored best.
		schotchicSave = (int)(schotchicStart - schotchic);

		if (PlayerPrefs.GetInt("schotchicSave" + SceneManager.GetActiveScene().buildIndex) > schotchicSave) {
			PlayerPrefs.SetInt("schotchicSave" + SceneManager.GetActiveScene().buildIndex, schotchicSave);
			PlayerPrefs.Save();
			
		}
		StaticHelper.level = SceneManager.GetActiveScene().buildIndex;
		// Level progress only moves forward. Replaying an earlier level never lowers it.
		if (PlayerPrefs.GetInt("level") < SceneManager.GetActiveScene().buildIndex)
        {
			PlayerPrefs.SetInt("level", StaticHelper.level);
			PlayerPrefs.Save();
			print(PlayerPrefs.GetInt("level") + "LEVEL");
			
		}
		print(PlayerPrefs.GetInt("level") + "LEVEL");
		schotchicStop = true;
		StaticHelper.isFinish = true;
		ballRB.simulated = false;
		gameObject.GetComponent<Animation>().Play();
		StartCoroutine(FinishC());
		isCollisionGameOverOrFinish = true;
	}
	void OnCollisionEnter2D(Collision2D collision)
    {
		if (collision.gameObject.tag == "enemy")
        {
			if (!PanelHelper.isSound)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(loseSound);
			}
			if (!PanelHelper.isVibrate)
			{
				PanelHelper.VibrateButton50();
			}
			
			GameOver();

		}
		else if (collision.gameObject.tag == "ground")//Удар об землю
		{
			// The bounds are strict, so impacts of 1 or less play nothing. Louder sound and
			// stronger vibration are chosen by impact speed.
			if (collision.relativeVelocity.magnitude > 1 && collision.relativeVelocity.magnitude < 8)
			{
				if (!PanelHelper.isVibrate)
				{
					PanelHelper.VibrateButton25();
				}
				if (!PanelHelper.isSound)
				{
					gameObject.GetComponent<AudioSource>().PlayOneShot(kickBall, 0.3f);
				}
			} else if (collision.relativeVelocity.magnitude > 8 && collision.relativeVelocity.magnitude < 28)
            {
				if (!PanelHelper.isVibrate)
				{
					PanelHelper.VibrateButton35();
				}
				if (!PanelHelper.isSound)
				{
					gameObject.GetComponent<AudioSource>().PlayOneShot(kickBall, 0.6f);
				}
			}
			if (collision.relativeVelocity.magnitude > 28)
			{
				if (!PanelHelper.isVibrate)
				{
					PanelHelper.VibrateButton50();
				}
				if (!PanelHelper.isSound)
				{
					gameObject.GetComponent<AudioSource>().PlayOneShot(kickBall, 1);
				}

			}
		}
		else if (collision.gameObject.tag == "Finish")
		{
			if (!PanelHelper.isSound)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(winSound);
			}
			if (!PanelHelper.isVibrate)
			{
				PanelHelper.VibrateButton50();
			}


			Finish();
		}
	}
	private void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "stars")
		{
            if (!PanelHelper.isVibrate)
            {
                PanelHelper.VibrateButton25();
            }
            if (!PanelHelper.isSound)
            {
                gameObject.GetComponent<AudioSource>().PlayOneShot(coinsSound);
            }

            stars++;
			// Hiding the coin stops its trigger from counting it again. The total is saved at once
			// so it survives quitting.
			collision.gameObject.SetActive(false);
			PlayerPrefs.SetInt("stars", stars);
			PlayerPrefs.Save();
			textStars.text = PlayerPrefs.GetInt("stars").ToString() + " coins";
					}
	}
	IEnumerator FinishC()
    {
		yield return new WaitForSeconds(2);
		Destroy(gameObject);
		menuPanel.SetActive(true);
		emptyPanel.SetActive(false);
		adsPanel.SetActive(false);		
		TransformCamera.isPressed = false;
	}	
	void FixedUpdate() 
	{
		if (!menuPanel.active) {
			ballPos = ball.transform.position;



			// Overrides the inspector value every physics step, so all five dots are positioned
			// and changed.
			numberOfDots = 5;

			//Help Gesture position update
			if (usingHelpGesture) {
				helpGesture.transform.position = new Vector3 (ballPos.x, ballPos.y, ballPos.z);
			}

			//Check if the ball is being clicked	- used when the ball is clicked
			RaycastHit2D ballHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			// While ballIsHeld is latched, the raycast is ignored, so the drag keeps control
			// even when the finger leaves the click area.
			if (ballHit.collider != null && ballIsHeld == false) {
				if (ballHit.collider.gameObject.name == ballClick.gameObject.name) {
					ballIsClicked = true;
				} else {
					ballIsClicked = false;
				}
			} else {
				ballIsClicked = false;
			}

			if (ballIsHeld == true) {
				ballIsClicked = true;
			}


			//If the ball stopped
			if (ballRB.velocity.x * ballRB.velocity.x + ballRB.velocity.y * ballRB.velocity.y <= 0.02f) {
				ballRB.velocity = new Vector2 (0, 0);
				idleTimer -= Time.deltaTime;
			} else {			
				trajectoryDots.SetActive (false);
			}

			//IDLE Timer still counting..
			if (usingHelpGesture && idleTimer <= 0 && isCollisionGameOverOrFinish == false) {

				// With help enabled, an idle ball and no tries left, the level ends.
				if (StaticHelper.helths == 0)
				{
					if (!PanelHelper.isSound)
					{
						gameObject.GetComponent<AudioSource>().PlayOneShot(loseSound);
					}
					GameOver();
				} else {
					helpGesture.GetComponent<Animator>().SetBool("Inactive", true);
				}
			}
			//Changes the trajectory sprite after the inicial click
			if (changeSpriteAfterStart) {
				for (int x = 0; x < numberOfDots; x++) {
					if (dotSprite != null)
						dots [x].GetComponent<SpriteRenderer>().sprite = dotSprite;
				}
			}
		// Aiming is blocked while camera mode is on. Camera mode freezes the ball as a static,
		// unsimulated body, and grabbing it makes it a simulated, dynamic body again.
		if (!TransformCamera.isPressed && isMouseDown && ballIsClicked)
             {
				//Let the user click only when the ball doesn't have any velocity at all, but if grabWhileMoving is true, he can click it anytime
				if ((ballRB.velocity.x == 0 && ballRB.velocity.y == 0) || grabWhileMoving) {
					if (!TransformCamera.isPressed)
					{
						ballRB.simulated = true;
						ballRB.bodyType = RigidbodyType2D.Dynamic;
						ballIsHeld = true;

						//If the user is controlling the ball, help gesture doesn't show.
						if (usingHelpGesture) {
							idleTimer = idleTime;
							helpGesture.GetComponent<Animator> ().SetBool ("Inactive", false);
						}

						fingerPos = Camera.main.ScreenToWorldPoint (Input.mousePosition); //Gets the finger position
						fingerPos.z = 0; //Set it to zero in Z

						//⚠️DEV NOTE⚠️ - read grabWhileMoving description for more info
						if (grabWhileMoving) {
							ballRB.velocity = new Vector2 (0, 0);
							// Kinematic while held, so a mid-flight grab is not pulled by gravity.
							// It is reset on release or in the dead zone.
							ballRB.isKinematic = true;
						}

						ballFingerDiff = ballPos - fingerPos; //Differrence between the ball and the finger

						//Shot force is based on the mas that arrives the screen
						//X = to the horizontal size
						//Y = to the vertical size
						shotForce = new Vector2 (ballFingerDiff.x * shootingPowerX, ballFingerDiff.y * shootingPowerY);

						//⚠️DEV NOTE⚠️ >> You can change the second value in shotForce to set up the height of the first trajectory sprite instead of the one set in the shootingPowerY variable, in this case it is ((ballFingerDiff.y * x)), where x is your value number.
						//>> You can also make your own equations with it...


						//If the finger is very near of the center of the ball, it doesn't need any trajectory sprite at all.
						if (Mathf.Sqrt (ballFingerDiff.x * ballFingerDiff.x + ballFingerDiff.y * ballFingerDiff.y) > 0.3f) {
							// A 0.3 unit dead zone around the ball centre. Inside it the dots are
							// hidden, so letting go there does not shoot.
							trajectoryDots.SetActive (true);
						} else {
							trajectoryDots.SetActive (false);
							if (ballRB.isKinematic) {
								ballRB.isKinematic = false;
							}
						}

						//Formulas used to predict the trajectory!!!!!!
						for (int x = 0; x < numberOfDots; x++) {
							x1 = ballPos.x + shotForce.x * Time.fixedDeltaTime * (dotSeparation * x + dotShift); //X position of each dot
							// Predicts where the ball will be if released now, with t =
							// fixedDeltaTime * (dotSeparation * x + dotShift): x = x0 + vx*t and y
							// = y0 + vy*t - g/2*t*t, where g comes from Physics2D.gravity. For
							// example, with fixedDeltaTime 0.02, dotSeparation 5, dotShift 3 and
							// shotForce.x 10, dot 1 has t = 0.16 and sits 1.6 units to the right.
							y1 = ballPos.y + shotForce.y * Time.fixedDeltaTime * (dotSeparation * x + dotShift) - (-Physics2D.gravity.y / 2 * Time.fixedDeltaTime * Time.fixedDeltaTime * (dotSeparation * x + dotShift) * (dotSeparation * x + dotShift)); //Y position of each dot (using 2 of the Gravity)

							dots [x].transform.position = new Vector3 (x1, y1, dots [x].transform.position.z); //Update the position of each dot
						}
					} else if (TransformCamera.isPressed)
					{
						ballRB.simulated = false;
					}



				}
			} else if (TransformCamera.isPressed)
            {
				ballRB.bodyType = RigidbodyType2D.Static;
				ballRB.simulated = false;
			}
			//Let the user to shoot when his finger leaves the ball
			if (!isMouseDown) {
				ballIsHeld = false;
				if (trajectoryDots.activeInHierarchy) {				
					trajectoryDots.SetActive (false);
					// Fires only if the dots were showing on release. A release within 0.3 units
					// of the ball centre, or with no aim, does not launch.
					ballRB.velocity = new Vector2 (shotForce.x, shotForce.y);
					if (ballRB.isKinematic) {
						ballRB.isKinematic = false;
					}
				}
			} 
		}
	}		

	/// <summary>
	/// Hides every dot after the one that touched something, so the path appears to stop at the
	/// obstacle.
	/// </summary>
	public void collided (GameObject dot)//Hides trajectory points that intersect with the ball 
	{
		for (int x = 0; x < numberOfDots; x++) {
			if (dot.name == "Dot (" + x + ")") {
				for (int y = x + 1; y < numberOfDots; y++) {		
					dots [y].gameObject.GetComponent<SpriteRenderer> ().enabled = false;
				}
			}
		}
	}			
	/// <summary>
	/// Leaves the dots hidden while any earlier dot from index 1 up is still hidden. Otherwise it
	/// re-enables this dot and those before it down to index 1. Dot 0 is never changed here.
	/// </summary>
	public void uncollided(GameObject dot)
	{
		for (int x = 0; x < numberOfDots; x++){
			if (dot.name == "Dot (" + x + ")") {
				for (int y = x - 1; y > 0; y--) {
					if (dots [y].gameObject.GetComponent<SpriteRenderer> ().enabled == false) {
						Debug.Log ("nigggssss");
						return;
					}
				}
				if (dots [x].gameObject.GetComponent<SpriteRenderer> ().enabled == false) {
					for (int w = x; w > 0; w--) {

							dots [w].gameObject.GetComponent<SpriteRenderer> ().enabled = true;

					}
				}

			}
		}
	}
}
