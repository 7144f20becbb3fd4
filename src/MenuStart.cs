/*
 * Main menu: Start silences the rocket sound and hides the remove-ads button once ads are removed.
 * Other buttons load the game scene, open leaderboard or achievements through GameCenter, switch
 * to the player or config canvas, or start the index 0 purchase, and each one reports to
 * GAController.
 */
using UnityEngine;

public class MenuStart : MonoBehaviour 
{

	#region Public Vars
	/// <summary>
	/// Canvases shown when this one is hidden; switching does not load a scene.
	/// </summary>
	public Canvas MenuPlayer;
	public Canvas MenuConfig;
	/// <summary>
	/// Hidden at Start when DataSave.Instance.removeads is true, which AddPurchase sets for index
	/// 0.
	/// </summary>
	public GameObject ButtonRemoveAds;
	#endregion

	//------------------------------------------------------------------  
	void Start ()
	{	
		//Desligar o som do jogador
		//--------------------
		AudioController.Instance.SoundRocket(false);
		//--------------------

		//Esconde o botao de remover anuncios
		//--------------------
		if(DataSave.Instance.removeads)
			ButtonRemoveAds.SetActive(false);
		//--------------------
	}

	//------------------------------------------------------------------
	public void ButtonPlay()
	{
		//Metricas
		//--------------------
		GAController.Instance.Click("Play");
		//--------------------

		//Iniciar uma nova fase
		//--------------------
		Application.LoadLevel("Game");	
		//--------------------
	}

	//------------------------------------------------------------------
	public void ButtonLeaderboard()
	{
		// Only the leaderboard call is made here; the analytics click follows.
		GameCenter.Instance.ShowLeaderboard();

		//Metricas
		//--------------------
		GAController.Instance.Click("Leaderboard");
		//--------------------
	}

	//------------------------------------------------------------------
	public void ButtonAchievements()
	{
		//Abrir achievements
		//--------------------
		GameCenter.Instance.ShowAchievements();
		//--------------------

		//Metricas
		//--------------------
		GAController.Instance.Click("Achievements");
		//--------------------
	}

	//------------------------------------------------------------------
	public void ButtonPlayer()
	{
		//Abrir menu de store
		//--------------------
		gameObject.SetActive(false);
		// Shows the player canvas after hiding this one.
		MenuPlayer.gameObject.SetActive(true);
		//--------------------

		//Metricas
		GAController.Instance.Click("BuyPlayer");
	}

	//------------------------------------------------------------------
	public void ButtonStore()
	{
		// Starts the index 0 purchase directly instead of opening the store canvas; on success
		// AddPurchase sets removeads.
		InAppController.Instance.PurchaseItem(0);

		//Metricas
		GAController.Instance.Click("RemoveAds");
	}

	//------------------------------------------------------------------
	public void ButtonConfig()
	{
		//Menu de configs
		//--------------------
		gameObject.SetActive(false);
		// Shows the config canvas after hiding this one.
		MenuConfig.gameObject.SetActive(true);
		//--------------------

		//Metricas
		//--------------------
		GAController.Instance.Click("Config");
		//--------------------
	}
}
