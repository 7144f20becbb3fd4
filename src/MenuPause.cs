/*
 * Pause panel: resume restores time and marks the game running again, and back does the same
 * before loading the main scene.
 */
using UnityEngine;

public class MenuPause : MonoBehaviour 
{
	
	#region Public Vars
	public GameController gameController;
	#endregion
	
	//------------------------------------------------------------------  
	public void ButtonResume()
	{
		//Pausa
		gameObject.SetActive(false);
		// Time.timeScale is global and outlives scene loads, so it is reset to 1 here and again
		// before leaving.
		Time.timeScale = 1;
		
		//Liga o foguete
		AudioController.Instance.SoundRocket(true);

		//Continua o jogo
		gameController.StartGame 	= true;
		gameController.isPaused = false;
	}
	
	//------------------------------------------------------------------  
	public void ButtonBack()
	{
		Time.timeScale = 1;

		//Continua o jogo
		gameController.StartGame 	= true;
		gameController.isPaused = false;

		//Voltar ao inicio		
		Application.LoadLevel("Main");
	}
	
}
