using UnityEngine;

public class FireballBehaviour : MonoBehaviour {
	public int speed = 100;

	// Update is called once per frame
	void Update () {
		transform.position += transform.forward * -1 * speed * Time.deltaTime;
	}

	void OnTriggerEnter(Collider col){
		if(col.tag.Equals("Target"))
			Application.LoadLevel("Win");
	}
}
