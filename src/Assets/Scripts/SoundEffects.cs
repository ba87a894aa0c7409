/*
 * Each method plays one assigned clip through the object's AudioSource with PlayOneShot, so sounds
 * can overlap. The methods are private and reached by name through SendMessage, so renaming one
 * breaks those string calls.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {
	public AudioClip laser;
	public AudioClip r2;
	public AudioClip xwing;
	public AudioClip explosion;
	public AudioClip smallExplosion;
	public AudioClip chewy;

	private void playLaser(){
		GetComponent<AudioSource>().PlayOneShot(laser);
	}

	private void playR2(){
		GetComponent<AudioSource>().PlayOneShot(r2);
	}

	private void playXWing(){
		GetComponent<AudioSource>().PlayOneShot(xwing);
	}

	private void playExplosion(){
		GetComponent<AudioSource>().PlayOneShot(explosion);
	}

	private void playSmallExplosion(){
		GetComponent<AudioSource>().PlayOneShot(smallExplosion);
	}

	private void playChewy(){
		GetComponent<AudioSource>().PlayOneShot(chewy);
	}
}
