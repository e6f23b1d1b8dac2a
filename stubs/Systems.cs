// Stand-in for Unity's Input, Physics, GUI, Screen, Application and PlayerPrefs, for a phone
// (Android) with a 480 x 800 screen. The example sets the input through Input.SetMouse,
// Input.SetTouch and Input.PressKey before each frame.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, wasHeld, touching;
		static Touch touch;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch GetTouch(int index) { return touch; }

		/// <summary>The mouse's place in screen pixels, and whether its left button is held, for
		/// the next frame.</summary>
		public static void SetMouse(Vector3 position, bool buttonHeld)
		{
			mousePosition = position;
			held = buttonHeld;
		}

		/// <summary>One finger for the next frame; as on a phone, it also moves and holds the mouse.</summary>
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			touching = true;
			touch = new Touch { phase = phase, position = position };
			SetMouse(position, phase != TouchPhase.Ended && phase != TouchPhase.Canceled);
		}

		/// <summary>A key that goes down in the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}

		internal static void EndFrame()
		{
			wasHeld = held;
			touching = false;
			keys.Clear();
		}

		internal static void Clear()
		{
			SetMouse(Vector3.zero, false);
			EndFrame();
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest live BoxCollider along the ray (which runs along +z) whose layer is in
		/// the mask: a box at its transform's position, its size times localScale.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = distance;
			Vector3 o = ray.origin;
			foreach (GameObject go in Engine.objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
					continue;
				Vector3 c = go.transform.position, s = go.transform.localScale;
				Vector3 half = new Vector3(box.size.x * s.x, box.size.y * s.y, box.size.z * s.z) * 0.5f;
				if (Mathf.Abs(o.x - c.x) > half.x || Mathf.Abs(o.y - c.y) > half.y || o.z > c.z + half.z)
					continue;
				float d = o.z < c.z - half.z ? c.z - half.z - o.z : 0;
				if (d <= nearest && (hitInfo.collider == null || d < nearest))
				{
					nearest = d;
					hitInfo.collider = box;
					hitInfo.point = new Vector3(o.x, o.y, o.z + d);
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>Labels are kept, not drawn: lastFrame holds those of the last frame.</summary>
	public static class GUI
	{
		internal static bool repaint;
		internal static readonly List<(Rect rect, string text)> drawn = new List<(Rect, string)>();
		public static readonly List<(Rect rect, string text)> lastFrame = new List<(Rect, string)>();

		public static void Box(Rect position, string text)
		{
			drawn.Add((position, text));
		}

		/// <summary>True in the frame in which the mouse is released inside it, in the pass before
		/// the repaint (GUI coordinates run from the top left).</summary>
		public static bool Button(Rect position, string text)
		{
			drawn.Add((position, text));
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return !repaint && Input.GetMouseButtonUp(0) && x >= position.x && x <= position.x + position.width && y >= position.y && y <= position.y + position.height;
		}
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
		public static bool autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform = RuntimePlatform.Android;

		public static void OpenURL(string url)
		{
			Engine.Log("OpenURL " + url);
		}

		/// <summary>Saves PlayerPrefs and ends the program (Engine.quit).</summary>
		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}

		/// <summary>Builds scene index at the end of this frame, after the old scene's objects are gone.</summary>
		public static void LoadLevel(int index)
		{
			Engine.levelToLoad = index;
		}
	}

	/// <summary>Kept in PlayerPrefs.txt in the working folder, written on Save.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							string[] pair = line.Split('=');
							values[pair[0]] = int.Parse(pair[1]);
						}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int value;
			Values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
