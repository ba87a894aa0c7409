using UnityEngine;

public class TurretCannonBehaviour : MonoBehaviour {
	public GameObject laser;
	public GameObject ship;
	private float lastShoot;
	private float secondsBetweenShoot = 0.4f;
	private bool isLeft;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The sound object is found by child name every frame.
		shoot(transform.FindChild("SoundEffects").gameObject);
	}

	public void shoot(GameObject soundEffects){
		// Only shoot if it is not destroyed and has lasers
		if (!ship.GetComponent<ShipBehaviour>().getStopped() && laser != null && Time.time - lastShoot >= secondsBetweenShoot){
			// Adding to the world
			GameObject newLaser = (GameObject)Instantiate( laser, transform.position , transform.rotation );
			// The laser needs the ship to report a hit.
			newLaser.SendMessage("setShip",ship);

			// Emit shoot
			soundEffects.SendMessage("playLaser");

			// Calculate angulation, so we shoot randonmly
			float angulation;
			// Integer Range yields whole degrees; left turrets yaw one way, the others the
			// opposite way.
			if(isLeft)
				angulation= Random.Range(0,25);
			else
				angulation= Random.Range(0,-25);
			
			// Pitch spread of -25 to 24 degrees, since the integer maximum is exclusive.
			float angulation2 = Random.Range(-25,25);
			newLaser.transform.Rotate(angulation2,angulation,0);

			// Respect the timer
			lastShoot = Time.time;
		}
	}

	public void setLaser(GameObject laser){
		this.laser = laser;
	}

	public void unsetLaser(){
		this.laser = null;
	}

	public void setLeft(bool isLeft){
		this.isLeft = isLeft;
		// The offset is added on every call with true, so calling twice shifts twice.
		if(isLeft)
			transform.localPosition += new Vector3(4.9f,0,0);
	}

	public void setShip(GameObject ship){
		this.ship = ship;
	}

}
