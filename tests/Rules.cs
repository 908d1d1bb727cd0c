/*
 * Checks boundary rules: saving best times and levels, the cap on won balls, ground impact tiers,
 * the minimum drag, camera bounds and the time limit on the video offer.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Rules : Play
{
	[Fact]
	public void TheBestTimeIsKeptOnlyWhenBeatenAndTheLevelNeverLowered()
	{
		Level(1, "schotchicSave1=20", "level=2");
		// A finish near 37 s keeps a best of 20 and level 2; against a best of 50 it saves about
		// 37.
		Do("wait 37", "hit Finish");
		Assert.Equal(20, PlayerPrefs.GetInt("schotchicSave1"));
		Assert.Equal(2, PlayerPrefs.GetInt("level"));

		Level(1, "schotchicSave1=50");
		Do("wait 37", "hit Finish");
		Assert.InRange(PlayerPrefs.GetInt("schotchicSave1"), 36, 38);
	}

	[Fact]
	public void WonBallsStopAtTheTwentyFourthBall()
	{
		Start("stars=10", "wined_balls=23");
		UnityEngine.Random.InitState(1);
		// At 23 won balls a paid win still costs 10 coins but adds no ball.
		Do("click PanelHelper.GetBallMethed 1");
		Assert.Equal(23, PlayerPrefs.GetInt("wined_balls"));
		Assert.Equal(0, PlayerPrefs.GetInt("stars"));

		UnityEngine.Random.InitState(1);
		Do("click PanelHelper.GetBallMethed 2");
		Assert.Equal(23, PlayerPrefs.GetInt("wined_balls"));
		Assert.Equal("ball 23", Obj("Won Ball").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void TheGroundSoundsAndBuzzesByImpactSpeed()
	{
		Level(1);
		Assert.DoesNotContain("kick", Do("hit ground 1"));
		// Impact speed picks the tier: 1 is silent, 5 gives 25 ms and 0.3, 10 gives 35 and 0.6, 30
		// gives 50 and 1.
		Assert.Matches("buzz 25\\s+sound: kick at 0.3", Do("hit ground 5"));
		Assert.Matches("buzz 35\\s+sound: kick at 0.6", Do("hit ground 10"));
		Assert.Matches("buzz 50\\s+sound: kick at 1", Do("hit ground 30"));
	}

	[Fact]
	public void ReleasingNearTheBallShootsNothing()
	{
		Level(1);
		// A drag about 0.28 long neither draws dots nor shoots; about 0.35 draws them.
		Do("press 0 0", "drag -0.2 -0.2");
		Assert.False(Shown("Trajectory Dots"));
		Do("release", "wait 0.2");
		Assert.Equal(Vector2.zero, Body.velocity);
		Near(0, 0, Position("Ball"));

		Do("press 0 0", "drag -0.25 -0.25");
		Assert.True(Shown("Trajectory Dots"));
	}

	[Fact]
	public void TheCameraPansAndZoomsWithinItsBounds()
	{
		Level(1);
		Do("click TransformCamera.ButtonCamera", "press 0 0", "drag -40 -60", "release");
		// The camera stays within x -10 to 15 and y -13 to 50, its size within 5 to 16.
		Near(15, 50, Position("Main Camera"));
		Do("press 0 0", "drag 60 80", "release");
		Near(-10, -13, Position("Main Camera"));

		Do("touch 900 500 1000 500", "touch 100 500 1800 500");
		Assert.Equal(5, Camera.main.orthographicSize);
		Do("touch 900 500 1000 500");
		Assert.Equal(16, Camera.main.orthographicSize);
	}

	[Fact]
	public void MoreTriesAreOfferedOnlyWithNoTriesLeftAndOverFourteenSeconds()
	{
		Level(1);
		UseTries(9);
		// About 13.5 s remain at the hit, under 14, so no offer appears.
		Do("press 0 0", "drag -2 -1", "release", "wait 166.5", "hit enemy");
		Assert.False(Shown("Ads Panel"));
		Do("wait 2");
		Assert.True(Shown("Level End Panel"));
	}
}
