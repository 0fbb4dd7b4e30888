using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts a scene of the example the way the program does and runs typed commands, returning what
// they printed.
static class Play
{
	public static string Start(string scene, params string[] commands)
	{
		EngineHost.Reset();
		Scenes.Register();
		Application.LoadLevel(scene);
		return Do(new[] { "wait 0.5" }.Concat(commands).ToArray());
	}

	public static string Do(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			foreach (string command in commands) Commands.Run(command);
		}
		finally {
			Console.SetOut(console);
		}
		Assert.Empty(EngineHost.Errors);
		return output.ToString();
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
