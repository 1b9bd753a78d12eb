/*
 * Builds the example's scene with Program.Open, plays screen-pixel gestures through Program.Play
 * and checks the scene, the CPKPicture settings and the coloured texture. Open clears the shared
 * static scene, so each test starts afresh. Pick then clicks Picture-1, which leaves a 100 x 50
 * picture loaded for the colouring tests.
 */
using UnityEngine;
using Xunit;

// Each job, played through the example's scene and gestures.
public class Jobs {
	// white, split by a black line down column 50
	static Texture2D Picture (int width, int height) {
		// Column 50 splits the picture into two white regions, columns 0 to 49 and 51 upward, so a
		// fill stays on one side of it.
		Texture2D t = new Texture2D (width, height);
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				t.SetPixel (x, y, x == 50 ? Color.black : Color.white);
			}
		}
		return t;
	}

	static CApplication Open (int pictures = 1) {
		Texture2D[] textures = new Texture2D[pictures];
		for (int i = 0; i < pictures; i++) {
			// Heights 50, 51 and so on give each picture its own size; Picture-1 is 100 x 50.
			textures[i] = Picture (100, 50 + i);
		}
		Program.Open (textures);
		return Program.app;
	}

	// Picture-1, on a 900 x 450 pixel canvas from (315, 345): pixel (x, y) is at 315 + 9x, 345 + 9y
	static CApplication Pick () {
		CApplication app = Open (2);
		Program.Play ("455,920");
		return app;
	}

	static Color Pixel (int x, int y) { return Program.app.picture.texture.GetPixel (x, y); }
	static Material Look (string name) { return GameObject.Find (name).renderer.material; }
	static string At (string name) { return Program.ToScreen (GameObject.Find (name).transform.position); }

	[Fact]
	public void Opening () {
		CApplication app = Open (10);
		Assert.Equal ("455,920", At ("Picture-1"));
		Assert.Equal ("763,580", At ("Picture-5"));
		Assert.Equal ("765,570", At ("Picture-10"));
		Assert.Equal (1.35f, GameObject.Find ("Picture-1").transform.localScale.y, 3);
		Assert.Equal (app.colors[17], Look ("Color-18").color);
		Assert.Equal (app.colors[0], Look ("Brush-4").color);
		Assert.Same (app.brush_selected, Look ("Brush-3").mainTexture);
		Assert.Equal (22, app.picture.brushSize);
		Assert.Equal (CPKPicture.CPKColouringType.FILL, app.picture.type);
		Assert.Same (app.fill_over, Look ("Fill").mainTexture);
	}

	[Fact]
	public void ChoosingAColour () {
		CApplication app = Open ();
		// 1365,1070 is the centre of Color-2 (1285 + 1 × 80, top row), so colours[1] becomes the
		// brush colour.
		Program.Play ("1365,1070");
		Assert.Equal (app.colors[1], app.picture.brushColor);
		Assert.Equal (app.colors[1], Look ("Brush-2").color);
		app.colors = new Color[] { Color.white };
		// 1365,930 is the centre of Color-8 (1070 − 2 × 70); with only one colour left, the
		// expected brush is gray and not an index error.
		Program.Play ("1365,930");
		Assert.Equal (Color.gray, app.picture.brushColor);
	}

	[Fact]
	public void ChoosingABrush () {
		CApplication app = Open ();
		Program.Play ("1255,630");
		Assert.Equal (8, app.picture.brushSize);
		Assert.Same (app.brush_selected, Look ("Brush-1").mainTexture);
		Assert.Same (app.brush_normal, Look ("Brush-3").mainTexture);
	}

	[Fact]
	public void ChoosingDrawOrFill () {
		CApplication app = Open ();
		Program.Play ("1305,530");
		Assert.Equal (CPKPicture.CPKColouringType.DRAW, app.picture.type);
		Assert.Same (app.draw_over, Look ("Draw").mainTexture);
		Assert.Same (app.fill_normal, Look ("Fill").mainTexture);
		Program.Play ("1425,530");
		Assert.Equal (CPKPicture.CPKColouringType.FILL, app.picture.type);
		Assert.Same (app.fill_over, Look ("Fill").mainTexture);
	}

	[Fact]
	public void PickingAPicture () {
		CApplication app = Pick ();
		Assert.True (app.picture.loaded);
		Assert.NotSame (app.textures[0], app.picture.texture);
		Assert.Equal (app.textures[0].GetPixels (), app.picture.texture.GetPixels ());
		Assert.Equal (4.5f, app.picture.transform.localScale.y, 3);
		Assert.Equal ("-545,920", At ("Picture-1"));
		Assert.True (app.picture.transform.Find ("Lines").gameObject.active);
		Assert.False (GameObject.Find ("bg01").GetComponent<SpriteRenderer> ().enabled);
		foreach (string name in new[] { "color2", "btBack", "btMute", "btCamera" }) {
			Assert.True (GameObject.Find (name).GetComponent<SpriteRenderer> ().enabled);
		}
	}

	[Fact]
	public void ColouringByFill () {
		CApplication app = Pick ();
		Program.Play ("500,575");
		Assert.Equal (app.colors[0], Pixel (0, 0));
		Assert.Equal (app.colors[0], Pixel (49, 49));
		Assert.Equal (Color.black, Pixel (50, 25));
		Assert.Equal (Color.white, Pixel (51, 25));
		Color[] before = app.picture.texture.GetPixels ();
		// 770,575 maps to pixel column 50.56, which is on the line, so Fill returns. The second
		// press on 500,575 finds the brush colour already there and returns too, so every pixel
		// stays as before.
		Program.Play ("770,575");
		Program.Play ("500,575");
		Assert.Equal (before, app.picture.texture.GetPixels ());
	}

	[Fact]
	public void ColouringByDrawing () {
		CApplication app = Pick ();
		Program.Play ("1305,530");
		// held from pixel (20.6, 25.6) to (48.6, 25.6), brush 22 across
		Program.Play ("500,575 752,575");
		// Brush 22 gives radius 11. The centre of (20,36) is 10.94 above 25.56, and 119.7 ≤ 121,
		// so it is painted; (20,37) is 11.94 above, which falls outside.
		Assert.Equal (app.colors[0], Pixel (20, 36));
		Assert.Equal (Color.white, Pixel (20, 37));
		// The centre of (28,33) is 7.94 from the first point on both axes; 126.1 > 121, so it
		// stays white.
		Assert.Equal (Color.white, Pixel (28, 33));
		Assert.Equal (Color.black, Pixel (50, 25));
		// The second point, at column 48.56, reaches (52,25) across the line, and Draw leaves the
		// line itself black.
		Assert.Equal (app.colors[0], Pixel (52, 25));
		Assert.Equal (Color.white, Pixel (0, 0));
	}

	[Fact]
	public void ShowingOnTheCube () {
		CApplication app = Pick ();
		Assert.Contains ("cube coloured", Program.Play ("1365,320"));
		Assert.Same (app.picture.texture, Look ("Cube").mainTexture);
	}

	[Fact]
	public void PointerFollowsTheMouse () {
		Open ();
		// With no picture picked, the colour 1,0,0 is colours[0], which is (1 − 0/9, 0, 0) from
		// Open, and the cube stays blank.
		Assert.Equal ("FILL brush 22 colour 1,0,0 picture none cube blank pointer 765,565", Program.Play ("765,570"));
	}
}
