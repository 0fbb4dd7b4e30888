// The scenes the scripts load, in build order: MenuScene is index 0.
using System;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Add("MenuScene", MenuScene.Build);
		Add("StoreScene", StoreScene.Build);
		Add("ScoreScene", ScoreScene.Build);
		Add("GameScene", GameScene.Build);
	}

	static void Add(string name, Action build)
	{
		EngineHost.RegisterScene(name, () => {
			Console.WriteLine("[scene] " + name);
			build();
		});
	}
}
