/*
 * Draws the crosshair texture centred on the mouse cursor in every GUI pass, pushed down by an
 * offset fixed at start.
 */
using UnityEngine;

public class CrosshairBehaviour : MonoBehaviour
{
	public Texture2D crosshairTexture;
	private float upperSet;
	
	void Start()
	{
		upperSet = Screen.height / 25f;
	}

	void Update(){
		Debug.Log( Screen.height / 25 );
	}
	
	void OnGUI()
	{
		// GUI y grows downward, so mouse y is flipped; at 1000 px screen height the offset is 40
		// px.
		Rect position = new Rect(Input.mousePosition.x - (crosshairTexture.width)/2 , Screen.height - Input.mousePosition.y - crosshairTexture.height/2 + upperSet, crosshairTexture.width, crosshairTexture.height );
		GUI.DrawTexture( position, crosshairTexture);
	}
}
