/*
 * Draws the crosshair texture centred on screen in each GUI pass, once activate has been called.
 */
using UnityEngine;

public class CenterCrosshair : MonoBehaviour {

	public Texture2D crosshairTexture;
	private bool activated = false;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
		if (activated){
			// Integer centring: a 1920-wide screen and a 64-pixel texture put the left edge at x =
			// 928.
			Rect position = new Rect((Screen.width - crosshairTexture.width) / 2,(Screen.height - crosshairTexture.height)/2,crosshairTexture.width, crosshairTexture.height);
			GUI.DrawTexture(position,crosshairTexture);
		}
	}

	public void activate(){
		activated = true;
	}
}
