/*
 * Plays the movie on this object's material with the cursor hidden, lets Escape stop it and loads
 * the Main scene once it ends.
 */
using UnityEngine;

public class PlayMovie : MonoBehaviour {
		private bool playing = false;
		private MovieTexture tex;

		void Start () {
				tex = (MovieTexture)renderer.material.mainTexture;
				tex.Play();
				playing = true;
				Screen.showCursor = false;
		}
	
		// Update is called once per frame
		void Update () {
				if (Input.GetKeyUp(KeyCode.Escape))
						tex.Stop();
				if (playing && !tex.isPlaying)
						Application.LoadLevel("Main");
		}
}
