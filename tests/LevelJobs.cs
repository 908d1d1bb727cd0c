/*
 * Drives level scenes through the Play helpers and checks the in-level rules: tries, coins, timer,
 * shooting, collisions, game over and video offers, the idle gesture, dot hiding and camera mode.
 * Each Level call rewrites the prefs file and restarts, so no test inherits progress. Do returns
 * the printed sound, buzz, ad and animator lines, and drags are world offsets from the ball at the
 * origin.
 */
using UnityEngine;
using Xunit;

public class LevelJobs : Play
{
	[Fact]
	public void ALevelStartsWithTriesCoinsTimerBallAndNoDots()
	{
		// The prefs set the coin count and the ball sprite; tries, timer and label show a fresh
		// level 2.
		Level(2, "stars=7", "ballnumber=4");

		Assert.Equal("Try: 10", Text("Try Text"));
		Assert.Equal("7 coins", Text("Coins Text"));
		Assert.Equal("180s", Text("Timer Text"));
		Assert.Equal("ball 4", Sprite("Ball"));
		Assert.Equal("2", Text("Level Label"));
		Assert.False(Shown("Trajectory Dots"));
	}

	[Fact]
	public void AimingCostsATryAndShowsDotsOnThePredictedPath()
	{
		Level(1);
		// Pressing alone already spends a try, 10 to 9, and switches the face to an aiming sprite.
		Do("press 0 0");
		Assert.Equal("Try: 9", Text("Try Text"));
		Assert.Contains(Sprite("Smyle"), new[] { "face 0", "face 1" });

		Do("drag -2 -1");
		for (int i = 0; i < 5; i++)
		{
			// Dot i sits at physics step 5i+3 of 0.02 s, so dot 0 is at 0.06 s and dot 4 at 0.46
			// s; the drag (-2, -1) gives a launch velocity of (10, 5), the drag reversed and
			// scaled by 5, so dot 0 lands near (0.6, 0.28).
			float t = 0.02f * (5 * i + 3);
			Near(10 * t, 5 * t - 9.81f / 2 * t * t, Position("Dot (" + i + ")"));
		}
		Assert.True(Shown("Dot (4)"));
	}

	[Fact]
	public void ReleasingShootsTheBallAwayFromTheFinger()
	{
		Level(1);
		Do("press 0 0", "drag -2 -1", "release");

		Assert.Equal(10, Body.velocity.x, 3);
		// The velocity is read after one 0.02 s step, so y has already lost 9.81 × 0.02 to
		// gravity.
		Assert.Equal(5 - 9.81f * 0.02f, Body.velocity.y, 3);
		Assert.Contains(Sprite("Smyle"), new[] { "face 2", "face 3", "face 4", "face 5" });
		Do("wait 0.5");
		Assert.True(Position("Ball").x > 4);
	}

	[Fact]
	public void TheLastTryEndsAiming()
	{
		Level(1);
		UseTries(10);
		Assert.Equal("ENDED: 0", Text("Try Text"));
		Assert.Equal(Color.red, Obj("Try Text").GetComponent<UnityEngine.UI.Text>().color);

		// With no tries left, aiming keeps the count at 0 and draws no dots.
		Do("press 0 0", "drag -2 -1");
		Assert.Equal(0, StaticHelper.helths);
		Assert.False(Shown("Trajectory Dots"));
	}

	[Fact]
	public void TheTimerCountsDownToGameOver()
	{
		Level(1);
		Do("wait 1");
		Assert.Equal("179s", Text("Timer Text"));

		// 1 + 179.1 seconds passes the 180-second limit; the end panel follows 2 seconds after the
		// game-over face.
		Do("wait 179.1");
		Assert.Equal("face game over", Sprite("Smyle"));
		Do("wait 2");
		Assert.True(Shown("Level End Panel"));
	}

	[Fact]
	public void CollisionsWithEnemyGroundAndFinish()
	{
		Level(1);
		string output = Do("hit enemy");
		Assert.Contains("sound: lose at 1", output);
		Assert.Contains("buzz 50", output);
		Assert.True(trajectoryScript.isCollisionGameOverOrFinish);

		Level(1);
		Do("wait 37");
		output = Do("hit Finish");
		Assert.Contains("sound: win at 1", output);
		// The saved best is the elapsed time, 180 minus the remaining timer, truncated, here about
		// 37; level 1 is stored as reached.
		Assert.Equal((int)(180 - Game.schotchic), PlayerPrefs.GetInt("schotchicSave1"));
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.False(Shown("Level End Panel"));
		Do("wait 2");
		Assert.Null(Obj("Ball"));
		Assert.True(Shown("Level End Panel"));
	}

	[Fact]
	public void ACoinIsTakenAndSaved()
	{
		Level(1, "stars=4");
		// Taking a coin hides it, saves stars 4 + 1 = 5 and updates the label.
		Assert.Contains("sound: coin at 1", Do("coin"));

		Assert.False(Shown("Coin 0"));
		Assert.Contains("stars=5", SavedPrefs);
		Assert.Equal("5 coins", Text("Coins Text"));
	}

	[Fact]
	public void GameOverClosesTheLevelOrOffersMoreTries()
	{
		Level(1);
		Do("hit enemy");
		Assert.Equal("face game over", Sprite("Smyle"));
		Do("wait 2");
		Assert.True(Shown("Level End Panel"));
		Assert.False(Shown("Ads Panel"));

		// With no tries left, a game over shows the video offer instead of the end panel.
		Level(1);
		UseTries(10);
		Do("hit enemy");
		Assert.True(Shown("Ads Panel"));
		Assert.False(Shown("Level End Panel"));
	}

	[Fact]
	public void MoreTriesFromAVideoOrTheLevelCloses()
	{
		Level(1);
		UseTries(10);
		Do("hit enemy");
		// Yes grants 3 tries, turns the label white again and lets aiming resume, while the timer
		// keeps its elapsed time.
		Assert.Contains("ad: rewardedVideo shown", Do("click trajectoryScript.Yes"));
		Assert.Equal("Try: 3", Text("Try Text"));
		Assert.Equal(Color.white, Obj("Try Text").GetComponent<UnityEngine.UI.Text>().color);
		Assert.False(Shown("Ads Panel"));
		Do("wait 1", "press 0 0", "drag -2 -1");
		Assert.Equal("Try: 2", Text("Try Text"));
		Assert.True(Shown("Trajectory Dots"));
		Assert.NotEqual("180s", Text("Timer Text"));

		Level(1);
		UseTries(10);
		Do("hit enemy", "click trajectoryScript.No");
		Assert.True(Shown("Level End Panel"));
		Assert.Null(Obj("Ball"));

		Level(1);
		Do("click trajectoryScript.ExitToMenu");
		Assert.True(Shown("Level End Panel"));
	}

	[Fact]
	public void AnIdleBallShowsTheHelpGestureOrEndsTheGame()
	{
		Level(1);
		// The help gesture starts between 2.9 and 3.1 idle seconds; with no tries left, 5.1 idle
		// seconds end the game.
		Assert.DoesNotContain("Inactive = True", Do("wait 2.9"));
		Assert.Contains("animator: Help Gesture Inactive = True", Do("wait 0.2"));

		Level(1);
		UseTries(10);
		Assert.Contains("sound: lose at 1", Do("wait 5.1"));
		Assert.Equal("face game over", Sprite("Smyle"));
	}

	[Fact]
	public void AnObstacleHidesTheDotsPastIt()
	{
		Level(1);
		// An obstacle at dot 2 keeps that dot but hides the later ones until they are reported
		// clear.
		Do("press 0 0", "drag -2 -1", "dot 2 in");
		Assert.True(Obj("Dot (2)").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Obj("Dot (3)").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Obj("Dot (4)").GetComponent<SpriteRenderer>().enabled);

		Do("dot 3 out", "dot 4 out");
		Assert.True(Obj("Dot (3)").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Obj("Dot (4)").GetComponent<SpriteRenderer>().enabled);
	}

	[Fact]
	public void CameraModePansAndZoomsAndFreezesTheBall()
	{
		Level(1);
		// Camera mode buzzes 35 ms; a drag then moves the camera by minus the drag, ending at (-3,
		// -0.25), spends no try and stops the ball simulating.
		Assert.Contains("buzz 35", Do("click TransformCamera.ButtonCamera"));
		Do("press 0 0", "drag 2 1");
		Assert.Equal("Try: 10", Text("Try Text"));
		Assert.False(Body.simulated);
		Near(-3, -0.25f, Position("Main Camera"));

		Do("release", "touch 800 500 1100 500", "touch 750 500 1150 500");
		// Fingers 300 px apart spreading to 400 px scale size 8 by 300/400, giving 6.
		Assert.Equal(6, Camera.main.orthographicSize, 3);

		Do("touch", "click TransformCamera.ButtonCamera");
		Assert.Equal(8, Camera.main.orthographicSize);
		Do("press 0 0", "drag -2 -1", "release");
		Assert.Equal(10, Body.velocity.x, 3);

		// With mid-flight grabbing off, the inspector's default, the ball flies after camera mode too.
		Level(1);
		Game.grabWhileMoving = false;
		Do("click TransformCamera.ButtonCamera", "click TransformCamera.ButtonCamera");
		Do("press 0 0", "drag -2 -1", "release", "wait 0.5");
		Assert.Equal(5.2, Position("Ball").x, 1);
	}

	[Fact]
	public void TheCameraFollowsTheBallOutsideCameraMode()
	{
		Level(1);
		// Camera mode holds the camera still; leaving it, the camera settles at the ball plus (-1,
		// 0.75).
		Do("press 0 0", "drag -2 -1", "release", "wait 0.4", "hit ground", "click TransformCamera.ButtonCamera");
		Vector3 ball = Position("Ball"), camera = Position("Main Camera");
		Do("wait 1");
		Near(camera.x, camera.y, Position("Main Camera"));

		Do("click TransformCamera.ButtonCamera", "wait 1");
		Near(ball.x - 1, ball.y + 0.75f, Position("Main Camera"));
	}

	[Fact]
	public void FacesAndBlickFollowTheBallAndBlickGoesWhenPlayEnds()
	{
		Level(1);
		Do("press 0 0", "drag -2 -1", "release", "wait 0.3");
		Vector3 ball = Position("Ball");
		// Smyle sits on the ball and Blick at (0.2, 0.2) from it; a finish destroys Blick.
		Near(ball.x, ball.y, Position("Smyle"));
		Near(ball.x + 0.2f, ball.y + 0.2f, Position("Blick"));

		Do("hit Finish");
		Assert.Null(Obj("Blick"));
	}
}
