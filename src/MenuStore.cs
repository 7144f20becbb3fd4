/*
 * Coin store panel that refreshes the coin label every frame and passes the id of the clicked
 * option straight to InAppController.PurchaseItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuStore : MonoBehaviour 
{
	
	#region Public Vars
	public Canvas MenuPlayer;
	public GameObject Options;
	public Text TextCoins;
	#endregion
	
	//------------------------------------------------------------------  
	void Update()
	{
		//Label de mostragem de moedas
		TextCoins.text = DataSave.Instance.coins.ToString();
	}
	
	//------------------------------------------------------------------  
	public void ButtonOption()
	{
		// The clicked button is found as the currently selected object and must carry a
		// StoreOption; its id is used directly as an index into the store arrays.
		GameObject obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;

		//Capturar referencia do scrip
		StoreOption opt = obj.GetComponent<StoreOption>();

		//Comprar item
		InAppController.Instance.PurchaseItem(opt.id);

		//Metricas
		GAController.Instance.Click("BuyInApp", opt.id);
	}
	
	//------------------------------------------------------------------  
	public void ButtonBack()
	{
		//Exibir menu Inicial
		//--------------------
		gameObject.SetActive(false);
		// Back returns to the player canvas.
		MenuPlayer.gameObject.SetActive(true);
		//--------------------
	}
	
}
