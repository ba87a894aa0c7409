/*
 * After activate, raises the object by speed units a second until it stands distance above where
 * Start found it; returnToOriginalPosition puts it back and stops it. With 2 and 10, the rise
 * takes five seconds.
 */
using UnityEngine;

public class TextBehaviour : MonoBehaviour {
	public float speed = 2;
	public float distance = 10;
	private Vector3 originalPosition;
	private bool moving = false;

	// Use this for initialization
	void Start () {
		originalPosition = transform.position;
	}

	// Update is called once per frame
	void Update () {
		if (moving && !isStopped())
			transform.position += new Vector3(0, speed * Time.deltaTime, 0);
	}

	public void activate(){
		moving = true;
	}

	public bool isStopped(){
		return transform.position.y - originalPosition.y >= distance;
	}

	public void returnToOriginalPosition(){
		transform.position = originalPosition;
		moving = false;
	}
}
