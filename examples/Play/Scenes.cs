using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes "Main" and "Game", built in code as the engine would load them, with the fields that
/// the scripts' inspectors would hold.
/// </summary>
public static class Scenes
{
	//------------------------------------------------------------------
	public static void Register()
	{
		Host.Register("Main", MainScene);
		Host.Register("Game", GameScene);
	}

	//------------------------------------------------------------------
	static void MainScene()
	{
		//Persistent objects, DataSave first
		//--------------------
		Add<DataSave>("DataSave");

		// The two sources sit on child objects of the controller, so the DontDestroyOnLoad on the
		// controller's object also keeps them when Game loads.
		AudioController audio = Add<AudioController>("AudioController");
		audio.musicSource 	= Add<AudioSource>("Music", audio.gameObject);
		audio.rocketSource 	= Add<AudioSource>("Rocket", audio.gameObject);

		// The four arrays are filled side by side, with one entry for each product id in the same
		// order.
		InAppController inApp = Add<InAppController>("InAppController");
		inApp.inappIds 		= new[] { "com.example.rocketgame.removeads", "com.example.rocketgame.coins200" };
		inApp.inappNames 	= new[] { "Remove Ads", "200 Coins" };
		inApp.inappReward 	= new[] { 0, 200 };
		inApp.inappConsume 	= new[] { false, true };

		Add<MissionController>("MissionController");
		// AdsController adds this many coins for each rewarded video watched to the end.
		Add<AdsController>("AdsController").reward = 50;
		//--------------------

		//Menus
		//--------------------
		MenuStart start 	= Menu<MenuStart>("MenuStart", true);
		// Only MenuStart starts shown. Menu hides the other three while the scene is loading, so
		// their scripts get no Awake until each is first shown.
		MenuPlayer player 	= Menu<MenuPlayer>("MenuPlayer", false);
		MenuStore store 	= Menu<MenuStore>("MenuStore", false);
		MenuConfig config 	= Menu<MenuConfig>("MenuConfig", false);

		// Menus hold one another's Canvas, the component Menu added, while the option lists are
		// bare objects made by Make.
		start.MenuPlayer 		= player.GetComponent<Canvas>();
		start.MenuConfig 		= config.GetComponent<Canvas>();
		start.ButtonRemoveAds 	= Make("ButtonRemoveAds", start.gameObject);

		player.MenuStart 	= start.GetComponent<Canvas>();
		player.MenuStore 	= store.GetComponent<Canvas>();
		player.Options 		= Make("Rockets", player.gameObject);
		player.TextCoins 	= Add<Text>("Coins", player.gameObject);

		// There are six rockets with ids 1 to 6, and the price rises by 50 for each: Rocket1 costs
		// 0, Rocket2 costs 50 and Rocket6 costs 250.
		for(int i=1; i<=6; i++)
		{
			PlayerOption option = Add<PlayerOption>("Rocket" + i, player.Options);
			option.id 		= i;
			option.price 	= 50 * (i - 1);
			// The label Text sits on the option's own object, so what Selected, Purchased and Buy
			// write appears in the printed texts under the names Rocket1 to Rocket6.
			option.label 	= option.gameObject.AddComponent<Text>();
		}

		store.MenuPlayer 	= player.GetComponent<Canvas>();
		store.Options 		= Make("Packs", store.gameObject);
		store.TextCoins 	= Add<Text>("Coins", store.gameObject);
		Add<StoreOption>("Coins200", store.Options).id = 1;

		config.MenuStart 	= start.GetComponent<Canvas>();
		config.SoundText 	= Add<Text>("Sound", config.gameObject);
		config.BtnRestore 	= Make("BtnRestore", config.gameObject);
		config.BtnLogout 	= Make("BtnLogout", config.gameObject);
		//--------------------
	}

	//------------------------------------------------------------------
	static void GameScene()
	{
		GameController game = Add<GameController>("GameController");
		Add<ObstaclesController>("Obstacles");

		// MissionBox is the one canvas shown when Game loads; the pause and finish menus start
		// hidden.
		MissionBox box 	= Menu<MissionBox>("MissionBox", true);
		box.titleText 	= Add<Text>("MissionTitle", box.gameObject);
		box.labelText 	= Add<Text>("MissionLabel", box.gameObject);
		box.countText 	= Add<Text>("MissionCount", box.gameObject);
		box.bg 			= Add<Image>("MissionBg", box.gameObject);

		// The back reference to the game controller is set during the build, so it is in place
		// before either menu is first shown and woken.
		game.menuPause 	= Menu<MenuPause>("MenuPause", false);
		game.menuPause.gameController = game;

		MenuFinish finish 		= Menu<MenuFinish>("MenuFinish", false);
		finish.gameController 	= game;
		finish.ButtonReward 	= Make("ButtonReward", finish.gameObject);
		finish.textCoins 		= Add<Text>("Coins", finish.gameObject);
		finish.textScore 		= Add<Text>("Score", finish.gameObject);
		finish.textBest 		= Add<Text>("Best", finish.gameObject);
		game.menuFinish 		= finish;

		// MissionComplete sits under MenuFinish, so it counts as active, and FindObjectsOfType
		// finds it, only while that menu is shown.
		MissionComplete complete = Add<MissionComplete>("MissionComplete", finish.gameObject);
		complete.labelText = complete.gameObject.AddComponent<Text>();
	}

	//------------------------------------------------------------------
	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject obj = new GameObject(name);
		// A null parent leaves the object at the root; Host.Load keeps an object only when its
		// root was marked by DontDestroyOnLoad.
		obj.transform.parent = parent?.transform;
		return obj;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	//A canvas with its script, shown or hidden
	static T Menu<T>(string name, bool active) where T : Component, new()
	{
		// The object is created active and then hidden; during a load, SetActive(false) sends no
		// messages, because Host.Activate returns at once.
		T menu = Add<T>(name);
		menu.gameObject.AddComponent<Canvas>();
		menu.gameObject.SetActive(active);
		return menu;
	}
}
