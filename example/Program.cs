// The start: registers the scenes, loads the first one and runs frames on typed commands, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		PlayerPrefs.UseFile("PlayerPrefs.txt");
		Application.LoadLevel(0);
		EngineHost.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Commands.Run(line);
		}
		PlayerPrefs.Save();
	}
}
