/*
 * Holds only the id of one store entry.
 */
using UnityEngine;

public class StoreOption : MonoBehaviour 
{
	
	#region Public Vars
	public int id;
	#endregion
}
