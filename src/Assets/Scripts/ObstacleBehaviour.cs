/*
 * Reacts to trigger contacts on an obstacle. A ship contact reports a collision to the ship. Each
 * laser hit destroys the laser, emits smoke chosen by the obstacle's tag and costs one of six
 * health points. At zero health it plays an explosion, hides the renderer and collider, and awards
 * the ship 100 points.
 */
using UnityEngine;

public class ObstacleBehaviour : MonoBehaviour {
	public GameObject ship;
	private int health = 6;

	// Use this for initialization
	void Start () {
	                       
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider col){
		if(col.tag.Equals("Ship")){
			ship.SendMessage("obstacleCollision");
			// Destroy(this) removes only this script component, not the obstacle's game object.
			Destroy(this);
		}
		else if(col.tag.Equals("Laser")){
			health--;
			if(health <= 0){

				transform.FindChild("SoundEffects").gameObject.SendMessage("playSmallExplosion");

				if(tag.Equals("Bridge")){
					transform.FindChild("DestroyExplosion").gameObject.particleSystem.Emit(500);
					transform.FindChild("CenterSmoke").gameObject.particleSystem.Emit(500);
				}
				else if(tag.Equals("Cube") || tag.Equals("Column")){
					transform.FindChild("DestroyExplosion").gameObject.particleSystem.Emit(500);
				}
					
				// With the collider off, no further trigger calls arrive, so the 100 points are
				// awarded once.
				renderer.enabled = false;
				collider.enabled = false;
				ship.SendMessage("sumPoints", 100);

			}

			// This smoke runs on every laser hit, the fatal one included.
			if(tag.Equals("Bridge")){
				transform.FindChild("LeftSmoke").gameObject.particleSystem.Emit(500);
				transform.FindChild("RightSmoke").gameObject.particleSystem.Emit(500);
			}
			else if(tag.Equals("Cube")){
				transform.FindChild("Smoke").gameObject.particleSystem.Emit(250);
			}
			else if(tag.Equals("Column")){
				transform.FindChild("Smoke").gameObject.particleSystem.Emit(500);
			}
			
			Destroy(col.transform.gameObject);
		}
	}

	public void setShip(GameObject ship){
		this.ship = ship;
	}
}
