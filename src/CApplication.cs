/*
 * Runs a colouring screen. Start tints the palette swatches and builds a gallery of framed
 * thumbnails from textures, then sets the default brush and fill mode. In each frame, a left click
 * is raycast against the swatches, brush buttons, mode buttons, thumbnails and cube. A thumbnail
 * click hides the picture's layers and sets nextPicture. Later frames call LoadPicture once,
 * ignore clicks, and wait for picture.loaded before showing the layers again. pictureRatio links
 * gallery building to selection: entry i-1 holds the height/width ratio of "Picture-i".
 */
using UnityEngine;
using System.Collections.Generic;

public class CApplication : MonoBehaviour {
	public Texture2D[] textures;
	public Color[] colors;
	public int[] sizes;
	// menu btns
	public Texture2D draw_normal;
	public Texture2D draw_over;
	public Texture2D fill_normal;
	public Texture2D fill_over;
	public Texture2D brush_normal;
	public Texture2D brush_selected;
	
	// materials
	public Material solidMaterial;
	public Material borderMaterial;
	// picture
	public CPKPicture picture;
	// no mobile
	private GameObject pointer;
	// modes
	private GameObject draw;
	private GameObject fill;
	// next image
	private GameObject cube;

	private GameObject pictureContainer;


	private Texture2D nextPicture;
	private float nextTime=0.0f;
	private float rot=0.0f;

	private int currentColor = 1;
	private string mode = "fill";
	/// <summary>
	/// Height/width ratio of each gallery texture, in creation order. Its count also decides the
	/// next slot number.
	/// </summary>
	private List<float> pictureRatio = new List<float>();

	private Rect m_rect;



	/// <summary>
	/// CreatePicture overwrites this with the 1-based gallery position of the picture it builds.
	/// </summary>
	public int slot = 1;


	// a esta funcion le pasas una textura 2D y crea tres planos a partir de ella (imagen, fondo y borde) y los coloca uno detras de otro para crear un solido a partir de dichos planos.
	private float CreatePicture (float py, Texture2D texture) {

		// The parent holds all three quads, so the scale applied to it later sizes them together.
		// Example: a 512x384 texture gives sy 0.75 and psy 2.025, so the parent scale is (2.7,
		// 2.025, 0.1) and the method returns 2.325.
		GameObject pic = new GameObject ();
		pic.transform.parent = pictureContainer.transform;

		GameObject front = GameObject.CreatePrimitive (PrimitiveType.Quad);
		GameObject back = GameObject.CreatePrimitive (PrimitiveType.Quad);
		GameObject borde = GameObject.CreatePrimitive (PrimitiveType.Quad);

		float px = 2.7f;
		float sy = (float)texture.height / texture.width;
		float psy = px * sy;

		// Front Layer
		front.transform.parent = pic.transform;
		borde.transform.parent = pic.transform;
		back.transform.parent = pic.transform;

		front.transform.localPosition = new Vector3 (0, 0, 0);
		front.transform.localScale = new Vector3 (1, 1, 0.01f);
		// The front quad is turned 180 degrees around Z. The back quad shares its position but is
		// not turned.
		front.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		// Reading renderer.material gives this renderer its own material instance, so the texture
		// and colours set here do not change the assigned material assets.
		front.renderer.material = solidMaterial;
		front.renderer.material.mainTexture = texture;
		front.name = "Picture";

		// Back Layer
		back.transform.localPosition = new Vector3 (0, 0, 0);
		back.transform.localScale = new Vector3 (1, 1, 0.01f);
		back.renderer.material = solidMaterial;
		back.renderer.material.color = picture.backgroundColor;
		back.name = "Back";

		// Border Layer
		borde.transform.localPosition = new Vector3 (0, 0, 0.002f);
		// Being 4% larger and 0.002 further back in local Z lets the border show as a frame around
		// the picture.
		borde.transform.localScale = new Vector3 (1.04f, 1.04f, 0.01f);
		borde.renderer.material = borderMaterial;
		borde.renderer.material.color = picture.borderColor;
		borde.name = "Border";

		// The slot is taken before the Add below, so the first texture gets slot 1.
		slot = pictureRatio.Count+1;

		// The slots form a 3x3 grid read row by row: columns at x -3.1, -0.02 and 3.05, rows at y
		// 3.5, 0.1 and -3.4. A tenth or later texture matches no case and keeps the position it
		// had when created.
		switch (slot) {
			case 1:
				pic.transform.position = new Vector3(-3.1f, 3.5f, -0.1f);
				break;
			case 2:
				pic.transform.position = new Vector3(-0.02f, 3.5f, -0.1f);
				break;
			case 3:
				pic.transform.position = new Vector3(3.05f, 3.5f, -0.1f);
				break;
			case 4:
				pic.transform.position = new Vector3(-3.1f, 0.1f, -0.1f);
				break;
			case 5:
				pic.transform.position = new Vector3(-0.02f, 0.1f, -0.1f);
				break;
			case 6:
				pic.transform.position = new Vector3(3.05f, 0.1f, -0.1f);
				break;
			case 7:
				pic.transform.position = new Vector3(-3.1f, -3.4f, -0.1f);
				break;
			case 8:
				pic.transform.position = new Vector3(-0.02f, -3.4f, -0.1f);
				break;
			case 9:
				pic.transform.position = new Vector3(3.05f, -3.4f, -0.1f);
				break;
		}		

		pic.transform.localScale = new Vector3 (px, psy, 0.1f);

		pictureRatio.Add(sy);

		// The number equals slot. CheckPictures finds thumbnails by this name and uses the number
		// to index pictureRatio.
		pic.name = "Picture-"+pictureRatio.Count;

		// add collider
		pic.AddComponent<BoxCollider>();

		return psy+0.3f;
	}

	// creamos tantos objetos imagenes con sus marcos como imágenes nos llega en el array
	private void SetPictures(){

		// Needs a scene object named "Application" to exist as the parent.
		pictureContainer = new GameObject();
		pictureContainer.name = "Pictures";
		pictureContainer.transform.parent = GameObject.Find ("Application").gameObject.transform;

		float height = 0;
		for (int i = 0; i < textures.Length; i++) {
			height+=CreatePicture(height, textures[i]);
		}
	}




	// colores disponibles para pintar
	private void SetColors(){
		// Swatch Color-i takes colors[i-1]. With 5 colours, Color-6 to Color-18 keep their
		// existing material colour.
		for (int i = 1; i <= 18; i++) {
			GameObject c = GameObject.Find("Color-"+i);
			if(c!=null && colors.Length>=i){
				c.renderer.material.color = colors[i-1];
			}
		}
	}
	// colores disponibles para los pinceles
	private void SetBrushColors(){
		// All four brush icons show the current colour. Gray is the fallback when currentColor is
		// past the end of colors, for example when the array is empty.
		for (int i = 1; i <= 4; i++) {
			GameObject c = GameObject.Find("Brush-"+i);
			if(c!=null){
				if(colors.Length>=currentColor){
					c.renderer.material.color = colors[currentColor-1];
				}else{
					c.renderer.material.color = Color.gray;
				}
			}
		}

		if(colors.Length>=currentColor){
			picture.brushColor = colors[currentColor-1];
		}else{
			picture.brushColor = Color.gray;
		}
	}

	private void SetModeMenuItems(){

		// Any mode other than "draw" highlights the fill button.
		if(mode=="draw"){
			draw.renderer.material.mainTexture = draw_over;
			fill.renderer.material.mainTexture = fill_normal;
		}else{
			draw.renderer.material.mainTexture = draw_normal;
			fill.renderer.material.mainTexture = fill_over;
		}
	}
	
	// Start
	void Start () {
		// The later clicks depend on these lookups and on the gallery and ratios that SetPictures
		// builds here.
		GameObject.Find ("bg01").GetComponent<SpriteRenderer> ().enabled = true;
		
		// Set pointer
		pointer = GameObject.Find ("Pointer").gameObject;
		
		// Set paint mode
		draw = GameObject.Find("Draw").gameObject;
		fill = GameObject.Find("Fill").gameObject;

		cube = GameObject.Find ("Cube").gameObject;// next image

		// Colors available
		SetColors();
		
		// Set pictures gallery
		SetPictures();
		
		// Set colors
		SetBrushColors();
		
		// Set brush
		picture.brushSize = 22;
		// Size 22 is the size CheckBrushes gives Brush-3, so the highlighted icon matches the
		// starting size.
		GameObject.Find("Brush-3").gameObject.renderer.material.mainTexture = brush_selected;
		
		// Set type
		mode = "fill";
		picture.type = CPKPicture.CPKColouringType.FILL;
		SetModeMenuItems();
	}

	
	
	private void CheckColors(){
		for (int i = 1; i <= 18; i++) {
			GameObject c = GameObject.Find("Color-"+i);
			RaycastHit hit;
			// The first swatch hit wins, and the method returns at once.
			if(c!=null && c.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)){
				currentColor = i;
				SetBrushColors();
				return;
			}
		}
	}
	private void CheckPictures(){
		// Index 0 never matches, because names start at Picture-1. For a match at i,
		// pictureRatio[i-1] is that thumbnail's ratio.
		for (int i = 0; i <= 9; i++) {
			GameObject c = GameObject.Find("Picture-"+i);
			RaycastHit hit;
			if(c!=null && c.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)){
				// change picture
				nextPicture = c.transform.FindChild("Picture").renderer.material.mainTexture as Texture2D;

				// These layers stay hidden until Update sees picture.loaded.
				picture.transform.Find ("Fill Layer 1").gameObject.active = false;
				picture.transform.Find ("Fill Layer 2").gameObject.active = false;
				picture.transform.Find ("Draw Layer").gameObject.active = false;
				picture.transform.Find ("Lines").gameObject.active = false;

				// set style and move picture selected
				picture.transform.localScale = new Vector3(9f, 9f*pictureRatio[i-1], 1f);

				GameObject.Find ("bg01").GetComponent<SpriteRenderer> ().enabled = false;
				// Moving the gallery to x = -10 takes it out of view.
				GameObject.Find ("Pictures").transform.position = new Vector3(-10f, 0f, 0f);

				// Picture i shows background "color"+(i+1), except picture 9, which wraps to
				// "color1". For example, i=3 gives color4.
				int bg = i;
				if(bg==9){
					bg=0;
				}
				GameObject.Find ("color"+(bg+1)).GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("btBack").GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("btMute").GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("btCamera").GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
	}
	private void CheckBrushes(){
		for (int i = 1; i <= 4; i++) {
			GameObject c = GameObject.Find("Brush-"+i);
			RaycastHit hit;
			if(c!=null && c.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)){
				switch (i) {
				case 1:
					picture.brushSize = 8;
					break;
				case 2:
					picture.brushSize = 14;
					break;
				case 3:
					picture.brushSize = 22;
					break;
				case 4:
					picture.brushSize = 36;
					break;
				}
				
				// Highlights the clicked brush and resets the other three icons.
				for (int z = 1; z <= 4; z++) {
					c = GameObject.Find("Brush-"+z);
					if(z==i){
						c.renderer.material.mainTexture = brush_selected;
					}else{
						c.renderer.material.mainTexture = brush_normal;
					}
				}
				return;
			}
		}
	}
	private void CheckMode(){
		RaycastHit hit;
		// Draw is tested first, so if both buttons are hit, draw mode wins.
		if(draw.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)){
			mode = "draw";
			picture.type = CPKPicture.CPKColouringType.DRAW;
			SetModeMenuItems();
		}else if(fill.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)){
			mode = "fill";
			picture.type = CPKPicture.CPKColouringType.FILL;
			SetModeMenuItems();
		}
	}

	private void CheckCubeImageTransfer(){
		RaycastHit hit;
		if(cube.collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)){
			// The cube shows picture.texture as it is at click time.
			cube.renderer.material.mainTexture = picture.texture;
		}
	}


	// Update
	void Update () {
		// next picture
		if (nextPicture != null) {
			// nextTime stays at zero only on the first frame of a pending load, so LoadPicture
			// runs once. After that, deltaTime has made it positive.
			if(nextTime==0.0f){
				picture.LoadPicture(nextPicture);
			}
			nextTime+= Time.deltaTime;
			// Resetting nextPicture and nextTime makes clicks count again and allows the next
			// load.
			if(picture.loaded){
				// clean last image
				picture.transform.Find ("Fill Layer 1").gameObject.active = true;
				picture.transform.Find ("Fill Layer 2").gameObject.active = true;
				picture.transform.Find ("Draw Layer").gameObject.active = true;
				picture.transform.Find ("Lines").gameObject.active = true;
				nextPicture=null;
				nextTime=0.0f;
			}
		}else if(Input.GetMouseButtonDown(0)){
 			// All five checks run on the same click.
 			CheckColors();
			CheckBrushes();
			CheckMode();
			CheckPictures();
			CheckCubeImageTransfer();
		}
	
		// Check platform
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {

		} else {
				// Move pointer
				Vector3 pos = Camera.main.ScreenToViewportPoint (Input.mousePosition) + new Vector3 (-0.5f, -0.5f, 0);
				// Viewport coordinates from 0 to 1 are shifted to -0.5 to 0.5 and scaled into
				// world units. A centred mouse puts the pointer at (0, -0.05, -0.1). On iPhone and
				// Android the branch above is empty, so the pointer does not move.
				pointer.transform.position = new Vector3 (pos.x * 15.3f, pos.y * 11.4f, -0.1f)+new Vector3(0f, -0.05f, 0);
		}
	}
}
