// Stand-in for the Unity engine, which can't run here: only the members that src/ and example/
// call. It renders nothing; example/ builds the scene, plays the mouse and calls Start and Update.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	}
	// rotation is left aside
	public struct Quaternion {
		/// <summary>
		/// Always gives the default, all-zero quaternion here, where Unity builds the rotation from
		/// the Euler angles.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion (); }
	}
	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color black { get { return new Color (0, 0, 0); } }
		public static Color gray { get { return new Color (0.5f, 0.5f, 0.5f); } }
	}
	public struct Rect {}
	// the camera looks along +z, so a ray is its origin
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Vector3 point; }
	public enum PrimitiveType { Quad }
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
	public static class Application { public static RuntimePlatform platform; }
	public static class Time { public static float deltaTime; }
	public static class Mathf { public const float Infinity = float.PositiveInfinity; }
	// the mouse, played by the example
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButton, mouseButtonDown;
		/// <summary>
		/// The button argument is ignored here, so every button reads the one state the example
		/// sets, unlike Unity, which tracks each button on its own.
		/// </summary>
		public static bool GetMouseButton (int button) { return mouseButton; }
		public static bool GetMouseButtonDown (int button) { return mouseButtonDown; }
	}

	public class Texture { public int width, height; }
	// width x height pixels, row 0 at the bottom
	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D (int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		/// <summary>
		/// A pixel outside the texture throws here, where Unity clamps or repeats the coordinates
		/// by the wrap mode.
		/// </summary>
		public Color GetPixel (int x, int y) { return pixels[y * width + x]; }
		public void SetPixel (int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color[] GetPixels () { return (Color[])pixels.Clone (); }
		public void SetPixels (Color[] colors) { colors.CopyTo (pixels, 0); }
		/// <summary>
		/// Does nothing here; in Unity this uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply () {}
	}
	public class Material {
		public Texture mainTexture;
		public Color color = Color.white;
		public Material () {}
		public Material (Material source) { mainTexture = source.mainTexture; color = source.color; }
	}

	public class GameObject {
		// the loaded scene
		public static readonly List<GameObject> scene = new List<GameObject> ();
		List<Component> components = new List<Component> ();
		public string name;
		public bool active = true;
		public Transform transform;
		public GameObject (string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () where T : Component {
			return (T)components.Find (c => c is T);
		}
		public static GameObject Find (string name) {
			return scene.Find (g => g.active && g.name == name);
		}
		public static GameObject CreatePrimitive (PrimitiveType type) {
			GameObject g = new GameObject (type.ToString ());
			g.AddComponent<Renderer> ();
			g.AddComponent<BoxCollider> ();
			return g;
		}
	}
	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
	}
	public class MonoBehaviour : Component {}
	// world position = parent's position + parent's scale times the local position
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation;
		public Vector3 lossyScale {
			get {
				Vector3 s = parent == null ? new Vector3 (1, 1, 1) : parent.lossyScale;
				return new Vector3 (s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}
		public Vector3 position {
			get {
				if (parent == null) return localPosition;
				Vector3 p = parent.position, s = parent.lossyScale;
				return new Vector3 (p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 p = parent.position, s = parent.lossyScale;
				localPosition = new Vector3 ((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
			}
		}
		// a direct child, active or not
		public Transform Find (string name) {
			return GameObject.scene.Find (g => g.transform.parent == this && g.name == name)?.transform;
		}
		public Transform FindChild (string name) { return Find (name); }
	}
	public class Renderer : Component {
		Material m = new Material ();
		public bool enabled = true;
		// each object keeps its own copy, as in Unity
		public Material material { get { return m; } set { m = new Material (value); } }
	}
	public class SpriteRenderer : Renderer {}
	public class Collider : Component {
		// hits when the ray falls inside the box, in x and y
		public bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			Vector3 p = transform.position, s = transform.lossyScale, o = ray.origin;
			hit = new RaycastHit { point = new Vector3 (o.x, o.y, p.z) };
			return Math.Abs (o.x - p.x) <= Math.Abs (s.x) / 2 && Math.Abs (o.y - p.y) <= Math.Abs (s.y) / 2;
		}
	}
	public class BoxCollider : Collider {}
	// orthographic, centred on the origin: 15.3 x 11.4 units on a 1530 x 1140 pixel screen
	public class Camera : Component {
		public static Camera main;
		/// <summary>
		/// Camera.main is simply the last camera made here, while Unity gives the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public Camera () { main = this; }
		public Ray ScreenPointToRay (Vector3 p) { return new Ray { origin = new Vector3 ((p.x - 765) / 100, (p.y - 570) / 100, -10) }; }
		public Vector3 ScreenToViewportPoint (Vector3 p) { return new Vector3 (p.x / 1530, p.y / 1140, 0); }
	}
}
