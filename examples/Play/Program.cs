// The start: does the engine's part for the game's scripts. It builds the scenes in code, runs one
// second of frames after each typed line, and prints the active canvases and texts.
//   Type.Method [Name]   clicks a button (Name: the option selected first)
//   Type.field value     sets a public field, as the rocket's collisions would
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

if(args.Length == 2 && args[0] == "--platform")
	Application.platform = Enum.Parse<RuntimePlatform>(args[1]);

Scenes.Register();
Application.LoadLevel("Main");
Show();

string line;
while((line = Console.ReadLine()) != null)
{
	try
	{
		string[] words 	= line.Trim().Split(' ', 2);
		string[] target = words[0].Split('.');
		Type type 		= typeof(GameController).Assembly.GetType(target[0]);
		Object live 	= Object.FindObjectsOfType(type)[0];
		FieldInfo field = type.GetField(target[1]);

		if(field != null)
			field.SetValue(live, Convert.ChangeType(words[1], field.FieldType));
		else
		{
			if(words.Length > 1)
				EventSystem.current.currentSelectedGameObject = GameObject.Find(words[1]);
			type.GetMethod(target[1]).Invoke(live, null);
		}
	}
	catch(Exception e)
	{
		Console.WriteLine("? " + (e.InnerException ?? e).Message);
	}
	Show();
}
Host.Quit();

//------------------------------------------------------------------
static void Show()
{
	Host.Run(1);
	Console.WriteLine("[" + string.Join(" ", Array.ConvertAll(Object.FindObjectsOfType(typeof(Canvas)), canvas => canvas.name)) + "]");

	foreach(Text text in Object.FindObjectsOfType(typeof(Text)))
		Console.WriteLine("  " + text.name + ": " + text.text);
}
