// Stand-in for the Vectrosity line plug-in: VectorLine keeps its points and settings but draws
// nothing; DrawCurve is the curve script that CurvePointControl moves the points of.
using UnityEngine;

public enum LineType { Continuous, Discrete }

public class VectorLine
{
	public string name;
	public Vector2[] points;
	public Color color;
	public Material material;
	public float lineWidth;
	public float capLength;
	public LineType lineType;

	public VectorLine(string name, Vector2[] points, Color color, Material material, float width, LineType lineType)
	{
		this.name = name;
		this.points = points;
		this.color = color;
		this.material = material;
		lineWidth = width;
		this.lineType = lineType;
	}

	public void SetColor(Color newColor)
	{
		color = newColor;
	}

	/// <summary>Fills the five points of the closed rectangle with corners a and b.</summary>
	public void MakeRect(Vector2 a, Vector2 b)
	{
		points[0] = a;
		points[1] = new Vector2(b.x, a.y);
		points[2] = b;
		points[3] = new Vector2(a.x, b.y);
		points[4] = a;
	}

	public void MakeRect(Vector3 a, Vector3 b)
	{
		MakeRect((Vector2)a, (Vector2)b);
	}

	public void Draw()
	{
	}

	public void SetTextureScale(float textureScale, float offset)
	{
	}
}

public class DrawCurve : MonoBehaviour
{
	public static DrawCurve use;
	public static Camera cam;
	public Transform[] controlPoints;
	public VectorLine line;

	public void Awake()
	{
		use = this;
		cam = Camera.main;
		Vector2[] points = new Vector2[controlPoints.Length];
		for (int i = 0; i < points.Length; i++)
			points[i] = cam.WorldToScreenPoint(controlPoints[i].position);
		line = new VectorLine("Curve", points, Color.white, null, 2, LineType.Continuous);
		line.Draw();
	}

	/// <summary>Moves point objectNumber of the line to position (screen pixels) and draws again.</summary>
	public void UpdateLine(int objectNumber, Vector2 position, GameObject controlObject)
	{
		line.points[objectNumber] = position;
		line.Draw();
	}
}
