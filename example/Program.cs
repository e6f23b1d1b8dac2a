// The start: builds a scene as the Unity editor would have, then plays it from typed commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Run(line);
		}
		if (!Engine.quit)
			Application.Quit();
	}

	/// <summary>Runs one command: wait S, click NAME, drag X1 Y1 X2 Y2, touch X1 Y1 X2 Y2, key escape, show.</summary>
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		float[] n = new float[w.Length];
		for (int i = 1; i < w.Length; i++)
			float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
		switch (w[0])
		{
			case "wait":
				for (int i = (int)Math.Round(n[1] / Engine.step); i > 0; i--)
					Frame();
				break;
			case "click":
				Click(line.Trim().Substring(5).Trim());
				break;
			case "drag":
			case "touch":
				Drag(w[0] == "touch", World(n[1], n[2]), World(n[3], n[4]));
				break;
			case "key" when w.Length > 1 && w[1] == "escape":
				Input.PressKey(KeyCode.Escape);
				Frame();
				break;
			case "show":
				Show();
				break;
			default:
				Engine.output("commands: wait S, click NAME, drag X1 Y1 X2 Y2, touch X1 Y1 X2 Y2, key escape, show");
				break;
		}
	}

	static void Frame()
	{
		if (!Engine.quit)
			Engine.Frame();
	}

	static Vector3 World(float x, float y)
	{
		return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
	}

	static void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		int b = GUI.lastFrame.FindIndex(g => g.text == name);
		if (go == null && b < 0)
		{
			Engine.output("nothing named " + name);
			return;
		}
		Rect r = b < 0 ? new Rect() : GUI.lastFrame[b].rect;
		Vector3 at = go != null ? World(go.transform.position.x, go.transform.position.y) : new Vector3(r.x + r.width / 2, Screen.height - r.y - r.height / 2, 0);
		Input.SetMouse(at, true);
		Frame();
		Input.SetMouse(at, false);
		Frame();
	}

	/// <summary>Press at a, glide to b over ten frames, hold one frame, release.</summary>
	static void Drag(bool finger, Vector3 a, Vector3 b)
	{
		for (int i = 0; i <= 12; i++)
		{
			Vector3 at = i == 0 ? a : i >= 10 ? b : a + (b - a) * (i / 10f);
			TouchPhase phase = i == 0 ? TouchPhase.Began : i <= 10 ? TouchPhase.Moved : i == 11 ? TouchPhase.Stationary : TouchPhase.Ended;
			if (finger)
				Input.SetTouch(phase, at);
			else
				Input.SetMouse(at, i < 12);
			Frame();
		}
	}

	/// <summary>Each live object in the main camera's view with an enabled renderer or a text,
	/// then the GUI labels of the last frame.</summary>
	static void Show()
	{
		Camera cam = Camera.main;
		Vector3 c = cam.transform.position;
		foreach (GameObject go in Engine.objects)
		{
			Renderer r = go.GetComponent<Renderer>();
			TextMesh mesh = go.GetComponent<TextMesh>();
			UILabel label = go.GetComponent<UILabel>();
			string text = mesh != null ? mesh.text : label != null ? label.text : null;
			Vector3 p = go.transform.position, s = go.transform.localScale;
			if (!go.activeInHierarchy || (r != null ? !r.enabled : text == null))
				continue;
			if (Math.Abs(p.x - c.x) > cam.orthographicSize * Screen.width / Screen.height || Math.Abs(p.y - c.y) > cam.orthographicSize)
				continue;
			string line = go.name + " (" + Number(p.x) + ", " + Number(p.y) + ")";
			if (text != null)
				line += " \"" + text.Replace("\n", "\\n") + "\"";
			if (s.x != 1 || s.y != 1)
				line += " scale " + Number(s.x) + (s.x != s.y ? "," + Number(s.y) : "");
			Engine.output(line);
		}
		foreach ((Rect rect, string text) g in GUI.lastFrame)
			Engine.output("[" + g.text.Replace("\n", "\\n") + "]");
	}

	static string Number(float f)
	{
		return Math.Round(f, 2).ToString(CultureInfo.InvariantCulture);
	}
}
