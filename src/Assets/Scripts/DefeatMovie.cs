/*
 * Plays the movie texture on this object's material with the cursor hidden, lets Escape stop it
 * and loads the Menu scene once it stops, while showing the time stored under "Time" as mm:ss.
 */
using UnityEngine;

public class DefeatMovie : MonoBehaviour {
	private bool playing = false;
	private MovieTexture tex;
	private float currentTime;
	// Use this for initialization
	void Start () {
		currentTime = PlayerPrefs.GetFloat("Time");
		Screen.showCursor = false;
		tex = (MovieTexture)renderer.material.mainTexture;
		tex.Play();
		playing = true;

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
			tex.Stop();
		if (playing && !tex.isPlaying)
			Application.LoadLevel("Menu");
	}

	void OnGUI(){
		if (currentTime != 0.0f){
			// For example, 125.8 truncates to 125, which gives 2 minutes and 5 seconds, padded to
			// "02:05".
			int seconds = (int)(currentTime) % 60;
			int minutes = (int)(currentTime) / 60;
			GUIStyle style = new GUIStyle(GUI.skin.box);
			style.font = (Font) Resources.Load("Star_Jedi_Rounded");
			style.normal.textColor = Color.yellow;

			string minutesText = string.Empty;
			if (minutes < 10)
				minutesText = "0";
			string secondsText = string.Empty;
			if (seconds < 10)
				secondsText = "0";
			minutesText += minutes;
			secondsText += seconds;
			
			GUI.Box(new Rect(Screen.width - 150,10,100,35), minutesText +":" + secondsText, style);
					}
	}
}
