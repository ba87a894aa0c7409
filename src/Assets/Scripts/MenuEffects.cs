/*
 * Plays the laser or the quit clip as a one-shot when the menu sends playLaser or quit.
 */
using UnityEngine;

public class MenuEffects : MonoBehaviour {

		public AudioClip laser;
		public AudioClip chewy;

		private void playLaser(){
				GetComponent<AudioSource>().PlayOneShot(laser);
		}

		private void quit(){
				GetComponent<AudioSource>().PlayOneShot(chewy);
		}


}
