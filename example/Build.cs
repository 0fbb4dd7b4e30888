// What an editor would have made: objects, prefabs, screens and their items, blank art.
using UnityEngine;

public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Prefab(string name)
	{
		return EngineHost.MakePrefab(new GameObject(name));
	}

	public static Texture2D Tex(string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	public static Renderer Rend(GameObject go, Material material)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.sharedMaterial = material;
		return r;
	}

	public static BoxCollider Box(GameObject go, float size)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		return box;
	}

	public static TextMesh Mesh(string name, Transform parent, string text = "")
	{
		GameObject go = Obj(name, parent);
		Rend(go, new Material(name + "Font"));
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// A silent clip, as the blank art of sounds and the default track.
	public static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false);
	}

	public static AudioSource Sound(GameObject go)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Clip("click", 0.1f);
		return source;
	}

	// The scene's "ScreenManager" with no screens yet; Screen adds them.
	public static ScreenManager Screens(string first)
	{
		ScreenManager manager = Obj("ScreenManager").AddComponent<ScreenManager>();
		manager._FirstScreen = first;
		manager._Screens = new GameObject[0];
		return manager;
	}

	// A screen prefab under the ScreenManager, with its manager and click sound.
	public static T Screen<T>(ScreenManager manager, string name) where T : GUIItemsManager, new()
	{
		GameObject screen = EngineHost.MakePrefab(Obj(name, manager.transform));
		Sound(screen);
		manager._Screens = Append(manager._Screens, screen);
		return screen.AddComponent<T>();
	}

	// A button at a place given as a fraction of the screen, 120 by 40 pixels.
	public static GUIItemButton Button(Component screen, string name, float x, float y)
	{
		GameObject go = Obj(name, screen.transform, x, y);
		GUITexture texture = go.AddComponent<GUITexture>();
		texture.pixelInset = new Rect(-60, -20, 120, 40);
		GUIItemButton button = go.AddComponent<GUIItemButton>();
		button._FadeCondition = eFadeConditions.FadeInAndOut;
		button._NormalTexture = Tex(name);
		button._SelectedTexture = Tex(name + "Lit");
		button._DisabledTexture = Tex(name + "Disabled");
		texture.texture = button._NormalTexture;
		return button;
	}

	public static GUIItemText Text(Component screen, string name, float x, float y, string text = "")
	{
		GameObject go = Obj(name, screen.transform, x, y);
		go.AddComponent<GUIText>().text = text;
		return go.AddComponent<GUIItemText>();
	}

	// A tray item of a TrayMenu, placed round the tray's y axis at the given step of 72 degrees.
	public static GameObject TrayItem(TrayMenu tray, string name, int step, float radius, Material material)
	{
		float angle = step * 72 * Mathf.Deg2Rad;
		GameObject go = Obj(name, tray.transform, radius * Mathf.Sin(angle), 0, -radius * Mathf.Cos(angle));
		Rend(go, material);
		Box(go, 1.2f);
		tray._TrayItemArray = Append(tray._TrayItemArray, go);
		return go;
	}

	public static T[] Append<T>(T[] array, T item)
	{
		T[] result = new T[array == null ? 1 : array.Length + 1];
		if (array != null) array.CopyTo(result, 0);
		result[result.Length - 1] = item;
		return result;
	}

	public static ChangeTexture Selectable(GameObject go)
	{
		ChangeTexture change = go.AddComponent<ChangeTexture>();
		change._NormalTexture = Tex(go.name);
		change._SelectedTexture = Tex(go.name + "Selected");
		change._DisabledTexture = Tex(go.name + "Disabled");
		change._DisabledSelectTexture = Tex(go.name + "DisabledSelected");
		return change;
	}

	public static Camera Camera(string name, float z)
	{
		GameObject go = Obj(name, null, 0, 0, z);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}
}
