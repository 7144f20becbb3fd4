/*
 * Keeps an obstacle's Animator still while the game is paused and otherwise runs it at a fixed
 * speed.
 */
using UnityEngine;

public class ObstacleAnimator : MonoBehaviour 
{

	#region Hide
	private float randSpeed;
	private float speedAnimation = 0.8f;
	#endregion

	//------------------------------------------------------------------  
	void OnEnable()
	{
		// The random value is replaced on the next line, so randSpeed is always 0.8.
		randSpeed = Random.Range(speedAnimation, speedAnimation + 0.4f);

		//Sempre igual
		//--------------------
		randSpeed = speedAnimation;
		//--------------------
	}

	//------------------------------------------------------------------  
	void Update () 
	{
		// Uses the Animator's own speed, setting it to 0, to freeze it during a pause.
		if(GameController.Instance.isPaused)
		{
			gameObject.transform.GetComponent<Animator>().speed = 0;
		}
		else
		{
			gameObject.transform.GetComponent<Animator>().speed = randSpeed;
		}
	}
}
