using UnityEngine;

public class ForceMovie : MonoBehaviour {
		private MovieTexture tex;
		private bool playing = false;
		public GameObject ship;

		// Use this for initialization
		void Start () {
				tex = (MovieTexture)renderer.material.mainTexture;
				tex.Play();
				playing = true;
				Screen.showCursor = false;
		}
	
		// Update is called once per frame
		void Update () {
				// Runs once when the movie finishes. Clearing playing stops startCountdown from
				// being sent on every later frame.
				if (playing && !tex.isPlaying){
						renderer.enabled = false;
						ship.SendMessage("startCountdown");
						playing = false;
				}
		}
}
