// The store: three trays under "StoreTraySelection" (themes, extras, vehicles) and the price label.
using UnityEngine;

public static class StoreScene
{
	public static void Build()
	{
		// The camera stands at z -6, so items at z -3, including a tray's front item at radius 3,
		// are 3 in front of it.
		Camera camera = global::Build.Camera("Main Camera", -6);
		ScreenManager manager = global::Build.Screens("StoreMenuItemManager");
		StoreMenuItemManager store = global::Build.Screen<StoreMenuItemManager>(manager, "StoreMenuItemManager");
		global::Build.Button(store, "BackButton", 0.1f, 0.9f);
		global::Build.Button(store, "ThemeButton", 0.3f, 0.1f);
		global::Build.Button(store, "VehicleButton", 0.5f, 0.1f);
		global::Build.Button(store, "ExtrasButton", 0.7f, 0.1f);

		TraySelection selection = global::Build.Obj("StoreTraySelection").AddComponent<TraySelection>();
		Material material = new Material("StoreItem");

		GameObject themes = global::Build.Obj("Themes", selection.transform);
		// The theme tray sits under Themes, so the dots and arrows, also placed under Themes,
		// share its holder but do not turn with it.
		TrayMenu themeTray = Tray("ThemeTray", themes.transform, camera);
		ThemeSelectTrayDelegate themeDelegate = themeTray.gameObject.AddComponent<ThemeSelectTrayDelegate>();
		themeDelegate._selectArray = new ChangeTexture[5];
		themeDelegate._buttonArray = new ChangeTexture[5];
		for (int i = 0; i < 5; i++) {
			// Five steps of 72 degrees go once round the tray, one theme per step.
			themeDelegate._selectArray[i] = global::Build.Selectable(global::Build.TrayItem(themeTray, "Theme" + (i + 1), i, 3, material));
			// The dots form a row at x -2 to 2, below the tray at y -3.5.
			GameObject dot = global::Build.Obj("ThemeDot" + (i + 1), themes.transform, i - 2, -3.5f, -3);
			global::Build.Rend(dot, material);
			themeDelegate._buttonArray[i] = global::Build.Selectable(dot);
		}
		Arrow(themeTray, "ArrowLeft", -5, material);
		Arrow(themeTray, "ArrowRight", 5, material);

		GameObject extras = global::Build.Obj("Extras", selection.transform);
		global::Build.Rend(global::Build.Obj("ExtrasBoard", extras.transform, 0, 0, -3), material);

		// Only two vehicles, at steps 0 and 1, that is 0 and 72 degrees round the tray.
		TrayMenu vehicleTray = Tray("VehicleTray", selection.transform, camera);
		CarSelectTrayDelegate carDelegate = vehicleTray.gameObject.AddComponent<CarSelectTrayDelegate>();
		carDelegate._selectArray = new ChangeTexture[] {
			global::Build.Selectable(global::Build.TrayItem(vehicleTray, "car1", 0, 3, material)),
			global::Build.Selectable(global::Build.TrayItem(vehicleTray, "car2", 1, 3, material))
		};
		// The first two entries are the Themes and Extras holders, not trays; the third is the
		// vehicle tray itself.
		selection._TrayArray = new GameObject[] { themes, extras, vehicleTray.gameObject };

		GameObject price = global::Build.Obj("Price", null, 0.8f, 0.9f);
		price.AddComponent<GUIText>();
		price.AddComponent<CustomPriceManager>();
	}

	static TrayMenu Tray(string name, Transform parent, Camera camera)
	{
		// _TrayItemArray is left null here; Append treats a null array as empty, so the first item
		// makes an array of one.
		GameObject go = global::Build.Obj(name, parent);
		global::Build.Sound(go);
		TrayMenu tray = go.AddComponent<TrayMenu>();
		tray._ReleativeCam = camera;
		return tray;
	}

	// An arrow beside the tray: one of its items that does not turn with it.
	static void Arrow(TrayMenu tray, string name, float x, Material material)
	{
		GameObject arrow = global::Build.Obj(name, tray.transform.parent, x, 0, -3);
		global::Build.Rend(arrow, material);
		// The arrow gets the same 1.2 box as a tray item. Joining the array lets it be found and
		// clicked by name like the themes, after which the theme tray holds seven objects.
		global::Build.Box(arrow, 1.2f);
		tray._TrayItemArray = global::Build.Append(tray._TrayItemArray, arrow);
	}
}
