/*
 * Holds the player's progress in one persistent object. Awake loads every field from PlayerPrefs
 * once, other scripts change the public fields, and Save writes them all back. Booleans are stored
 * as 1 or 0, and the rockets array as a string with one character for each rocket. Nothing reaches
 * PlayerPrefs until Save is called.
 */
using UnityEngine;

public class DataSave : MonoBehaviour 
{
	
	#region Instance
	public static DataSave Instance;
	#endregion
	
	#region Public Vars
	[HideInInspector]
	public int coins;
	[HideInInspector]
	public int highscore;
	[HideInInspector]
	public bool removeads;
	[HideInInspector]
	public int missionId;
	[HideInInspector]
	public int missionGoal;
	[HideInInspector]
	public int player;
	[HideInInspector]
	public bool[] rockets = new bool[0];
	#endregion
	
	#region Awake
	//------------------------------------------------------------------
	void Awake()
	{
		// Load runs only for the first copy, so a second DataSave, built when Main loads again,
		// cannot overwrite changed fields with older saved values.
		if(Instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
			
			Load();
		}
	}
	#endregion
	
	#region Load & Save
	//------------------------------------------------------------------
	private void Load()
	{
		coins 		= PlayerPrefs.GetInt("coins");
		highscore 	= PlayerPrefs.GetInt("highscore");
		removeads 	= PlayerPrefs.GetInt("removeads") == 1;
		missionId 	= PlayerPrefs.GetInt("missionId");
		missionGoal = PlayerPrefs.GetInt("missionGoal");
		player 		= PlayerPrefs.GetInt("player");
		
		//One character a rocket: 1 owned, 0 locked
		//--------------------
		string saved = PlayerPrefs.GetString("rockets");
		// The length comes from the saved string, so with nothing saved the array is empty; a
		// saved "101" gives three entries: true, false, true.
		rockets = new bool[ saved.Length ];
		
		// Any character other than '1' loads as locked.
		for(int i=0; i<saved.Length; i++)
			rockets[ i ] = saved[ i ] == '1';
		//--------------------
	}
	
	//------------------------------------------------------------------
	public void Save()
	{
		PlayerPrefs.SetInt("coins", coins);
		PlayerPrefs.SetInt("highscore", highscore);
		PlayerPrefs.SetInt("removeads", removeads ? 1 : 0);
		PlayerPrefs.SetInt("missionId", missionId);
		PlayerPrefs.SetInt("missionGoal", missionGoal);
		PlayerPrefs.SetInt("player", player);
		
		//One character a rocket: 1 owned, 0 locked
		//--------------------
		string saved = "";
		
		foreach(bool rocket in rockets)
			saved += rocket ? "1" : "0";
		
		PlayerPrefs.SetString("rockets", saved);
		//--------------------
	}
	#endregion
}
