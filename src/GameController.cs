/*
 * Runs one round of play. Start starts it and the rocket sound, and Update adds unpaused time and
 * turns it into points. ButtonPause stops game time and shows the pause menu. GameOver adds the
 * round's coins to the saved total, raises the highscore if it was beaten, saves, sends mission
 * progress, and then shows the finish menu with the points.
 */
using UnityEngine;

public class GameController : MonoBehaviour 
{
	
	#region Instance
	public static GameController Instance;
	#endregion
	
	#region Public Vars
	public MenuPause menuPause;
	public MenuFinish menuFinish;
	#endregion
	
	#region Round
	[HideInInspector]
	public bool StartGame;
	[HideInInspector]
	public bool isPaused;
	[HideInInspector]
	public int points;
	[HideInInspector]
	public float time;
	
	//Filled by the rocket's collisions
	public int matchCoins;
	public int obstacleLaser;
	public int obstacleSatellite;
	public int obstacleMeteor;
	#endregion
	
	//------------------------------------------------------------------  
	void Awake()
	{
		// The assignment overwrites any earlier value, so Instance points at the last
		// GameController to wake.
		Instance = this;
	}
	
	//------------------------------------------------------------------  
	void Start()
	{
		//Begin the round
		//--------------------
		StartGame = true;
		AudioController.Instance.SoundRocket(true);
		//--------------------
	}
	
	//------------------------------------------------------------------  
	void Update()
	{
		//Points are the tenths of a second flown
		//--------------------
		if(StartGame && !isPaused)
		{
			time 	+= Time.deltaTime;
			// The cast truncates toward zero, so 2.37 seconds gives 23 points.
			points 	= (int)(time * 10);
		}
		//--------------------
	}
	
	//------------------------------------------------------------------  
	public void ButtonPause()
	{
		//Pause
		StartGame 		= false;
		isPaused 		= true;
		// At a time scale of zero, Time.deltaTime reads zero, so game time stops advancing.
		Time.timeScale 	= 0;
		
		//Turn the rocket off
		AudioController.Instance.SoundRocket(false);
		
		//Show the pause menu
		menuPause.gameObject.SetActive(true);
	}
	
	//------------------------------------------------------------------  
	public void GameOver()
	{
		//End the round
		//--------------------
		StartGame = false;
		AudioController.Instance.SoundRocket(false);
		//--------------------
		
		//Keep the coins and the best score
		//--------------------
		DataSave.Instance.coins += matchCoins;
		
		// A tie does not count, so an equal score leaves the highscore as it was.
		if(points > DataSave.Instance.highscore)
			DataSave.Instance.highscore = points;
		
		// Saving comes after both updates, so the stored data includes this round's coins and any
		// new highscore.
		DataSave.Instance.Save();
		//--------------------
		
		//Missions
		MissionController.Instance.SendProgress();
		
		//Show the finish menu
		//--------------------
		menuFinish.gameObject.SetActive(true);
		menuFinish.GamePoints(points);
		//--------------------
	}
}
