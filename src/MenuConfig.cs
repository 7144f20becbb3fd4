/*
 * Settings screen that hides platform-specific buttons on Start, toggles a mute flag saved in
 * PlayerPrefs under "mute", opens the rating page for the current platform, forwards restore and
 * logout, and reports each action to GAController. The flag is read once in Start, and each toggle
 * writes it back and relabels the button before AudioController.Instance.SetVolume is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuConfig : MonoBehaviour 
{

	#region Public Vars
	/// <summary>
	/// Canvas shown again when ButtonBack hides this one.
	/// </summary>
	public Canvas MenuStart;
	public Text SoundText;
	/// <summary>
	/// Hidden on Android, since InAppController sends RestorePurchases only through KTInApp.
	/// </summary>
	public GameObject BtnRestore;
	/// <summary>
	/// Hidden on iPhone at Start, and also hidden after ButtonLogout runs.
	/// </summary>
	public GameObject BtnLogout;
	#endregion

	#region Hide
	/// <summary>
	/// 0 means sound on and 1 means off, as ChangeLabelSound shows; PlayerPrefs.GetInt returns 0
	/// for a missing key, so a first launch shows "Sound: ON". ButtonSound flips it: 0 becomes 1
	/// and 1 becomes 0.
	/// </summary>
	private int muteStatus;
	#endregion

	//------------------------------------------------------------------  
	void Start()
	{
		//IOS show restore buttons
		//--------------------
		if(Application.platform == RuntimePlatform.Android)
			BtnRestore.gameObject.SetActive(false);
		//--------------------

		//IOS hide logout button
		//--------------------
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			BtnLogout.gameObject.SetActive(false);
		//--------------------

		//Get Sound Status
		GetStatusSound();
	}


	//------------------------------------------------------------------  
	public void ButtonBack()
	{
		//Exibir menu Inicial
		//--------------------
		gameObject.SetActive(false);
		// Swaps panels by toggling active state, with no scene load.
		MenuStart.gameObject.SetActive(true);
		//--------------------
	}

	//------------------------------------------------------------------  
	public void ButtonSound()
	{
		//Alterar Status do Som
		//--------------------
		muteStatus = (muteStatus == 1) ? 0 : 1;
		//--------------------

		//Alterar status
		//--------------------
		SetStatusSound();
		//--------------------

		//Alterar status
		//--------------------
		AudioController.Instance.SetVolume();
		//--------------------

		//Metricas
		GAController.Instance.Click("Sound");
	}

	//------------------------------------------------------------------  
	public void ButtonRate()
	{
		//Android
		//--------------------
		if(Application.platform == RuntimePlatform.Android)
			Application.OpenURL("market://details?id=com.example.rocketgame");
		//--------------------

		//IOS
		//--------------------
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			Application.OpenURL("itms-apps://itunes.apple.com/app/id0000000000");
		//--------------------

		//Metricas
		GAController.Instance.Click("RateApp");
	}

	//------------------------------------------------------------------  
	public void ButtonRestore()
	{
		//Restaurar compras
		//--------------------
		InAppController.Instance.RestorePurchases();
		//--------------------

		//Metricas
		GAController.Instance.Click("Restore");
	}

	//------------------------------------------------------------------  
	public void ButtonLogout()
	{
		//Efetuar Logout no GameCenter
		//--------------------
		GameCenter.Instance.Logout();
		//--------------------

		//Esconder botao
		BtnLogout.SetActive(false);

		//Metricas
		GAController.Instance.Click("LogoutGC");
	}

	//------------------------------------------------------------------  
	private void GetStatusSound()
	{
		//Carregar status
		//--------------------
		muteStatus = PlayerPrefs.GetInt("mute");
		//--------------------

		//Alterar botao
		//--------------------
		ChangeLabelSound();
		//--------------------
	}

	//------------------------------------------------------------------  
	private void SetStatusSound()
	{
		//Salvar alteracao
		//--------------------
		PlayerPrefs.SetInt("mute", muteStatus);
		//--------------------

		//Alterar botao
		//--------------------
		ChangeLabelSound();
		//--------------------
	}

	//------------------------------------------------------------------  
	private void ChangeLabelSound()
	{
		//Alterar label
		//--------------------
		SoundText.text = (muteStatus == 0) ? "Sound: ON" : "Sound: OFF";
		//--------------------
	}
}
