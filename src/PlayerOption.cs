/*
 * Holds one rocket's id and price and shows its state in its label: SELECTED, OWNED, or the price
 * of a rocket not yet bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerOption : MonoBehaviour 
{
	
	#region Public Vars
	public int id;
	public int price;
	public Text label;
	#endregion
	
	//------------------------------------------------------------------  
	public void Selected()
	{
		label.text = "SELECTED";
	}
	
	//------------------------------------------------------------------  
	public void Purchased()
	{
		label.text = "OWNED";
	}
	
	//------------------------------------------------------------------  
	public void Buy()
	{
		label.text = price.ToString();
	}
}
