using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolls the obstacle container down and spawns the next obstacle once the last one has fallen
/// far enough below the spawn height.
/// </summary>
public class ObstaclesController : MonoBehaviour 
{
	
	#region Instance
	public static ObstaclesController Instance;
	#endregion
	
	#region Hide
	/// <summary>
	/// The list index is the obstacleId. Id 4 spawns 2 higher and gets 2 extra spacing, and ids 2
	/// and 4 may be mirrored.
	/// </summary>
	private List<ResourcePool> obstacles 	= new List<ResourcePool>();
	private ResourcePool poolCoins;
	
	private GameObject obstacleLast;
	private GameObject obj;
	
	//Proximo objeto
	private int obstacleId;
	private int obstaclePos;
	private int count;
	#endregion

	//------------------------------------------------------------------
	private float spaceFixed	= 9;
	private float spaceDiff 	= 11;
	/// <summary>
	/// Gap is a random value between spaceDiff and spaceFixed, truncated to int. spaceDiff drops by
	/// one when count is 0, 3, 6, 9 and 12, going 11 to 6, so the range moves from 9–11 to 6–9.
	/// </summary>
	private float spaceNext 	= 11;
	private float speed 		= -0.8f;
	/// <summary>
	/// Spawn height. Update compares the last obstacle's world y against it.
	/// </summary>
	private int position 		= 10;
	private int level 			= 2;
	
	//------------------------------------------
	// Start and Update
	//------------------------------------------

	//------------------------------------------------------------------
	void Start() 
	{
		// Instance is set in Start, so other scripts must not read it during Awake.
		Instance = this;
		
		//Instanciar os objetos
		obstacles.Add( new ResourcePool(6, "Obstacle1", transform) );
		obstacles.Add( new ResourcePool(6, "Obstacle2", transform) );
		obstacles.Add( new ResourcePool(6, "Obstacle3", transform) );
		obstacles.Add( new ResourcePool(6, "Obstacle4", transform) );
		obstacles.Add( new ResourcePool(6, "Obstacle5", transform) );
		obstacles.Add( new ResourcePool(6, "Obstacle6", transform) );
		
		// Six pooled coins are reused through FirstAvailable.
		poolCoins 	= new ResourcePool(6, "Coins", transform);
		
		CreateObstacles();
	}
	
	//------------------------------------------------------------------
	void CreateObstacles()
	{
		// The first three obstacles (count 0–2) come only from pools 0 and 1, since level is an
		// exclusive upper bound. From the fourth on, all six pools are used.
		if(count > 2)
			level = 6;
		
		
		//Incrementa o mod invertido
		if(count % 3 == 0 && spaceDiff > 6)
			spaceDiff --;
		
		//Atribuir proximo
		spaceNext 		= (int) Random.Range(spaceDiff, spaceFixed);
		obstacleId 		= Random.Range(0, level);
		
		//Obstaculo da metade == levar para a posicao central
		obstaclePos 	= (obstacleId == 4) ? position + 2 : position;

		//Criar um obstaculo
		obj = obstacles[ obstacleId ].FirstAvailable;
		
		//Adicionar em uma posicao
		obj.transform.position = new Vector3(0, obstaclePos, -0.3f);
		
		//Mirror laser/microwwave
		if(obstacleId == 4 || obstacleId == 2)
			obj.transform.localScale = new Vector3( (Random.Range(0,2) == 1) ? 1 : -1, 1, 1);
		
		//Liga o obstaculo
		obj.SetActive(true);
		
		//Obstaculo atual
		obstacleLast = obj;
		
		//Iterador
		count ++;

		//Criar coins	
		int coin = Random.Range(1, 30);

		// The coin roll is 1–29, and a coin appears on multiples of 3, which is 9 of 29 obstacles.
		if(coin % 3 == 0)
			AddCoin();
	}
	
	//------------------------------------------------------------------
	void AddCoin()
	{
		//Posicao da moeda
		float y = obstaclePos + Random.Range(0, 6);
		
		// A coin for obstacle 4 sits exactly at the obstacle's height. Other coins land 0–5 units
		// above it.
		if(obstacleId == 4)
			y = obstaclePos;
		
		//Criar moeda
		GameObject obj = poolCoins.FirstAvailable;
		
		//Adicionar em uma posicao
		obj.transform.position = new Vector3(0, y, -0.3f);

		//Liga o obstaculo
		obj.SetActive(true);
	}
	
	
	//------------------------------------------------------------------
	void Update () 
	{
		//Fazer objeto se mover 	
		//-------------------------------------
		if(GameController.Instance.StartGame)
		{
			//Movimentar
			//--------------------
			transform.Translate(new Vector3(0, speed, 0) / 10  );
			//--------------------
			
			
			//Adicionar obstacle
			//--------------------
			float space = spaceNext;
			
			//Se for laser/micronave aumentar distancia
			if(obstacleId == 4)
				space += 2;
			
			//Checar se tem que criar o proximo obstaculo
			if( (position - obstacleLast.transform.position.y) > space )
				CreateObstacles();
			//--------------------
		}
		//-------------------------------------
	}

}
