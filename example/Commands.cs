// The typed commands: each runs at least one frame.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each command sends simulated input or a media message to the running scene and then runs frames,
/// so one typed line can cover several frames.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Splits the trimmed line at its first space into a verb and the trimmed rest, so "click
	/// PlayButton" gives "click" and "PlayButton". A blank line returns before any frame, and an
	/// unknown verb only prints the usage list.
	/// </summary>
	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0) return;
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (verb) {
			case "click": Click(arg, 1); break;
			case "dclick": Click(arg, 2); break;
			// Number and Enum.Parse throw on text they cannot read, and nothing here catches it.
			// Enum.Parse is given true, so the key name is matched without regard to case.
			case "drag": Drag(Number(arg)); break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); EngineHost.Frame(); break;
			case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); EngineHost.Frame(); break;
			case "wait": Wait(Number(arg)); break;
			case "media": Media(arg); break;
			case "look": Look(); EngineHost.Frame(); break;
			default: Console.WriteLine("commands: click NAME, dclick NAME, drag DX, key KEY, tilt X, wait SECONDS, media PATH|cancel|fail REASON, look"); break;
		}
	}

	/// <summary>
	/// Parses with the invariant culture, so the decimal point is '.' whatever the machine's
	/// locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static void Wait(float seconds)
	{
		// Rounds the time to whole frames of Time.Step and always runs at least one. With a step
		// of 0.02, "wait 1" runs 50 frames and "wait 0" still runs one.
		for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Time.Step)); i++) EngineHost.Frame();
	}

	// A GUI item by name, then a tray item, then a drawn GUI entry by its text.
	static void Click(string name, int clicks)
	{
		// First pass: an object with the matching name, a GUITexture or GUIText to give a screen
		// rect, and a GUIItem. It is tapped at the rect's centre. This pass and the tray pass tap
		// once, whatever the click count.
		foreach (GameObject go in EngineHost.SceneObjects()) {
			GUIElement element = go.GetComponent<GUITexture>() ?? (GUIElement)go.GetComponent<GUIText>();
			if (go.name == name && element != null && go.GetComponent<GUIItem>() != null) {
				Tap(element.GetScreenRect().center);
				return;
			}
		}
		// Second pass: only active items of each TrayMenu, projected to the screen through that
		// tray's own camera.
		foreach (GameObject go in EngineHost.SceneObjects()) {
			TrayMenu tray = go.GetComponent<TrayMenu>();
			if (tray == null) continue;
			foreach (GameObject item in tray._TrayItemArray) {
				if (item.name == name && item.activeInHierarchy) {
					Tap(tray._ReleativeCam.WorldToScreenPoint(item.transform.position));
					return;
				}
			}
		}
		// The last pass matches a drawn entry by its text, not by an object name. It is the only
		// pass that passes the click count on.
		foreach (var entry in GUIStandIn.Drawn) {
			if (entry.text == name) {
				GUIStandIn.InjectMouseDown(entry.rect.center, clicks);
				EngineHost.Frame();
				return;
			}
		}
		Console.WriteLine("nothing called " + name + " here");
		EngineHost.Frame();
	}

	/// <summary>
	/// The press and the release each run in their own frame.
	/// </summary>
	static void Tap(Vector3 at)
	{
		Input.MouseButton(true, at);
		EngineHost.Frame();
		Input.MouseButton(false, at);
		EngineHost.Frame();
	}

	// Drags sideways across the screen above the trays, over ten frames.
	static void Drag(float dx)
	{
		// Starts at the horizontal centre, 70% up the screen, and moves a tenth of dx each frame.
		// For dx 200 the pointer passes +20, +40 … +200 and is released at +200, twelve frames in
		// all.
		Vector3 at = new Vector3(Screen.width / 2f, Screen.height * 0.7f, 0);
		Input.MouseButton(true, at);
		EngineHost.Frame();
		for (int i = 1; i <= 10; i++) {
			Input.MoveMouse(at + new Vector3(dx * i / 10, 0, 0));
			EngineHost.Frame();
		}
		Input.MouseButton(false, at + new Vector3(dx, 0, 0));
		EngineHost.Frame();
	}

	// The phone's media library answering; for a file it first writes its length, as the library does.
	static void Media(string arg)
	{
		GameObject communicator = GameObject.Find("MediaPlayerCommunicator");
		if (communicator == null) {
			Console.WriteLine("no MediaPlayerCommunicator here");
		} else if (arg == "cancel") {
			communicator.SendMessage("cancelledSelection");
		} else if (arg.StartsWith("fail")) {
			// "fail disk full" sends "disk full" as the reason, and a bare "fail" sends an empty
			// one.
			communicator.SendMessage("fileWasExportedFromLibraryFailed", arg.Substring(4).Trim());
		} else {
			AudioClip clip = new WWW("file://" + arg).GetAudioClip(false, false);
			// If the file gives no clip, the stored duration is 0.
			PlayerPrefs.SetFloat("MusicDuration", clip == null ? 0 : clip.length);
			communicator.SendMessage("fileWasExportedFromLibrary", arg);
		}
		EngineHost.Frame();
	}

	static void Look()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject go in EngineHost.SceneObjects()) {
			GUIItemsManager screen = go.GetComponent<GUIItemsManager>();
			if (screen != null) {
				// meState is a non-public field, looked up by name through reflection and printed
				// with its ToString.
				object state = typeof(GUIItemsManager).GetField("meState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
				Console.WriteLine("screen: " + go.name + " (" + state + ")");
			}
			GUIItemButton button = go.GetComponent<GUIItemButton>();
			if (button != null) {
				Texture shown = button.guiTexture.texture;
				// The button's look is read from the texture it shows now. Disabled is tested
				// first, and the normal texture prints no tag.
				Console.WriteLine("  button " + go.name + (shown == button._DisabledTexture ? " [disabled]" : shown == button._SelectedTexture ? " [lit]" : ""));
			}
			TrayMenu tray = go.GetComponent<TrayMenu>();
			if (tray != null) {
				Console.WriteLine("tray " + go.name + " at " + Math.Round(go.transform.localEulerAngles.y) + " degrees:");
				foreach (GameObject item in tray._TrayItemArray) {
					Renderer r = item.renderer;
					Texture shown = r != null && r.sharedMaterial != null ? r.sharedMaterial.mainTexture : null;
					// The material's texture is named only when it has one whose name differs from
					// the item's own name.
					Console.WriteLine("  item " + item.name + (shown != null && shown.name != item.name ? " (" + shown.name + ")" : "") + (item.activeInHierarchy ? "" : " [hidden]"));
				}
			}
			GUIText text = go.GetComponent<GUIText>();
			// Empty texts are skipped, and line breaks become " | " so each text stays on one
			// output line.
			if (text != null && text.text.Length > 0) Console.WriteLine("  text " + go.name + ": " + text.text.Replace("\n", " | "));
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null && mesh.text.Length > 0) Console.WriteLine("  text " + go.name + ": " + mesh.text.Replace("\n", " | "));
		}
		foreach (var entry in GUIStandIn.Drawn) Console.WriteLine("  drawn: " + entry.text);
	}
}
