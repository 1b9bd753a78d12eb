using UnityEngine;
using System.Collections.Generic;

// the canvas on which the picked picture is coloured
public class CPKPicture : MonoBehaviour {
	public enum CPKColouringType { FILL, DRAW }
	public CPKColouringType type;
	public Color brushColor;
	public int brushSize;
	// gallery frames
	public Color backgroundColor = Color.white;
	public Color borderColor = Color.black;
	public bool loaded;
	// the coloured copy of the picture
	public Texture2D texture;

	// layers, from the back; "Lines" is in front
	void Start () {
		string[] layers = { "Fill Layer 1", "Fill Layer 2", "Draw Layer", "Lines" };
		for (int i = 0; i < layers.Length; i++) {
			GameObject layer = GameObject.CreatePrimitive (PrimitiveType.Quad);
			layer.name = layers[i];
			layer.transform.parent = transform;
			layer.transform.localPosition = new Vector3 (0, 0, -0.001f * i);
		}
	}

	public void LoadPicture (Texture2D picture) {
		texture = new Texture2D (picture.width, picture.height);
		texture.SetPixels (picture.GetPixels ());
		texture.Apply ();
		transform.Find ("Fill Layer 1").renderer.material.mainTexture = texture;
		transform.Find ("Lines").renderer.material.mainTexture = picture;
		loaded = true;
	}

	void Update () {
		RaycastHit hit;
		if (!loaded || !collider.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit, Mathf.Infinity)) {
			return;
		}
		// texture pixel under the pointer
		Vector3 p = transform.position, s = transform.lossyScale;
		float x = ((hit.point.x - p.x) / s.x + 0.5f) * texture.width;
		float y = ((hit.point.y - p.y) / s.y + 0.5f) * texture.height;
		if (type == CPKColouringType.FILL && Input.GetMouseButtonDown (0)) {
			Fill (System.Math.Min ((int)x, texture.width - 1), System.Math.Min ((int)y, texture.height - 1));
		} else if (type == CPKColouringType.DRAW && Input.GetMouseButton (0)) {
			Draw (x, y);
		}
		texture.Apply ();
	}

	// the lines are the picture's dark pixels
	private static bool IsLine (Color c) {
		return c.a > 0.5f && c.r + c.g + c.b < 1.5f;
	}

	// the connected region of the pressed pixel's colour, bounded by the lines
	private void Fill (int x, int y) {
		Color from = texture.GetPixel (x, y);
		if (IsLine (from) || from.Equals (brushColor)) {
			return;
		}
		Stack<(int, int)> todo = new Stack<(int, int)> ();
		todo.Push ((x, y));
		while (todo.Count > 0) {
			(int px, int py) = todo.Pop ();
			if (px < 0 || py < 0 || px >= texture.width || py >= texture.height || !texture.GetPixel (px, py).Equals (from)) {
				continue;
			}
			texture.SetPixel (px, py, brushColor);
			todo.Push ((px + 1, py));
			todo.Push ((px - 1, py));
			todo.Push ((px, py + 1));
			todo.Push ((px, py - 1));
		}
	}

	// a round brush brushSize pixels across; the lines stay
	private void Draw (float x, float y) {
		float r = brushSize / 2f;
		for (int px = (int)(x - r); px <= x + r; px++) {
			for (int py = (int)(y - r); py <= y + r; py++) {
				float dx = px + 0.5f - x, dy = py + 0.5f - y;
				if (px >= 0 && py >= 0 && px < texture.width && py < texture.height && dx * dx + dy * dy <= r * r && !IsLine (texture.GetPixel (px, py))) {
					texture.SetPixel (px, py, brushColor);
				}
			}
		}
	}
}
