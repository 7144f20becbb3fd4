using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rocket selection menu. Rockets are bought with coins, or the menu sends the player to the coin
/// store.
/// </summary>
public class MenuPlayer : MonoBehaviour 
{
	
	#region Public Vars
	public Canvas MenuStart;
	public Canvas MenuStore;
	public GameObject Options;
	public Text TextCoins;
	#endregion
	
	/// <summary>
	/// Number of rockets. It sets the length of the rockets array and is the total that pack is
	/// compared with, so Options must not have more children than this.
	/// </summary>
	private int count = 6;
	
	//------------------------------------------------------------------  
	void Start () 
	{
		//Verificar se tem array com os jogadores comprados
		CheckArray();
		
		//Verificar as compras
		CheckPurchases();
	}
	
	
	//------------------------------------------------------------------  
	void Update()
	{
		//Label de mostragem de moedas
		TextCoins.text = DataSave.Instance.coins.ToString();
	}
	
	//------------------------------------------------------------------  
	void CheckArray()
	{	
		//Verificar se tiver zero, cria o arrany com todos bloqueados, menos o primeiro
		if(DataSave.Instance.rockets.Length == 0)
		{
			//Adiciona o jogador selecionado
			DataSave.Instance.player = 1;
			
			//Alterar valor no array
			DataSave.Instance.rockets 	= new bool[ count ];
			
			//Lauco para preencher todo o array
			for(int i=0; i<count; i++)
				DataSave.Instance.rockets[ i ] = (i == 0);

			//Salvar dados no banco
			DataSave.Instance.Save();
		}
	}
	
	//------------------------------------------------------------------  
	void CheckPurchases()
	{
		int pack = 0;

		//Nenhum player comprado
		for(int i=0; i<Options.transform.childCount; i++)
		{
			// Child order must match the rockets array: child i is rockets[i], and its
			// PlayerOption id is i + 1, since ButtonOption indexes with id - 1.
			GameObject obj 	= Options.transform.GetChild(i).gameObject;
			
			if(DataSave.Instance.rockets[ i ])
			{	
				//Caso tiver comprada, mostrar as opceos de "player" do codigo
				if(DataSave.Instance.player == obj.GetComponent<PlayerOption>().id)
					obj.GetComponent<PlayerOption>().Selected();
				else
					obj.GetComponent<PlayerOption>().Purchased();

				
				//Plus Pack
				pack ++;
			}
			else
				obj.GetComponent<PlayerOption>().Buy();
			
		}
		
		// Every rocket is owned, for example 6 of 6. The achievement and event are sent each time
		// this check runs, including on every Start.
		if(pack == count)
		{
			GameCenter.Instance.SetAchievements(14);
			GAController.Instance.Click("BuyAllRockets");
		}
	}
	
	//------------------------------------------------------------------  
	public void ButtonOption()
	{
		// The clicked button is taken from the event system's current selection.
		GameObject obj = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
		
		//Capturar referencia do scrip
		PlayerOption opt = obj.GetComponent<PlayerOption>();
		
		//Verifica se tem coin
		if(!DataSave.Instance.rockets[ opt.id - 1 ] && DataSave.Instance.coins < opt.price)
		{
			//Menu de compra
			gameObject.SetActive(false);
			// Reached only when the rocket is locked and coins are below its price. An owned
			// rocket is selectable whatever the coins.
			MenuStore.gameObject.SetActive(true);
		}
		else
		{
			//caso ele nao tiver comprado
			if(!DataSave.Instance.rockets[ opt.id - 1 ])
			{
				//... fazer a compra
				DataSave.Instance.rockets[ opt.id - 1 ] 	= true;
				
				//Desconta preco
				DataSave.Instance.coins -= opt.price;
				
				//Escolher Foguete
				GameCenter.Instance.SetAchievements(13);

				//Metricas
				GAController.Instance.Click("BuyRocket", opt.id);
			}

			//Alterar o player e salvar
			DataSave.Instance.player 					= opt.id;
			
			//Salvar dados no banco
			DataSave.Instance.Save();
			
			//Selecionar player
			opt.Selected();
			
			//Confere compras
			CheckPurchases();
		}
		
	}
	
	//------------------------------------------------------------------  
	public void ButtonBack()
	{
		//Exibir menu Inicial
		//--------------------
		gameObject.SetActive(false);
		MenuStart.gameObject.SetActive(true);
		//--------------------
	}

	//------------------------------------------------------------------  
	public void ButtonBuy()
	{
		//Exibir menu Store
		//--------------------
		gameObject.SetActive(false);
		MenuStore.gameObject.SetActive(true);
		//--------------------

		//Metricas
		GAController.Instance.Click("BuyCoins");
	}
	
}
