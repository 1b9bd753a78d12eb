// Does the engine's part for the scripts in src/: builds the scene, calls Start and Update,
// plays mouse gestures read from standard input and writes the coloured picture to coloured.png.
using System;
using System.IO;
using System.Reflection;
using BigGustave;
using UnityEngine;

public static class Program {
	public static CApplication app;

	static void Main (string[] args) {
		Texture2D[] textures = new Texture2D[args.Length];
		for (int i = 0; i < args.Length; i++) {
			textures[i] = Load (args[i]);
		}
		Open (textures);
		for (int i = 1; i <= textures.Length; i++) {
			Transform t = GameObject.Find ("Picture-" + i).transform;
			Console.WriteLine ($"Picture-{i} at {ToScreen (t.position)} size {t.localScale.x * 100:0}x{t.localScale.y * 100:0}");
		}
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine (Play (line));
		}
		if (app.picture.loaded) {
			Save (app.picture.texture, "coloured.png");
		}
	}

	// the scene, as the engine would load it; art is blank placeholders
	public static void Open (Texture2D[] textures) {
		GameObject.scene.Clear ();
		new GameObject ("Main Camera").AddComponent<Camera> ();
		app = new GameObject ("Application").AddComponent<CApplication> ();
		app.textures = textures;
		app.colors = new Color[18];
		for (int i = 0; i < 18; i++) {
			app.colors[i] = new Color (1 - i / 9, i % 3 / 2f, i / 3 % 3 / 2f);
			Quad ("Color-" + (i + 1), 1285 + i % 3 * 80, 1070 - i / 3 * 70, 60);
		}
		for (int i = 0; i < 4; i++) {
			Quad ("Brush-" + (i + 1), 1255 + i * 70, 630, 60);
		}
		Quad ("Draw", 1305, 530, 60);
		Quad ("Fill", 1425, 530, 60);
		Quad ("Cube", 1365, 320, 150);
		Quad ("Pointer", 765, 570, 10);
		app.picture = Quad ("Canvas", 765, 570, 100).AddComponent<CPKPicture> ();
		foreach (string name in "bg01 color1 color2 color3 color4 color5 color6 color7 color8 color9 btBack btMute btCamera".Split (' ')) {
			new GameObject (name).AddComponent<SpriteRenderer> ().enabled = false;
		}
		foreach (FieldInfo f in typeof (CApplication).GetFields ()) {
			if (f.FieldType == typeof (Texture2D)) {
				f.SetValue (app, new Texture2D (1, 1));
			}
		}
		app.solidMaterial = new Material ();
		app.borderMaterial = new Material ();
		Time.deltaTime = 1 / 60f;
		Call ("Start");
	}

	// a quad centred at screen pixel (x, y), size pixels square
	static GameObject Quad (string name, float x, float y, float size) {
		GameObject q = GameObject.CreatePrimitive (PrimitiveType.Quad);
		q.name = name;
		q.transform.position = new Vector3 ((x - 765) / 100, (y - 570) / 100, 0);
		q.transform.localScale = new Vector3 (size / 100, size / 100, 1);
		return q;
	}

	public static string ToScreen (Vector3 v) {
		return $"{v.x * 100 + 765:0},{v.y * 100 + 570:0}";
	}

	// Start or Update of each behaviour
	static void Call (string method) {
		foreach (MonoBehaviour b in new MonoBehaviour[] { app.picture, app }) {
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke (b, null);
		}
	}

	// "x,y x,y ...": the button goes down at the first point, is held through the rest and
	// is let go after the last; a frame a point, and one after the release
	public static string Play (string gesture) {
		string[] points = gesture.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i <= points.Length; i++) {
			Input.mouseButton = i < points.Length;
			Input.mouseButtonDown = i == 0 && Input.mouseButton;
			if (Input.mouseButton) {
				string[] p = points[i].Split (',');
				Input.mousePosition = new Vector3 (float.Parse (p[0]), float.Parse (p[1]), 0);
			}
			Call ("Update");
		}
		CPKPicture picture = app.picture;
		Color c = picture.brushColor;
		Texture cube = GameObject.Find ("Cube").renderer.material.mainTexture;
		return $"{picture.type} brush {picture.brushSize} colour {c.r:0.##},{c.g:0.##},{c.b:0.##}"
			+ " picture " + (picture.loaded ? picture.texture.width + "x" + picture.texture.height : "none")
			+ " cube " + (cube != null && cube == picture.texture ? "coloured" : "blank")
			+ " pointer " + ToScreen (GameObject.Find ("Pointer").transform.position);
	}

	// PNG rows run top down, Unity's bottom up
	static Texture2D Load (string path) {
		Png png = Png.Open (path);
		Texture2D t = new Texture2D (png.Width, png.Height);
		for (int y = 0; y < t.height; y++) {
			for (int x = 0; x < t.width; x++) {
				Pixel p = png.GetPixel (x, t.height - 1 - y);
				t.SetPixel (x, y, new Color (p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f));
			}
		}
		return t;
	}

	static void Save (Texture2D t, string path) {
		PngBuilder png = PngBuilder.Create (t.width, t.height, true);
		for (int y = 0; y < t.height; y++) {
			for (int x = 0; x < t.width; x++) {
				Color c = t.GetPixel (x, t.height - 1 - y);
				png.SetPixel (new Pixel (Byte (c.r), Byte (c.g), Byte (c.b), Byte (c.a), false), x, y);
			}
		}
		File.WriteAllBytes (path, png.Save ());
	}

	static byte Byte (float v) {
		return (byte)(v * 255 + 0.5f);
	}
}
