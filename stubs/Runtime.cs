// Part of the engine stand-in: input, screen, preferences, scene loading, physics, camera and the
// rendering values the scripts set (kept, never drawn).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, Space }

	public static class Input
	{
		static HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		static bool sMouseHeld, sMouseDown, sMouseUp;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }

		public static bool GetKey(KeyCode key) { return sKeys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sKeys.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
		/// <summary>
		/// Only the left button (0) is tracked, so any other button reads false here, while Unity
		/// also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }

		// Host side: a key is pressed (down and held) for the next frame only.
		public static void PressKey(KeyCode key) { sKeys.Add(key); }
		// Host side: the left button goes down or up at a position in the next frame.
		public static void MouseButton(bool down, Vector3 position)
		{
			mousePosition = position;
			sMouseHeld = down;
			if (down) sMouseDown = true; else sMouseUp = true;
		}
		public static void MoveMouse(Vector3 position) { mousePosition = position; }

		internal static void EndFrame() { sKeys.Clear(); sMouseDown = sMouseUp = false; }
		internal static void Reset() { EndFrame(); sMouseHeld = false; mousePosition = Vector3.zero; acceleration = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 480;
		/// <summary>
		/// The fullscreen argument is ignored, and the new size applies at once rather than when
		/// the current frame ends, as in Unity.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { EngineHost.sLevelToLoad = name; }
		public static void LoadLevel(int index) { LoadLevel(EngineHost.SceneName(index)); }
	}

	// Kept in memory; read from and written to the file the host names.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues = new Dictionary<string, object>();
		static string sFile;

		public static int GetInt(string key, int defaultValue = 0) { object v; return sValues.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return sValues.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return sValues.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { sValues[key] = value; }
		public static void SetFloat(string key, float value) { sValues[key] = value; }
		public static void SetString(string key, string value) { sValues[key] = value; }
		public static bool HasKey(string key) { return sValues.ContainsKey(key); }
		public static void DeleteAll() { sValues.Clear(); }

		public static void Save()
		{
			if (sFile == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in sValues) {
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				lines.Add(type + "\t" + Escape(pair.Key) + "\t" + Escape(Convert.ToString(pair.Value, CultureInfo.InvariantCulture)));
			}
			File.WriteAllLines(sFile, lines);
		}

		// Host side: names the file, loading what it holds.
		public static void UseFile(string path)
		{
			sFile = path;
			sValues.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string value = Unescape(parts[2]);
				sValues[Unescape(parts[1])] = parts[0] == "i" ? int.Parse(value) : parts[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }
		internal static void Reset() { sValues.Clear(); sFile = null; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		/// <summary>
		/// The direction is kept as given, whereas Unity's Ray normalizes it, so here hit distances
		/// are in units of the direction's length.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// The nearest enabled collider box that the ray meets within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Component c in EngineHost.sComponents.ToArray()) {
				Collider col = c as Collider;
				if (col == null || !col.enabled || !col.gameObject.activeInHierarchy) continue;
				float d;
				if (col.Intersect(ray, out d) && d <= distance && d < hit.distance) {
					hit.collider = col;
					hit.distance = d;
				}
			}
			return (object)hit.collider != null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		internal bool Overlaps(Collider other)
		{
			Vector3 aMin, aMax, bMin, bMax;
			Bounds(out aMin, out aMax);
			other.Bounds(out bMin, out bMax);
			return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
		}

		// Slab test against the box, axis-aligned.
		internal bool Intersect(Ray ray, out float distance)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			// Because near starts at 0, a ray whose origin lies inside a box hits it at distance
			// 0, unlike Unity, which does not detect colliders that contain the ray's origin.
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-6f) {
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center);
			// The box stays axis-aligned and ignores the transform's rotation, unlike Unity's
			// BoxCollider, which rotates with its object.
			Vector3 half = Vector3.Scale(transform.lossyScale, size) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = c - half;
			max = c + half;
		}
	}

	// Orthographic: world x,y map to screen pixels around the camera's position; rays look along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.SceneObjects()) {
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * Aspect, at.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, at.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 at = transform.position;
			return new Vector3(((p.x - at.x) / (2 * orthographicSize * Aspect) + 0.5f) * Screen.width, ((p.y - at.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - at.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			// The ray always points along +z from the camera's own depth, ignoring the camera's
			// rotation, while Unity starts it on the near clip plane along the camera's forward.
			return new Ray(origin, Vector3.forward);
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped, so this stub has none to read back, unlike Unity's
		/// Texture2D.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		Dictionary<string, object> mValues = new Dictionary<string, object>();
		public Vector2 mainTextureOffset;

		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			mValues = new Dictionary<string, object>(source.mValues);
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string property, Color value) { mValues[property] = value; }
		public void SetTexture(string property, Texture value) { mValues[property] = value; }
		public void SetVector(string property, Vector4 value) { mValues[property] = value; }
		public Color GetColor(string property) { object v; return mValues.TryGetValue(property, out v) ? (Color)v : Color.white; }
		public Texture GetTexture(string property) { object v; return mValues.TryGetValue(property, out v) ? (Texture)v : null; }
		public Vector4 GetVector(string property) { object v; return mValues.TryGetValue(property, out v) ? (Vector4)v : new Vector4(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mMaterial;
		bool mInstanced;

		// The first read makes this renderer's own copy of its shared material.
		public Material material
		{
			get
			{
				if (!mInstanced) {
					mMaterial = mMaterial == null ? new Material("Default") : new Material(mMaterial);
					mInstanced = true;
				}
				return mMaterial;
			}
			set { mMaterial = value; mInstanced = true; }
		}
		public Material sharedMaterial { get { return mMaterial; } set { mMaterial = value; mInstanced = false; } }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
		public virtual Rect GetScreenRect() { return new Rect(); }
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		// The engine's rule: the position scaled to the screen, plus the pixel inset.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;

		// Anchored at its upper left: 10 pixels a character, 20 a line.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			return new Rect(p.x * Screen.width, p.y * Screen.height - 20 * lines.Length, 10 * longest, 20 * lines.Length);
		}
	}
}
