/*
 * Switches a laser's collider and particle emission on and off on a frame-count cycle, each
 * instance getting a random phase and threshold on enable.
 */
using UnityEngine;

public class ObstacleLaser : MonoBehaviour 
{
	
	#region Hide
	private int index;
	private float delay  = 100;
	private float div;
	private bool status = true;
	#endregion
	
	
	//------------------------------------------------------------------  
	void OnEnable()
	{
		// Random starting phase and divisor, so lasers enabled at once do not switch in step.
		index 	= Random.Range(0, 100);
		div 	= Random.Range(1.6f, 2.0f);
	}
	
	
	//------------------------------------------------------------------  
	void Update()
	{
		//Status laser
		status = index >= (delay/div);
		
		//Pausar collider
		gameObject.GetComponent<BoxCollider2D>().enabled = status;
		
		
		//Particle
		gameObject.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().enableEmission = status;
		
		//Iteracao
		index ++;
		// The index runs from 0 to 100; with div 2.0 the threshold is 50, so frames 0 to 49 are
		// off and 50 to 100 are on.
		if(index > delay)
			index = 0;
	}
	
}
