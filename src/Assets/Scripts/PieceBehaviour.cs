/*
 * Relays each trigger contact to the assigned ship as a wallCollision message.
 */
using UnityEngine;

public class PieceBehaviour : MonoBehaviour {
	public GameObject ship;

	public void setShip(GameObject ship){
		this.ship = ship;
	}

	void OnTriggerEnter(Collider element){
		ship.SendMessage("wallCollision", element.transform);
	}
}
