/*
 * Routes in-app purchases through one of two billing wrappers picked by runtime platform: IAPCross
 * on Android and KTInApp everywhere else. OnEnable starts a coroutine that waits one second,
 * initializes the chosen wrapper with inappIds and subscribes the handlers, and OnDisable removes
 * the same handlers. On Android a successful connect leads straight to an inventory load, and a
 * successful purchase grants the reward and may consume the item. Each granted purchase goes
 * through AddPurchase, which reads the shared purchasedID field, so the four store arrays must
 * line up index by index, with index 0 meaning ad removal and any other index meaning coins.
 */
using System.Collections;
using System.Collections.Generic;
using IAPC.Android.Core;
using IAPC.Android.Util;
using UnityEngine;

public class InAppController : MonoBehaviour
{
	
	#region Instance
	/// <summary>
	/// Set in Awake by the first instance to wake; later copies destroy themselves, so this keeps
	/// pointing at the surviving object across scenes.
	/// </summary>
	public static InAppController Instance;
	#endregion
	
	#region Public Vars
	public bool ShowDebug;
	public string androidKey;
	public string storeUrl;
	/// <summary>
	/// Passed as the second argument to both wrappers' Purchase calls.
	/// </summary>
	public string secretTag;
	#endregion
	
	#region Store ids
	/// <summary>
	/// Parallel arrays indexed by the same purchase id; with the default empty arrays any
	/// PurchaseItem call throws IndexOutOfRangeException.
	/// </summary>
	public string[] inappIds 		= new string[0];
	public string[] inappNames 		= new string[0];
	/// <summary>
	/// Coins added by AddPurchase for indices above 0; inappReward[0] is never read because index 0
	/// sets removeads instead.
	/// </summary>
	public int[]  	inappReward 	= new int[0];
	/// <summary>
	/// Read only on the Android path, after a successful purchase, to decide whether to consume
	/// that item.
	/// </summary>
	public bool[] 	inappConsume 	= new bool[0];
	#endregion
	
	#region Hide
	private Vector2 scrollPosition;
	/// <summary>
	/// Grows only while ShowDebug is on and is drawn inside the OnGUI scroll view.
	/// </summary>
	private string debugString;
	/// <summary>
	/// Holds the index passed to the last PurchaseItem call; the completion handlers grant whatever
	/// it holds when they run, and the inventory and restore handlers force it to 0.
	/// </summary>
	private int purchasedID;
	#endregion
	
	#region Awake
	//------------------------------------------------------------------
	void Awake()
	{
		// A Unity object converts to false once destroyed, so a copy that appears when a scene
		// reloads is removed at once and only the first instance survives.
		if(Instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
		
			//------------------------------
			//Store the selt on Instance
			//------------------------------
			Instance = this;
		}
	}
	#endregion
	
	#region OnEnable & OnDisable
	//------------------------------------------------------------------
	void OnEnable()
	{
		// Runs each time the component is enabled, so handlers are attached again after every
		// disable and enable cycle, matched by the removals in OnDisable.
		StartCoroutine(SetupInAppIds());
	}
	
	//------------------------------------------------------------------
	void OnDisable()
	{
		// Mirrors the platform branch in SetupInAppIds so the same handlers that were attached are
		// detached.
		if(Application.platform == RuntimePlatform.Android)
		{
			IAPCross.Instance.OnConnectCompleteEvent -= OnConnectComplete;
			IAPCross.Instance.OnInventoryLoadCompleteEvent -= OnInventoryLoadComplete;
			IAPCross.Instance.OnPurchaseCompleteEvent -= OnPurchaseComplete;
			IAPCross.Instance.OnConsumeCompleteEvent -= OnConsumeComplete;
		}
		else
		{
			//------------------------------------------------------------------
			KTInApp.SharedController().KTPurchaseSuccessful 			-= PurchaseSuccessful;
			KTInApp.SharedController().KTPurchaseFailed 				-= PurchaseFailed;
			KTInApp.SharedController().KTRestorePurchaseSuccessful 		-= RestoreSuccessful;	
			KTInApp.SharedController().KTRestorePurchaseFailed		 	-= RestoreFailed;
		}
	}
	
	//------------------------------------------------------------------
	void OnApplicationQuit() 
	{
		//Release on quit
		if(Application.platform == RuntimePlatform.Android)
			IAPCross.Instance.Dispose ();
	}
	#endregion
	
	#region InApp Proccess
	//------------------------------------------------------------------
	IEnumerator SetupInAppIds () 
	{
		// One-second wait before any wrapper is initialized.
		yield return new WaitForSeconds(1);
		
		
		//Verify the device platform
		if(Application.platform == RuntimePlatform.Android)
		{
			//"Connect" via API and initialize connection with BILLING combo for Google
			IAPCross.Instance.Connect (inappIds, androidKey);
			IAPCross.Instance.IsDebugEnable = ShowDebug;
			
			// OnConnectComplete chains into LoadInventory, so connecting also syncs owned items
			// without any further call.
			IAPCross.Instance.OnConnectCompleteEvent += OnConnectComplete;
			IAPCross.Instance.OnInventoryLoadCompleteEvent +=OnInventoryLoadComplete;
			IAPCross.Instance.OnPurchaseCompleteEvent +=OnPurchaseComplete;
			IAPCross.Instance.OnConsumeCompleteEvent +=OnConsumeComplete;
		}
		else
		{
			//initialize in app controller
			KTInApp.SharedController().InitializeInApps(inappIds, inappNames, true,true);
			
			//attach event listners
			KTInApp.SharedController().KTPurchaseSuccessful 			+= PurchaseSuccessful;
			KTInApp.SharedController().KTPurchaseFailed 				+= PurchaseFailed;
			KTInApp.SharedController().KTRestorePurchaseSuccessful 		+= RestoreSuccessful;	
			KTInApp.SharedController().KTRestorePurchaseFailed		 	+= RestoreFailed;
		}
	}
	
	//------------------------------------------------------------------
	public void PurchaseItem(int id)
	{
		// Stored before the wrapper call so the success handlers know which reward to grant; id
		// must be a valid index into inappIds and inappReward, and into inappConsume on Android.
		purchasedID = id;
		
		if(Application.platform == RuntimePlatform.Android)
			IAPCross.Instance.Purchase (inappIds[id], secretTag);
		else
			KTInApp.SharedController().Purchase (inappIds[id], secretTag);
	}
	
	
	//------------------------------------------------------------------
	public void RestorePurchases()
	{
		// Goes to KTInApp on every platform; MenuConfig hides its restore button on Android.
		KTInApp.SharedController().RestorePurchases();	
	}
	#endregion
	
	#region Sucess/Failed
	//------------------------------------------------------------------
	private void OnConnectComplete(IAPCrossResult result) 
	{ 
		messageDebug ( result.IsSuccess ? "Connection Success" : string.Format("Connection failed : {0} ", result.Message ) );
		
		// The inventory is loaded only after a successful connection.
		if(result.IsSuccess)
			IAPCross.Instance.LoadInventory ();
	}
	
	//------------------------------------------------------------------
	private void OnInventoryLoadComplete(IAPCrossResult result, List<Purchase> purchases, List<SkuDetail> products) 
	{
		if(result.IsSuccess)
		{
			messageDebug("Inventory load success.\nSku Details :");
			
			foreach (SkuDetail sku in  products) 
				messageDebug(string.Format( "\nSKU: {0} ItemType: {1} Price:{2}", sku.ProductId, sku.ItemType, sku.Price ) );
			
			messageDebug("\nPurchases :");
			
			foreach (Purchase purchase in purchases)
			{
				messageDebug(string.Format("\nSKU: {0} ItemType: {1} Purchase Local Time:{2}", purchase.ProductId, purchase.ItemType, purchase.PurchaseTimeByLocalDateTime ) );
				
				// Only an owned entry matching inappIds[0] is granted again, which sets removeads;
				// any other owned product is just logged.
				if(purchase.ProductId == inappIds[0])
				{
					purchasedID = 0;
					AddPurchase();					
				}
			}
		}
		else
		{
			messageDebug("Inventory load failed : " + result.Message);
		}
	}
	
	//------------------------------------------------------------------
	private void OnPurchaseComplete(IAPCrossResult result, Purchase purchase) 
	{
		if(result.IsSuccess)
		{
			messageDebug(string.Format("purchase success. Sku:{0} Token:{1} ", purchase.ProductId, purchase.Token));
			
			AddPurchase();
			
			// Consumption is keyed by purchasedID, not by purchase.ProductId; items whose flag is
			// false are left unconsumed.
			if(inappConsume[purchasedID])
				IAPCross.Instance.Consume (inappIds[purchasedID]);
		}
		else
			messageDebug("purchase failed : " + result.Message);
	}
	
	//------------------------------------------------------------------
	private void OnConsumeComplete(IAPCrossResult result, Purchase purchase)
	{
		if(result.IsSuccess)
			messageDebug(string.Format("Consume success. Sku:{0} Orjinal Json:{1} ", purchase.ProductId, purchase.OriginalJson));
		else
			messageDebug("Consume failed : " + result.Message);
	}
	
	//------------------------------------------------------------------
	private void PurchaseSuccessful(string productId)
	{
		messageDebug("purchase success of " + productId);
		
		// The reward follows purchasedID from PurchaseItem; productId is only logged.
		AddPurchase();
	}
	
	//------------------------------------------------------------------
	private void PurchaseFailed(string error)
	{
		messageDebug("purchase failed with error " + error);
		// The error text is appended to the analytics event name.
		GAController.Instance.Click("PurchaseError: "+error);
	}
	
	//------------------------------------------------------------------
	private void RestoreFailed(string error)
	{
		messageDebug("restore failed with error " + error);
		GAController.Instance.Click("RestoreError: "+error);
	}
	
	//------------------------------------------------------------------
	private void RestoreSuccessful(string productId)
	{
		messageDebug("restore success of " + productId);
		
		// Every restored product is handled as index 0, so each restore event sets removeads.
		purchasedID = 0;
		AddPurchase();
	}
	
	//------------------------------------------------------------------
	private void AddPurchase()
	{
		// Example: purchasedID 1 with inappReward[1] set to 200 adds 200 coins, while purchasedID
		// 0 only sets removeads to true.
		if(purchasedID == 0)
			DataSave.Instance.removeads = true;
		else
			DataSave.Instance.coins += inappReward[purchasedID];
		
		// Saved straight away so the grant is stored even if the app closes right after.
		DataSave.Instance.Save();
		
		GAController.Instance.Click("AddPurchase", purchasedID);
	}
	#endregion
	
	#region OnGUI
	//------------------------------------------------------------------
	void OnGUI()
	{
		if(ShowDebug)
		{
			// Changes the shared GUI skin, so every IMGUI button drawn afterwards takes this
			// height.
			GUI.skin.button.fixedHeight = 100;
			
			GUILayout.BeginArea(new Rect(0,0,Screen.width,Screen.height));
			GUILayout.BeginVertical("box");
			
			GUILayout.Label ("In App Purchase");
			
			//Scroll debug
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width), GUILayout.Height(500));
			GUILayout.Label(debugString);
			GUILayout.EndScrollView();
			
			GUILayout.Space (20);
			
			// The panel's purchase buttons use fixed indices 0 and 1, so inappIds needs at least
			// two entries.
			if(GUILayout.Button("Purchase -> Remove Ads"))
				PurchaseItem(0);
			
			GUILayout.Space (20);
			
			if(GUILayout.Button("Purchase -> 200 Coins"))
				PurchaseItem(1);
			
			GUILayout.Space (20);
			
			if(GUILayout.Button("Restore Purchases"))
				RestorePurchases();
			
			
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}
	#endregion
	
	#region messageDebug
	//------------------------------------------------------------------
	void messageDebug(string value)
	{
		// With ShowDebug off, messages are dropped instead of stored.
		if(ShowDebug)
			debugString += "\n " + value;
	}
	#endregion
}
