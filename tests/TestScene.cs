using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

//The scripts keep static singletons and PlayerPrefs: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a clean state, with the example's scenes, and reads what the game shows.
/// </summary>
public abstract class TestScene
{
	private StringWriter printed = new StringWriter();

	protected TestScene()
	{
		Host.Reset();
		BillingStandIn.Reset();
		GameCenter.Instance = new GameCenter();
		Console.SetOut(printed);
		Scenes.Register();
	}

	protected string Printed { get { return printed.ToString(); } }

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Run(1);
	}

	//The main menu, then a round of one second
	protected static GameController Play()
	{
		Load("Main");
		Find<MenuStart>().ButtonPlay();
		Host.Run(1);
		return GameController.Instance;
	}

	protected static T Find<T>() where T : Object
	{
		return (T)Object.FindObjectsOfType(typeof(T))[0];
	}

	protected static bool Shown<T>() where T : Object
	{
		return Object.FindObjectsOfType(typeof(T)).Length > 0;
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	//The option that a click selects
	protected static void Select(string name)
	{
		EventSystem.current.currentSelectedGameObject = GameObject.Find(name);
	}
}
