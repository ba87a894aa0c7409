using UnityEngine;

public class EnterDetectorBehaviour : MonoBehaviour {
	public GameObject world;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void setWorld(GameObject world){
		this.world = world;
	}

	/// <summary>
	/// Only a collider tagged "Ship" triggers; every entry asks the world to create a new piece.
	/// </summary>
	void OnTriggerEnter( Collider ship){
		if(ship.transform.tag.Equals("Ship")){
			world.SendMessage("createNew");

		}
	}
}
