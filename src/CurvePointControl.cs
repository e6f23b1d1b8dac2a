using UnityEngine;

public class CurvePointControl : MonoBehaviour {
	public int objectNumber;
	public GameObject controlObject;
	public GameObject controlObject2;

	//		whenever object is dragged around, the connecting line is updated.
	public void OnMouseDrag()
	{
		// The point is placed in viewport units (0 to 1), not world units.
		transform.position = DrawCurve.cam.ScreenToViewportPoint(Input.mousePosition);
		DrawCurve.use.UpdateLine(objectNumber, Input.mousePosition, gameObject);
	}
}
