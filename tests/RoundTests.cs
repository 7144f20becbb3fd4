/*
 * Plays rounds in the Game scene and checks obstacle scrolling, the laser and animator, pause and
 * resume, the finish screen and the mission chain. Each test starts from Play, which leaves one
 * second of a round run, and GameController.Instance is read again after each scene load. The
 * Round helper ends a round with set coin and meteor counts and restarts from the finish screen,
 * so mission progress carries from round to round through PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : TestScene
{
	//The obstacles in use, coins left out
	private static List<Transform> Placed(Transform pool)
	{
		// Coins are skipped so that only the obstacles in use are counted.
		return Enumerable.Range(0, pool.childCount).Select(pool.GetChild).Where(obj => obj.gameObject.activeSelf && !obj.name.StartsWith("Coins")).ToList();
	}

	[Fact]
	public void ObstaclesComeFromThePoolsAndScrollOnlyWhileTheRoundRuns()
	{
		Play();
		Transform obstacles = Find<ObstaclesController>().transform;
		// The pool holds at least 42 children, but only one is placed at the start of the round.
		Assert.True(obstacles.childCount >= 42);
		Assert.Single(Placed(obstacles));

		float start = obstacles.position.y;
		Host.Run(6);
		// Six seconds of play should lower the obstacle parent by 0.08 × 6 × 32 = 15.36 units,
		// checked to three decimals.
		Assert.Equal(start - 0.08f * 6 * 32, obstacles.position.y, 3);
		Assert.True(Placed(obstacles).Count > 1);

		GameController.Instance.GameOver();
		float stopped = obstacles.position.y;
		int count = Placed(obstacles).Count;
		Host.Run(6);
		// After GameOver the parent stops moving and no new obstacles are placed.
		Assert.Equal(stopped, obstacles.position.y);
		Assert.Equal(count, Placed(obstacles).Count);
	}

	[Fact]
	public void LaserCyclesAndTheAnimatorStandsStillWhilePaused()
	{
		GameController game = Play();
		GameObject laser = new GameObject("Laser");
		BoxCollider2D collider = laser.AddComponent<BoxCollider2D>();
		Animator animator = laser.AddComponent<Animator>();
		GameObject beam = new GameObject("Beam");
		beam.transform.parent = laser.transform;
		ParticleSystem particles = beam.AddComponent<ParticleSystem>();
		laser.AddComponent<ObstacleLaser>();
		laser.AddComponent<ObstacleAnimator>();

		HashSet<bool> seen = new HashSet<bool>();
		// 101 frames are enough to see the collider both on and off, and the beam emits only while
		// the collider is on.
		for(int i=0; i<101; i++)
		{
			Host.Frame();
			Assert.Equal(collider.enabled, particles.enableEmission);
			seen.Add(collider.enabled);
		}
		Assert.Equal(2, seen.Count);
		Assert.Equal(0.8f, animator.speed);

		game.ButtonPause();
		Host.Frame();
		// Pausing drops the animator from 0.8 to 0.
		Assert.Equal(0, animator.speed);
	}

	[Fact]
	public void PauseStopsTheRoundResumeGoesOnAndBackReturnsToTheMenu()
	{
		GameController game = Play();
		AudioSource rocket = AudioController.Instance.rocketSource;
		Assert.True(rocket.isPlaying);

		game.ButtonPause();
		int points = game.points;
		Host.Run(1);
		Assert.True(Shown<MenuPause>());
		Assert.False(rocket.isPlaying);
		// While paused, no points are added and the rocket sound stops.
		Assert.Equal(points, game.points);

		Find<MenuPause>().ButtonResume();
		Host.Run(1);
		Assert.False(Shown<MenuPause>());
		Assert.True(rocket.isPlaying);
		// One more second of play after resume adds 10 points.
		Assert.Equal(points + 10, game.points);

		game.ButtonPause();
		Find<MenuPause>().ButtonBack();
		Host.Run(1);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(Shown<MenuStart>());
		Assert.Equal(1, Time.timeScale);
		Assert.False(rocket.isPlaying);
	}

	[Fact]
	public void FinishShowsScoreAndBestThenRestartsOnTheNextMissionOrGoesToTheMenu()
	{
		GameController game = Play();
		game.matchCoins = 4;
		game.GameOver();
		Host.Run(1);
		Assert.True(Shown<MenuFinish>());
		// A one-second round scores 10, which is also the best, and the coin count shows the 4
		// coins set before GameOver.
		Assert.Equal(new[] { "10", "10", "4" }, new[] { Text("Score"), Text("Best"), Text("Coins") });
		Assert.Equal("Play a round", Text("MissionComplete"));

		Find<MenuFinish>().ButtonRestart();
		Host.Run(0.5f);
		Assert.Equal("Game", Application.loadedLevelName);
		// Completing the first mission moves the restarted round to mission 2 of 13.
		Assert.Equal("MISSION 2/13", Text("MissionTitle"));

		GameController.Instance.GameOver();
		Host.Run(1);
		// Half a second scores 5, which leaves the best at 10.
		Assert.Equal(new[] { "5", "10" }, new[] { Text("Score"), Text("Best") });
		Assert.False(Shown("MissionComplete"));

		Find<MenuFinish>().ButtonMenu();
		Host.Run(1);
		Assert.True(Shown<MenuStart>());
	}

	//A round that ends with these coins and meteors, then the finish screen's restart
	private static void Round(int coins, int meteors, bool complete)
	{
		GameController.Instance.matchCoins = coins;
		GameController.Instance.obstacleMeteor = meteors;
		GameController.Instance.GameOver();
		Host.Run(1);
		Assert.Equal(complete, Shown("MissionComplete"));

		Find<MenuFinish>().ButtonRestart();
		Host.Run(1);
	}

	[Fact]
	public void MissionsAddUpAllKindsCountOneKindsPerRoundAndEndWithTheAllDoneLabel()
	{
		// Set before Play so that the round starts on mission 3.
		PlayerPrefs.SetInt("missionId", 3);
		Play();
		Assert.Equal("Collect 5 coins in all", Text("MissionLabel"));

		Round(3, 0, false);
		Assert.Equal(3, PlayerPrefs.GetInt("missionGoal"));
		// 3 of 5 coins are counted in total, so 2 remain.
		Assert.Equal("2 TO NEXT", Text("MissionCount"));

		Round(2, 0, true);
		Assert.Equal(4, PlayerPrefs.GetInt("missionId"));
		Assert.Equal("Collect 3 coins in one round", Text("MissionLabel"));

		Round(2, 0, false);
		Round(2, 0, false);
		// A per-round mission does not add up two rounds of 2: the count stays at 3.
		Assert.Equal("3 TO NEXT", Text("MissionCount"));
		Round(3, 0, true);
		Assert.Equal(5, PlayerPrefs.GetInt("missionId"));

		// Setting now to 12 and calling NextMission moves straight to the last mission, which two
		// meteors complete.
		MissionController.Instance.now = 12;
		MissionController.Instance.NextMission();
		Round(0, 2, true);
		Assert.Equal("All completed missions", Text("MissionTitle"));
		Assert.False(Shown("MissionBg"));
		// After the last mission the title shows that all are completed, the mission panel is
		// hidden and achievement 15 is reported.
		Assert.Contains(15, GameCenter.Instance.achievements);
	}
}
