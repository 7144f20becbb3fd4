// Service stand-ins: the analytics service (GAController), the platform's game service (GameCenter)
// and the ad service (AdService) are not rebuilt. They print what they are asked to do; a rewarded
// video is always ready and plays to the end at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GAController
{
	public static GAController Instance = new GAController();

	public void Click(string action)
	{
		Debug.Log("Analytics: " + action);
	}

	public void Click(string action, int value)
	{
		Debug.Log("Analytics: " + action + " " + value);
	}
}

public class GameCenter
{
	public static GameCenter Instance = new GameCenter();

	public bool signedIn = true;
	public List<int> achievements = new List<int>();

	public void ShowLeaderboard()
	{
		Debug.Log("GameCenter: leaderboard opened");
	}

	public void ShowAchievements()
	{
		Debug.Log("GameCenter: achievements opened");
	}

	public void SetAchievements(int id)
	{
		achievements.Add(id);
		Debug.Log("GameCenter: achievement " + id);
	}

	public void Logout()
	{
		signedIn = false;
		Debug.Log("GameCenter: signed out");
	}
}

public static class AdService
{
	public static bool IsRewardedReady()
	{
		return true;
	}

	public static void ShowRewarded(Action<bool> finished)
	{
		Debug.Log("Ad: rewarded video played");
		finished(true);
	}
}
