/*
 * End-of-run panel: OnEnable hides the reward button when AdsController reports no rewarded ad and
 * shows the stored highscore, while Update refreshes the coin label every frame. GamePoints sets
 * the score text from its caller. The restart and menu buttons restart the music if it has stopped
 * and then load a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuFinish : MonoBehaviour 
{
	
	#region Public Vars
	public GameController gameController;
	public GameObject ButtonReward;
	public Text textCoins;
	public Text textScore;
	public Text textBest;
	#endregion

	//------------------------------------------------------------------  
	void OnEnable () 
	{

		//Esconde o botao de reward
		if(AdsController.Instance  && !AdsController.Instance.HasRewarded())
			ButtonReward.SetActive(false);
		

		// Read once when the panel is enabled; a later change to highscore is not shown until it
		// is enabled again.
		textBest.text = DataSave.Instance.highscore.ToString();
	}

	void Update() 
	{
		// Refreshed every frame so coins added while the panel is open, such as from a rewarded
		// ad, show up.
		textCoins.text = DataSave.Instance.coins.ToString();
	}

	//------------------------------------------------------------------  
	public void ButtonRestart()
	{
		//Debita uma missao grupada
		//--------------------
		MissionController.Instance.NextMission();
		//--------------------

		//PLayar audio
		//--------------------
		if(!AudioController.Instance.musicSource.isPlaying)
			AudioController.Instance.PlayMusic();
		//--------------------

		//Reiniciar o app
		//--------------------
		GAController.Instance.Click("Restart");
		// Reloads the current scene by name, after NextMission has run.
		Application.LoadLevel(Application.loadedLevelName);
		//--------------------
	}

	//------------------------------------------------------------------  
	public void ButtonMenu()
	{
		//PLayar audio
		//--------------------
		if(!AudioController.Instance.musicSource.isPlaying)
			AudioController.Instance.PlayMusic();
		//--------------------

		//Reiniciar o app
		//--------------------
		GAController.Instance.Click("BackMenu");
		// Leaves the run for the main scene.
		Application.LoadLevel("Main");
		//--------------------
	}

	//------------------------------------------------------------------  
	public void ButtonRewards()
	{
		//Call reward
		//--------------------
		if(AdsController.Instance)
			AdsController.Instance.ShowAdsRewarded();
		//--------------------

		//Esconder botao
		//--------------------
		ButtonReward.SetActive(false);
		//--------------------

		//Parar audio
		//--------------------
		AudioController.Instance.StopMusic();
		//--------------------

		//Metricas
		//--------------------
		GAController.Instance.Click("EarnCoins");
		//--------------------
	}
	
	//------------------------------------------------------------------  
	public void GamePoints(int score)
	{
		//Alterar texto
		//--------------------
		textScore.text = score.ToString();
		//--------------------
	}
	
}
