using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Level1 as the example builds it, driven by the example's commands through the frame loop.
/// </summary>
public class LevelTests
{
	public LevelTests()
	{
		// The statics outlive a scene load, so each test resets them. A time scale left at 0 would
		// freeze every later test.
		Time.timeScale = 1;
		MainGameController.TotalCoinScore = 0;
		MainGameController.ShowInterstitialAds = false;
		Scenes.Register();
		Application.LoadLevel("Level1");
		// Six frames let every script start before a test begins.
		Do("wait 0.1");
	}

	static void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Run(line);
		}
	}

	static GameObject Find(string name)
	{
		return Program.Find(name);
	}

	static bool InScene(string name)
	{
		return Engine.Objects.Any(obj => obj.name == name);
	}

	static Vector2 Velocity(string name)
	{
		return Find(name).GetComponent<Rigidbody2D>().velocity;
	}

	static void SetVelocity(string name, float x, float y)
	{
		Find(name).GetComponent<Rigidbody2D>().velocity = new Vector2(x, y);
	}

	static string Digits(string name)
	{
		LifeUIController two = Find(name).GetComponent<LifeUIController>();
		Image[] images = two != null ? new[] { two.n0, two.n1 } : Find(name).GetComponent<CoinUIController>().numbers;
		return Program.Digits(images);
	}

	static string Clock(string name)
	{
		return Find(name).GetComponent<TimerUIController>().text.text;
	}

	static bool Active(string name)
	{
		return Find(name).activeInHierarchy;
	}

	[Fact]
	public void WalkingRampsUpInTheFacingDirectionAndReleaseStops()
	{
		Do("press RightArrow");
		// The first frame gives half the walking speed, and a second later it is 7.
		Assert.Equal(3.5f, Velocity("Player").x);
		Do("wait 1");
		Assert.Equal(7f, Velocity("Player").x);
		Do("release RightArrow");
		Assert.Equal(0f, Velocity("Player").x);
		Do("send Player PressDownMoveLeft", "wait 0.1");
		Assert.Equal(-4f, Velocity("Player").x);
		Do("send Player PressUpMoveLeft");
		Assert.Equal(0f, Velocity("Player").x);
	}

	[Fact]
	public void JumpGivesOneDoubleJumpPerLandingAndLandingResumesWalking()
	{
		Animator animator = Find("Player").GetComponent<Animator>();
		Do("press RightArrow", "press Space");
		Assert.Equal(10f, Velocity("Player").y);
		// Zeroing the velocity shows that the next jump pushes 10 of its own.
		SetVelocity("Player", 0, 0);
		Do("send Player PressDownButtonA");
		Assert.Equal(10f, Velocity("Player").y);
		SetVelocity("Player", 0, 0);
		// A third jump in the air adds nothing.
		Do("press Space", "wait 0.2");
		Assert.Equal(0f, Velocity("Player").y);
		Assert.False(animator.GetBool("bWalk"));
		// Landing while RightArrow is still held restarts the walk.
		Do("hit Player Floor");
		Assert.False(animator.GetBool("bJump"));
		Assert.True(animator.GetBool("bWalk"));
		Assert.Equal(3.5f, Velocity("Player").x);
		Do("press Space");
		Assert.Equal(10f, Velocity("Player").y);
	}

	[Fact]
	public void ShootingSpendsAmmoAndTheBulletGoesOnFirstContact()
	{
		Find("Player").transform.position = new Vector3(0, 2, 0);
		Do("press Return", "wait 0.1");
		GameObject bullet = Find("BulletShoot(Clone)");
		// The shot appears 1.5 ahead of the player at x 0 and flies level at 20. Facing left
		// reverses both.
		Assert.Equal(1.5f, bullet.transform.position.x);
		Assert.Equal(20f, Velocity(bullet.name).x);
		Assert.Equal(0f, Velocity(bullet.name).y);
		Assert.Equal(4, MainGameController.TotalBulletAmount);
		Assert.Equal("04", Digits("Bullets"));
		Do("touch BulletShoot(Clone) Wall");
		Assert.False(InScene("BulletShoot(Clone)"));
		Do("send Player PressDownMoveLeft", "send Player PressButtonB");
		Assert.Equal(-1.5f, Find("BulletShoot(Clone)").transform.position.x);
		Assert.Equal(-20f, Velocity("BulletShoot(Clone)").x);
	}

	[Fact]
	public void EnemyCostsALifeAndWaterEndsTheGame()
	{
		SpriteRenderer sprite = Find("Player").GetComponent<SpriteRenderer>();
		Do("touch Player Enemy1");
		Assert.Equal(2, MainGameController.TotalHealthStat);
		// Alpha 0.5 marks the time after a hit; it is back to 1 within 1.1 s.
		Assert.Equal(0.5f, sprite.color.a);
		Do("wait 1.1");
		Assert.Equal(1f, sprite.color.a);
		Assert.Equal("02", Digits("Life"));
		// Water takes every remaining life at once.
		Do("touch Player Water", "wait 0.6");
		Assert.Equal(0, MainGameController.TotalHealthStat);
		Assert.True(MainGameController.GameOver);
	}

	[Fact]
	public void EnemiesPatrolTurnAndFallToDeath()
	{
		Assert.Equal(-2f, Velocity("Enemy1").x);
		Assert.Equal(2f, Velocity("Enemy4").x);
		Find("Enemy1").transform.position = new Vector3(0, 3, 0);
		Find("Enemy4").transform.position = new Vector3(0, 3, 0);
		// Touching the player does not turn an enemy; a wall does.
		Do("touch Enemy1 Floor", "touch Enemy1 Player", "wait 0.1");
		Assert.Equal(-2f, Velocity("Enemy1").x);
		Assert.Equal(0f, Velocity("Enemy1").y);
		Do("touch Enemy1 Wall", "wait 0.1");
		Assert.Equal(2f, Velocity("Enemy1").x);
		Do("touch Enemy4 Floor", "wait 0.1");
		Assert.Equal(-2f, Velocity("Enemy4").x);
		Assert.Equal(0f, Velocity("Enemy4").y);
		// DeathFloor removes the enemy after about two seconds: it is still there at 1.9 s and
		// gone by 2.1 s.
		Do("touch Enemy4 DeathFloor", "wait 1.9");
		Assert.True(InScene("Enemy4"));
		Do("wait 0.2");
		Assert.False(InScene("Enemy4"));
	}

	[Fact]
	public void AShotEnemyStopsBecomesATriggerAndGoes()
	{
		Do("press Return", "touch BulletShoot(Clone) Enemy1");
		// A shot enemy's collider becomes a trigger, and an enemy stopped by hand stays stopped.
		Assert.True(Find("Enemy1").GetComponent<BoxCollider2D>().isTrigger);
		SetVelocity("Enemy1", 0, 0);
		Do("wait 0.2");
		Assert.Equal(0f, Velocity("Enemy1").x);
		Do("wait 1.7");
		Assert.True(InScene("Enemy1"));
		Do("wait 0.2");
		Assert.False(InScene("Enemy1"));
	}

	[Fact]
	public void StompHidesTheEnemyAndItGoesHalfASecondLater()
	{
		Do("touch PlayerFoot Enemy1Head");
		Assert.False(Find("Enemy1").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("Enemy1").GetComponent<BoxCollider2D>().enabled);
		Assert.False(Find("Enemy1Head").GetComponent<BoxCollider2D>().enabled);
		// With its collider off, the stomped enemy costs no life. It goes between 0.4 and 0.6 s
		// after the stomp.
		Do("touch Player Enemy1", "wait 0.4");
		Assert.Equal(3, MainGameController.TotalHealthStat);
		Assert.True(InScene("Enemy1"));
		Do("wait 0.2");
		Assert.False(InScene("Enemy1"));
	}

	[Fact]
	public void HeartAddsALifeShowsItsParticleAndGoes()
	{
		Do("touch Player Heart", "wait 0.6");
		Assert.Equal("04", Digits("Life"));
		Assert.True(Active("HeartParticle"));
		Assert.False(InScene("Heart"));
	}

	[Fact]
	public void HudShowsTheCountersAndTheClockRunsOutToGameOver()
	{
		Assert.Equal("03", Digits("Life"));
		Assert.Equal("05", Digits("Bullets"));
		Assert.Equal("01:20", Clock("Clock"));
		// Coins are padded to four digits, and the clock loses one second per second.
		Do("set MainGameController TotalCoinScore 7", "wait 1");
		Assert.Equal("0007", Digits("Coins"));
		Assert.Equal("01:19", Clock("Clock"));
		// From a timer of 2, the game is still running after one second and over at zero.
		Do("set MainGameController gameTimer 2", "wait 1");
		Assert.False(MainGameController.GameOver);
		Do("wait 1");
		Assert.Equal("00:00", Clock("Clock"));
		Assert.True(MainGameController.GameOver);
	}

	[Fact]
	public void GameOverPanelShowsNoStarCountsCoinsAndShowsTheButtons()
	{
		// At 30 coins the panel shows no star, at 60 it shows three. The clock stops at game over,
		// so the panel reads 01:20.
		Do("set MainGameController TotalCoinScore 30", "set MainGameController GameOver true", "wait 3");
		Assert.True(Active("TxtLevelFailed"));
		Assert.False(Active("TxtLevelCompleted"));
		Assert.False(Active("Star1") || Active("Star2") || Active("Star3"));
		Assert.Equal("0030", Digits("GameOverCoins"));
		Assert.Equal("01:20", Clock("GameOverClock"));
		Assert.True(Active("HomeButton") && Active("ReplayButton") && Active("PlayButton"));
	}

	[Fact]
	public void LevelCompletedPanelShowsThreeStarsCoinsAndButtonsThenAds()
	{
		// The ads flag rises between 4.5 and 5 s after completion.
		Do("set MainGameController TotalCoinScore 60", "set MainGameController GameCompleted true", "wait 4.5");
		Assert.True(Active("TxtLevelCompleted"));
		Assert.False(Active("TxtLevelFailed"));
		Assert.True(Active("Star1") && Active("Star2") && Active("Star3"));
		Assert.Equal("GameCompletedMusic", Find("AudioMusic").GetComponent<AudioSource>().clip.name);
		Assert.Equal("0060", Digits("GameOverCoins"));
		Assert.True(Active("HomeButton") && Active("ReplayButton") && Active("PlayButton"));
		Assert.False(MainGameController.ShowInterstitialAds);
		Do("wait 0.5");
		Assert.True(MainGameController.ShowInterstitialAds);
	}

	[Fact]
	public void PauseStopsTheClockAndResumeRestartsIt()
	{
		// While paused, two seconds pass without the clock moving.
		Do("send MainGameController PauseGame", "wait 2");
		Assert.Equal("01:20", Clock("Clock"));
		Do("send MainGameController ResumeGame", "wait 1");
		Assert.Equal("01:19", Clock("Clock"));
	}

	[Fact]
	public void ReplayRebuildsTheLevelAndQuitGoesToTheStartScene()
	{
		GameObject player = Find("Player");
		Do("touch Player Enemy1", "press Return", "set MainGameController TotalCoinScore 30", "set MainGameController GameOver true");
		Do("send MainGameController ReplayGame");
		// Replay builds new objects and resets the counters, game over included.
		Assert.NotSame(player, Find("Player"));
		Assert.Equal(0, MainGameController.TotalCoinScore);
		Assert.Equal(3, MainGameController.TotalHealthStat);
		Assert.Equal(5, MainGameController.TotalBulletAmount);
		Assert.False(MainGameController.GameOver);
		Do("send MainGameController PauseGame", "send MainGameController QuitGame");
		// Quitting from pause gives the time scale 1 back.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("StartGameScene", Application.loadedLevelName);
	}

	[Fact]
	public void LevelMenuWritesUnlockAllEachFrameAndGoesToTheLevel()
	{
		// The start scene writes UnlockAll every frame, so the pref follows each set on the next
		// frame.
		Application.LoadLevel(0);
		Do("set LevelController unlockAll true");
		Assert.Equal("true", PlayerPrefs.GetString("UnlockAll"));
		Do("set LevelController unlockAll false");
		Assert.Equal("false", PlayerPrefs.GetString("UnlockAll"));
		Do("send LevelController GotoScene Level1");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void CountersAreClampedAndNoShotWithoutAmmo()
	{
		// Health is held to 0 to 100, coins to 0 to 9999, and bullets to 0 to 99.
		MainGameController.TotalHealthStat = 150;
		Assert.Equal(100, MainGameController.TotalHealthStat);
		MainGameController.TotalHealthStat = -1;
		Assert.Equal(0, MainGameController.TotalHealthStat);
		MainGameController.TotalCoinScore = 12000;
		Assert.Equal(9999, MainGameController.TotalCoinScore);
		MainGameController.TotalCoinScore = -1;
		Assert.Equal(0, MainGameController.TotalCoinScore);
		MainGameController.TotalBulletAmount = 120;
		Assert.Equal(99, MainGameController.TotalBulletAmount);
		MainGameController.TotalBulletAmount = -1;
		Assert.Equal(0, MainGameController.TotalBulletAmount);
		// With no bullets, Return spawns nothing.
		Do("press Return");
		Assert.False(InScene("BulletShoot(Clone)"));
	}

	[Fact]
	public void DamageIsIgnoredDuringTheSafeTimeOnly()
	{
		// A second hit in the same frame costs nothing; one 0.3 s later costs a life.
		Do("touch Player Enemy1", "touch Player Enemy4");
		Assert.Equal(2, MainGameController.TotalHealthStat);
		Do("wait 0.3", "touch Player Enemy4");
		Assert.Equal(1, MainGameController.TotalHealthStat);
	}

	[Fact]
	public void DisplaysPadTheirDigits()
	{
		LifeUIController life = Find("Life").GetComponent<LifeUIController>();
		// Short values are padded with zeros. A value with too many digits leaves the display as
		// it was.
		life.SetValue("7");
		Assert.Equal("07", Digits("Life"));
		life.SetValue("123");
		Assert.Equal("07", Digits("Life"));
		Find("Coins").GetComponent<CoinUIController>().SetValue("42");
		Assert.Equal("0042", Digits("Coins"));
	}

	[Fact]
	public void ClockShowsHoursAndALargeCountUpAnimatesTheLastSixty()
	{
		// After one second, 3601 reads as a full hour: "01:00:00".
		Do("set MainGameController gameTimer 3601", "wait 1");
		Assert.Equal("01:00:00", Clock("Clock"));
		// Only the last 60 coins are counted up: half a second in, 250 reads 191, and 1.1 s later
		// it reads 250.
		Do("set MainGameController TotalCoinScore 250", "set MainGameController GameOver true", "wait 0.5");
		Assert.Equal("0191", Digits("GameOverCoins"));
		Do("wait 1.1");
		Assert.Equal("0250", Digits("GameOverCoins"));
	}
}
