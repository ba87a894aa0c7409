using UnityEngine;

/// <summary>
/// Toggles this camera on and off; CannonBehaviour reads mainCamera.enabled to tell third-person
/// from first-person view.
/// </summary>
public class CamBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("space")){
			// Space flips the state on each press, so two presses restore the original view.
			GetComponent<Camera>().enabled = !GetComponent<Camera>().enabled;
		}

	}
}
