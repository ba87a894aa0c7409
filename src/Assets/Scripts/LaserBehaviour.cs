/*
 * Moves a laser along its forward at its speed plus the ship speed given by setSpeed, and destroys
 * it after secondsToLive. On touching a Ship-tagged object it tells the ship given by setShip
 * laserHit, and only when such a ship was set.
 */
using UnityEngine;

public class LaserBehaviour : MonoBehaviour {
	public float speed = 50;
	public float secondsToLive = 3;
	private int shipSpeed;
	private GameObject ship;

	// Use this for initialization
	void Start () {
		Destroy(gameObject, secondsToLive);
	}

	// Update is called once per frame
	void Update () {
		transform.position += transform.forward * (speed + shipSpeed) * Time.deltaTime;
	}

	public void setSpeed(int shipSpeed){
		this.shipSpeed = shipSpeed;
	}

	public void setShip(GameObject ship){
		this.ship = ship;
	}

	void OnTriggerEnter(Collider col){
		if(ship != null && col.tag.Equals("Ship")){
			ship.SendMessage("laserHit");
			Destroy(gameObject);
		}
	}
}
