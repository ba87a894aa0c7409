using UnityEngine;

/// <summary>
/// Aims the ship's cannon at the mouse and fires lasers while the fire button is held.
/// </summary>
public class CannonBehaviour : MonoBehaviour {
	public GameObject laser;
	public Camera mainCamera;
	public GameObject soundEffects;
	/// <summary>
	/// Vertical aim offsets for each view, added before scaling, so -0.2 tilts the cannon by -6
	/// degrees in third person and -0.5 by -15 in first person.
	/// </summary>
	private float upperSelection = -0.2f;
	private float upperSelectionFP = -0.5f;
	public bool shoot = true;
	private float lastShoot;
	private float secondsBetweenShoot = 0.25f;
	public GameObject ship;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float selectionHeight;

		// Evaluate witch camare is active
		if(mainCamera.enabled) //third person
			selectionHeight =upperSelection;
		else //first person
			selectionHeight =upperSelectionFP;

		// Process local angles (from -1 to 1)
		float xAug =  - (Input.mousePosition.x - Screen.width /2)/(Screen.width /2);
		// Centred mouse offsets give roughly -1 to 1, so yaw spans about ±10 degrees and pitch
		// about ±30 plus the view offset.
		float yAug =  - (Input.mousePosition.y - Screen.width /2)/ (Screen.width /2) + selectionHeight;

		// Set Cannon rotation
		transform.localRotation = Quaternion.Euler( yAug * 30 , xAug *10 ,0 );

		// No shot is taken while the ship is paused or destroyed.
		if(Input.GetButton( "Fire1" ) && Time.time - lastShoot >= secondsBetweenShoot && ! ship.GetComponent<ShipBehaviour>().getStopped()) {

			// shoot flips on every accepted cycle, so only every second cycle spawns a laser; at
			// 0.25 s per cycle one laser leaves every 0.5 s.
			if(shoot){
				// Create gameobject
				soundEffects.SendMessage("playLaser");
				GameObject newLaser = (GameObject)Instantiate( laser, transform.position , transform.rotation );
				// Set laser velocity
				newLaser.SendMessage("setSpeed", ship.GetComponent<ShipBehaviour>().getSpeed());
				// Turned 180 degrees to match the ship's flipped orientation.
				newLaser.transform.Rotate(0,180,0);


			}

			// The timer is reset even on the cycle that spawns nothing.
			shoot = !shoot;
			// Respect the timer
			lastShoot = Time.time;
		} 

	}
}
